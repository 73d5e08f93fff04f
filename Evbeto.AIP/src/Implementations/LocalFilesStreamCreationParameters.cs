/*
 * Settings for creating a stream from local files; each new instance gets its own random UID
 * unless one is assigned.
 */
using System;
using Evbeto.AIP.Helpers;

namespace Evbeto.AIP.Implementations
{
    public class LocalFilesStreamCreationParameters : ILocalFilesStreamCreationParameters
    {
        public Guid UID { get; set; } = Guid.NewGuid();

        public bool Random { get; set; }

        public AudioQuality Quality { get; set; }

        public bool Stereo { get; set; }

        public string Name { get; set; }
        public bool Repeat { get; set; }
        public string[] InitialTracks { get; set; }
    }
}
