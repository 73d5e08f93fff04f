/*
 * Wraps a source so that each subscriber first receives the given items, synchronously inside
 * Subscribe, and then the source's own notifications. The item sequence is enumerated again for
 * every subscriber.
 */
using System;
using System.Collections.Generic;
using AoComponents.Helpers;

namespace AoComponents.Reactive.Linq
{
    public class Prepend<TSource> : IObservable<TSource>
    {
        private IEnumerable<TSource> _prependedItems;
        private IObservable<TSource> _source;

        public Prepend(IObservable<TSource> source, IEnumerable<TSource> prependedItems)
        {
            _prependedItems = prependedItems;
            _source = source;
        }

        public IDisposable Subscribe(IObserver<TSource> observer) 
        {
            // Push our prepended items and subscribe the observer to the source
            _prependedItems.ForEach(observer.OnNext);
            return _source.Subscribe(observer);
        }
    }
}
