/*
 * Bit flags that combine with |, so setting both gives 3.
 */
using System;

namespace Evbeto.AIP.Private
{
    [Flags]
    public enum StreamFlags
    {
        None = 0x00,

        IsInstantMessage = 0x01,
        IsSipCall = 0x02
    }
}
