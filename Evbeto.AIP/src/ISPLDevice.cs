/*
 * Exposes an SPL meter's measurement and short gain, with events for measurement changes and
 * disconnection.
 */
using System;

namespace Evbeto.AIP
{
    public interface ISPLDevice : IDevice
    {
        SoundValue Measure { get; }
        short Gain { get; }

        event EventHandler MeasureChanged;
        event EventHandler Disconnected;

        void SetGain(short gain);
    }
}
