/*
 * Data holder for a span between two DateTime values, From and To.
 */
using System;

namespace Evbeto.AIP.GateApiClient
{
    public class DateRange
    {
        public DateTime From { get; set; }
        public DateTime To { get; set; }
    }
}
