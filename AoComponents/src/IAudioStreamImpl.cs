using System;
using Evbeto.AIP;

namespace AoComponents
{
    /// <summary>
    /// A channel known only by what a log entry kept of it.
    /// </summary>
    public class IAudioStreamImpl : IAudioStream
    {
        public IAudioStreamImpl(string name, string sourceMac, uint streamNumber)
        {
            Name = name;
            SourceMAC = sourceMac;
            StreamNumber = streamNumber;
        }

        public string SourceMAC { get; }
        public uint StreamNumber { get; }
        public StreamType Type => StreamType.Unknown;
        public Guid ID => Guid.Empty;
        public string Name { get; }
    }
}
