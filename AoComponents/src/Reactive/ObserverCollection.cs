/*
 * Keeps observers in a locked list. Add returns a handle whose Dispose removes that observer and
 * raises ObserverRemoved. Enumeration walks a copy taken under the lock, so observers can be added
 * or removed while others are being notified.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace AoComponents.Reactive
{
    /// <summary>
    /// The observers of an observable. Disposing what Add returns removes the observer.
    /// </summary>
    public class ObserverCollection<T> : IEnumerable<IObserver<T>>
    {
        private readonly List<IObserver<T>> _observers = new List<IObserver<T>>();

        public event EventHandler ObserverRemoved;

        public IDisposable Add(IObserver<T> observer)
        {
            lock (_observers)
                _observers.Add(observer);

            // Adding the same observer twice gives two entries and two handles, each of which
            // removes one entry.
            return new Removal(this, observer);
        }

        private void Remove(IObserver<T> observer)
        {
            lock (_observers)
            {
                // Nothing is raised when the observer was already gone. The event fires outside
                // the lock, so its handlers may use the collection.
                if (!_observers.Remove(observer))
                    return;
            }

            ObserverRemoved?.Invoke(this, EventArgs.Empty);
        }

        public IEnumerator<IObserver<T>> GetEnumerator()
        {
            lock (_observers)
                return _observers.ToArray().AsEnumerable().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        private class Removal : IDisposable
        {
            private ObserverCollection<T> _collection;
            private readonly IObserver<T> _observer;

            public Removal(ObserverCollection<T> collection, IObserver<T> observer)
            {
                _collection = collection;
                _observer = observer;
            }

            public void Dispose()
            {
                _collection?.Remove(_observer);
                // Clearing the reference makes a second Dispose do nothing.
                _collection = null;
            }
        }
    }
}
