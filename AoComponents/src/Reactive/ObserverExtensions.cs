/*
 * Extension methods for composing observables. Each operator only creates a wrapper object around
 * its source. The Subscribe overloads turn delegates into an ActionObserver, and SubscribeOnUI
 * routes values through the caller's synchronization context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using AoComponents.Reactive.Linq;

namespace AoComponents.Reactive
{
    /// <summary>
    /// The operators on IObservable; they are all here, so that a single import brings them.
    /// </summary>
    public static class ObserverExtensions
    {
        public static IObservable<TOut> Select<TSource, TOut>(this IObservable<TSource> source, Func<TSource, TOut> selector)
            => new Select<TSource, TOut>(source, selector);

        public static IObservable<T> Where<T>(this IObservable<T> source, Func<T, bool> predicate)
            => new Where<T>(source, predicate);

        public static IObservable<T> StartWith<T>(this IObservable<T> source, T value)
            => new Prepend<T>(source, new[] { value });

        public static IObservable<T> StartWith<T>(this IObservable<T> source, IEnumerable<T> values)
            => new Prepend<T>(source, values);

        /// <summary>
        /// The source comes first in the merged list, followed by the others in their given order.
        /// </summary>
        public static IObservable<T> MergeWith<T>(this IObservable<T> source, IEnumerable<IObservable<T>> others)
            => new Merge<T>(new[] { source }.Concat(others));

        /// <summary>
        /// The first value, then completion.
        /// </summary>
        public static IObservable<T> First<T>(this IObservable<T> source) => new First<T>(source);

        /// <summary>
        /// Without onCompleted and onError, completion and errors are silently ignored, since
        /// ActionObserver skips null callbacks.
        /// </summary>
        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext)
            => source.Subscribe(new ActionObserver<T>(onNext, null, null));

        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext, Action onCompleted, Action<Exception> onError)
            => source.Subscribe(new ActionObserver<T>(onNext, onCompleted, onError));

        /// <summary>
        /// Values are posted to the synchronization context of the subscribing thread.
        /// </summary>
        public static IDisposable SubscribeOnUI<T>(this IObservable<T> source, Action<T> onNext)
        {
            // The context is captured at subscribe time, from the calling thread. With no context,
            // values run on whichever thread produces them.
            var context = SynchronizationContext.Current;
            if (context == null)
                return source.Subscribe(onNext);

            // Post is asynchronous, so onNext runs later on the context's thread. Only values are
            // posted; completion and errors are ignored.
            return source.Subscribe(value => context.Post(_ => onNext(value), null));
        }

        private class ActionObserver<T> : IObserver<T>
        {
            private readonly Action<T> _onNext;
            private readonly Action _onCompleted;
            private readonly Action<Exception> _onError;

            public ActionObserver(Action<T> onNext, Action onCompleted, Action<Exception> onError)
            {
                _onNext = onNext;
                _onCompleted = onCompleted;
                _onError = onError;
            }

            public void OnNext(T value) => _onNext(value);

            public void OnCompleted() => _onCompleted?.Invoke();

            public void OnError(Exception error) => _onError?.Invoke(error);
        }
    }
}
