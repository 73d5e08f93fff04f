/*
 * Broadcasts whatever is pushed through OnNext, OnError and OnCompleted to each current observer.
 * It offers subclasses two hooks. OnFirstObserverAdded runs when a subscribe brings the count to
 * one. OnLastObserverRemoved runs when a removal leaves none.
 */
using System;
using System.Linq;

namespace AoComponents.Reactive
{
    /// <summary>
    /// An observable that its owner feeds by hand; every value goes to every subscribed observer.
    /// </summary>
    public class Subject<T> : IObservable<T>, IObserver<T>
    {
        private readonly ObserverCollection<T> _observers = new ObserverCollection<T>();

        public Subject()
        {
            _observers.ObserverRemoved += (s, e) =>
            {
                if (ObserversCount == 0)
                    OnLastObserverRemoved();
            };
        }

        /// <summary>
        /// Counts by enumerating a fresh copy of the list, so each read pays for a copy.
        /// </summary>
        public int ObserversCount => _observers.Count();

        public IDisposable Subscribe(IObserver<T> observer)
        {
            var subscription = _observers.Add(observer);

            if (ObserversCount == 1)
                OnFirstObserverAdded();

            return subscription;
        }

        public void OnNext(T value)
        {
            foreach (var observer in _observers)
                observer.OnNext(value);
        }

        public void OnError(Exception error)
        {
            // Neither OnError nor OnCompleted removes observers or blocks later OnNext calls.
            foreach (var observer in _observers)
                observer.OnError(error);
        }

        public void OnCompleted()
        {
            foreach (var observer in _observers)
                observer.OnCompleted();
        }

        protected virtual void OnFirstObserverAdded()
        {
        }

        protected virtual void OnLastObserverRemoved()
        {
        }
    }
}
