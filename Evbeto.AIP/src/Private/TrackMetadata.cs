/*
 * Position and identity of one audio track; constructors given no id generate a new Guid.
 * Instances compare by position against other metadata or an AudioTrack.
 */
using System;

namespace Evbeto.AIP.Private
{
    public class TrackMetadata : IComparable
    {
        public uint Position;
        public Guid TrackID;
        public string AlternativeName;

        public TrackMetadata(uint posPista, Guid idPista)
        {
            TrackID = idPista;
            Position = posPista;
        }

        public TrackMetadata(AudioTrack pista)
            : this(pista.Position, Guid.NewGuid())
        {
        }

        public TrackMetadata(AudioTrack pista, Guid idPista)
            : this(pista.Position, idPista)
        {
        }

        public TrackMetadata(uint posPista)
            : this(posPista, Guid.NewGuid())
        {
        }

        private int CompararAoPista(AudioTrack other)
        {
            return (int)(Position - other.Position);
        }

        public int CompareTo(object other)
        {
            var track = other as AudioTrack;

            if (track != null)
                return CompararAoPista(track);

            // A non-null argument of any other type makes this cast throw InvalidCastException.
            // The uint difference wraps, but the int cast restores its sign in an unchecked
            // context, so 2 - 5 gives -3.
            var metadata = (TrackMetadata)other;
            return (int)(Position - metadata.Position);
        }
    }
}
