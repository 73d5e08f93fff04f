/*
 * Maps each source value through the selector and passes every value on, because the filter always
 * accepts. A throwing selector surfaces as OnError through the base class.
 */
using System;

namespace AoComponents.Reactive.Linq
{
    public class Select<TSource, TOut> : LinqQueryBase<TSource, TOut>
    {
        private readonly Func<TSource, TOut> _selector;

        public Select(IObservable<TSource> source, Func<TSource, TOut> selector)
            : base(source)
        {
            _selector = selector;
        }

        protected override bool ApplyFiltering(TSource value)
        {
            return true;
        }

        protected override TOut ApplyMapping(TSource value)
        {
            return _selector(value);
        }
    }
}
