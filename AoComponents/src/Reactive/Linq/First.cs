/*
 * Passes on only the source's first value, then completes and drops the subscription to the
 * source; an empty source just completes. The done flag blocks later values. It also covers a
 * value that arrives during the source's Subscribe, before the subscription exists to dispose. In
 * that case the disposal happens right after Subscribe returns.
 */
using System;

namespace AoComponents.Reactive.Linq
{
    public class First<TSource> : IObservable<TSource>
    {
        private readonly IObservable<TSource> _source;

        public First(IObservable<TSource> source)
        {
            _source = source;
        }

        public IDisposable Subscribe(IObserver<TSource> observer)
        {
            bool done = false;
            IDisposable subscription = null;
            subscription = _source.Subscribe(value =>
            {
                if (done)
                    return;
                done = true;
                observer.OnNext(value);
                observer.OnCompleted();
                subscription?.Dispose();
            }, observer.OnCompleted, observer.OnError);

            // The source may give its first value while subscribing.
            if (done)
                subscription.Dispose();

            return subscription;
        }
    }
}
