/*
 * Common stream creation settings: Guid, name, quality, plus stereo, random and repeat flags.
 */
using System;

namespace Evbeto.AIP
{
    public interface IStreamCreationParameters
    {
        Guid UID { get; }
        bool Random { get; }
        AudioQuality Quality { get; }
        bool Stereo { get; }
        string Name { get; }
        bool Repeat { get; }
    }
}
