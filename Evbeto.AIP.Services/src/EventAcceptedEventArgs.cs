/*
 * Event data for an accepted event: the base class holds the event, and this adds the device
 * involved and whether it is playing now.
 */
using Evbeto.AIP.Services.Models;

namespace Evbeto.AIP.Services
{
    public class EventAcceptedEventArgs: AoEventoEventArgs
    {
        public readonly bool IsPlayingNow;
        public readonly IDevice Device;

        public EventAcceptedEventArgs(AoEvento ev, IDevice device, bool isPlayingNow)
            :base(ev)
        {
            this.IsPlayingNow = isPlayingNow;
            this.Device = device;
        }
    }
}
