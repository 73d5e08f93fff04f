/*
 * Passes on, unchanged, only the source values for which the filter returns true. A throwing
 * filter surfaces as OnError through the base class.
 */
using System;

namespace AoComponents.Reactive.Linq
{
    public class Where<TSource> : LinqQueryBase<TSource, TSource>
    {
        private readonly Func<TSource, bool> _filter;

        public Where(IObservable<TSource> source, Func<TSource, bool> filter)
            : base(source)
        {
            _filter = filter;
        }

        protected override bool ApplyFiltering(TSource value)
        {
            return _filter(value);
        }

        protected override TSource ApplyMapping(TSource value)
        {
            return value;
        }
    }
}
