/*
 * Base for operators that both observe a source and are themselves observable. Subclasses supply a
 * filter and a mapping; each source value that passes the filter is mapped and pushed to every
 * current observer. The source subscription is made when the first observer subscribes. It is
 * dropped when the observer set empties, or when the source completes or fails.
 */
using System;
using System.Linq;

namespace AoComponents.Reactive.Linq
{
    public abstract class LinqQueryBase<TSource, TOut> : IObserver<TSource>, 
                                                         IObservable<TOut>
    {
        private readonly IObservable<TSource> _source;
        ObserverCollection<TOut> _observers = new ObserverCollection<TOut>();
        private IDisposable _lastSubcription;

        protected LinqQueryBase(IObservable<TSource> source)
        {
            _source = source;

            _observers.ObserverRemoved += _observers_ObserverRemoved;
        }

        public void OnCompleted()
        {
            DispatchActionToObservers(o => o.OnCompleted());
            DisconnectFromSource();
        }

        public void OnError(Exception error)
        {
            DispatchActionToObservers(o => o.OnError(error));
            DisconnectFromSource();
        }

        public void OnNext(TSource value)
        {
            TOut outValue = default(TOut);

            // If the filter or the mapping throws, the exception is reported as OnError to all
            // observers, the source subscription ends, and that value is not delivered.
            try
            {
                if (!ApplyFiltering(value))
                    return;

                outValue = ApplyMapping(value);
            }
            catch (Exception ex)
            {
                OnError(ex);
                return;
            }

            DispatchActionToObservers(o => o.OnNext(outValue));
        }
        
        private void DispatchActionToObservers(Action<IObserver<TOut>> action)
        {
            // Iterates over a snapshot, so an observer that unsubscribes from inside its callback
            // does not disturb the loop.
            foreach(var o in _observers.ToArray())
            {
                if (o == null)
                    continue;

                action(o);
            }
        }

        public IDisposable Subscribe(IObserver<TOut> observer)
        {
            var result = _observers.Add(observer);

            // Only the subscription that brings the count to one connects, so later observers
            // share the same source subscription.
            if (_observers.Count() == 1)
                ConnectoToSource();

            return result;
        }

        private void ConnectoToSource()
        {
            _lastSubcription = _source.Subscribe(this);
        }

        void _observers_ObserverRemoved(object sender, EventArgs e)
        {
            if (_observers.Any())
                return;

            DisconnectFromSource();
        }

        private void DisconnectFromSource()
        {
            _lastSubcription?.Dispose();
            _lastSubcription = null;
        }

        protected abstract bool ApplyFiltering(TSource value);
        protected abstract TOut ApplyMapping(TSource value);
    }
}
