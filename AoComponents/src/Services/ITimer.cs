/*
 * Offers a Tick event and the current time through Ahora.
 */
using System;

namespace AoComponents.Services
{
    public interface ITimer
    {
        event EventHandler Tick;
        DateTime Ahora { get; }
    }
}
