/*
 * Wraps a sequence of value-text pairs and enumerates it afresh on every Get, so deferred queries
 * such as localized enum texts are re-evaluated on each call.
 */
using System.Collections.Generic;
using System.Linq;

namespace TelveRel.Localization
{
    internal class ValueStringSourceImp<T> : ValueStringSource<T>
    {
        private readonly IEnumerable<ValueString<T>> _enumerable;

        public ValueStringSourceImp(IEnumerable<ValueString<T>> enumerable)
        {
            _enumerable = enumerable;
        }

        public override ValueString<T>[] Get()
        {
            return _enumerable.ToArray();
        }
    }
}
