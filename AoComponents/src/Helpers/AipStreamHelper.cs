/*
 * Filters a stream list in three ways: local streams, streams from one device by MAC, or remote
 * streams grouped by source MAC. Each result is a deferred LINQ query that is evaluated when
 * enumerated.
 */
using Evbeto.AIP;
using System.Collections.Generic;
using System.Linq;

namespace AoComponents.Helpers
{
    public static class AipStreamHelper
    {
        public static IEnumerable<AipStream> Locals(IEnumerable<AipStream> streams)
        {
            return streams.Where(st => st.IsLocalStream);
        }

        public static IEnumerable<AipStream> FromDevice(IEnumerable<AipStream> streams, string mac)
        {
            // MACs match by ordinal string equality, so case and separators must match SourceMAC
            // exactly.
            return streams.Where(st => !st.IsLocalStream && st.SourceMAC == mac);
        }

        public static IEnumerable<IGrouping<string, AipStream>> GroupBySource(IEnumerable<AipStream> streams)
        {
            return streams.Where(st => !st.IsLocalStream).GroupBy(st => st.SourceMAC);
        }
    }
}
