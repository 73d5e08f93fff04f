/*
 * Merges several observables into one, separately for each subscriber. Each subscription gets its
 * own subject, which receives every source's values and errors. It completes only after all
 * sources have completed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace AoComponents.Reactive.Linq
{
    public class Merge<TSource> : IObservable<TSource>
    {
        private readonly IEnumerable<IObservable<TSource>> _observables;

        public Merge(IEnumerable<IObservable<TSource>> observables)
        {
            _observables = observables;
        }

        public IDisposable Subscribe(IObserver<TSource> observer)
        {
            var subject = new Subject<TSource>();

            var sources = _observables.ToArray();
            // Counts down once per completed source: with three sources, the third completion
            // reaches zero and completes the subject. With no sources the count starts at zero and
            // is never decremented, so no completion is signalled.
            int notCompletedCount = sources.Length;
            Action onCompleted = 
                () =>
                {
                    if (Interlocked.Decrement(ref notCompletedCount) == 0)
                        subject.OnCompleted();
                };

            // The observer is attached to the subject before any source is subscribed, so it is
            // already in place if a source emits during its own Subscribe call.
            var subscriptions = new List<IDisposable> { subject.Subscribe(observer) };
            foreach (var observable in sources)
                subscriptions.Add(observable.Subscribe(subject.OnNext, onCompleted, subject.OnError));

            return new CompositeSubscription(subscriptions);
        }

        private sealed class CompositeSubscription : IDisposable
        {
            private List<IDisposable> _subscriptions;

            public CompositeSubscription(List<IDisposable> subscriptions)
            {
                _subscriptions = subscriptions;
            }

            public void Dispose()
            {
                // Swapping the list for null makes disposal run once; repeated or concurrent calls
                // find null and return.
                var subscriptions = Interlocked.Exchange(ref _subscriptions, null);
                if (subscriptions == null)
                    return;
                foreach (var subscription in subscriptions)
                    subscription.Dispose();
            }
        }
    }
}
