/*
 * Common base for stream players: the stream, stereo flag, quality and a Destroyed event.
 */
using System;

namespace Evbeto.AIP
{
    public interface IStreamPlayer
    {
        IAudioStream Stream { get; }
        bool IsStereo { get; }
        AudioQuality Quality { get; }

        event EventHandler Destroyed;
    }
}
