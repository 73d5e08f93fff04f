/*
 * Holds one page of results. AsReadOnlyCollection wraps the current Results array in a read-only
 * view without copying it.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Evbeto.AIP.GateApiClient
{
    public class PagedResponse<T>
    {
        public T[] Results { get; set; } = new T[0];

        public IReadOnlyCollection<T> AsReadOnlyCollection()
        {
            return new ReadOnlyCollection<T>(Results);
        }
    }
}
