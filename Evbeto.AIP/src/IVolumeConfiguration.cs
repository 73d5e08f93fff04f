/*
 * Groups main, messages, events and VoIP volumes with an action-volumes flag, and is comparable to
 * other volume configurations.
 */
using System;

namespace Evbeto.AIP
{
    public interface IVolumeConfiguration : IComparable<IVolumeConfiguration>
    {
        AudioVolume Main { get; }
        bool ActionVolumesEnabled { get; }
        AudioVolume Messages { get; }
        AudioVolume Events { get; }
        AudioVolume Voip { get; }
    }
}
