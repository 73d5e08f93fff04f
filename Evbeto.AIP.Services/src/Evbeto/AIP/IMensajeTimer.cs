/*
 * Timer contract: PulseTimeDurationTrigger calls Init with a tick and a callback, then Start, and
 * reads Now.
 */
using System;

namespace Evbeto.AIP
{
    public interface IMensajeTimer
    {
        void Init(TimeSpan tickTime, Action<object> cbTimerTick);
        bool IsInitialized { get; }
        DateTime Now { get; }
        void Start();
        bool Stop();
    }
}
