using System;

namespace Evbeto.AIP
{
    /// <summary>
    /// An audio stream known on the network, created here (local) or announced by another device.
    /// Streams are told apart by their ID.
    /// </summary>
    public class AipStream : IAudioStream, IComparable
    {
        public AipStream(Guid id, string name, string sourceMac, uint streamNumber, StreamType type,
                         StreamContentType contentType, bool isLocalStream)
        {
            ID = id;
            Name = name;
            SourceMAC = sourceMac;
            StreamNumber = streamNumber;
            Type = type;
            ContentType = contentType;
            IsLocalStream = isLocalStream;
        }

        public Guid ID { get; }
        public string Name { get; }
        public string SourceMAC { get; }
        public uint StreamNumber { get; }
        public StreamType Type { get; }
        public StreamContentType ContentType { get; }
        public bool IsLocalStream { get; }

        /// <summary>
        /// Used as an equality check: 0 for a stream with the same ID.
        /// </summary>
        public int CompareTo(object obj)
        {
            var other = obj as IAudioStream;
            if (other == null) return 1;
            return ID.CompareTo(other.ID);
        }
    }
}
