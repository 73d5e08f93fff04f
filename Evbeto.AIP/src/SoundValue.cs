using System;

namespace Evbeto.AIP
{
    /// <summary>
    /// A sound level in dB measured by an SPL device at Timestamp. The default value is empty (no
    /// measure yet). Values are ordered by level.
    /// </summary>
    public struct SoundValue
    {
        public SoundValue(double level, DateTime timestamp)
        {
            Level = level;
            Timestamp = timestamp;
        }

        public double Level { get; }
        public DateTime Timestamp { get; }
        public bool IsEmpty => Timestamp == default(DateTime);

        public static bool operator <(SoundValue a, SoundValue b) => a.Level < b.Level;
        public static bool operator >(SoundValue a, SoundValue b) => a.Level > b.Level;
        public static bool operator ==(SoundValue a, SoundValue b) => a.Level == b.Level && a.Timestamp == b.Timestamp;
        public static bool operator !=(SoundValue a, SoundValue b) => !(a == b);

        public override bool Equals(object obj)
        {
            return obj is SoundValue && this == (SoundValue)obj;
        }

        public override int GetHashCode()
        {
            return Level.GetHashCode() ^ Timestamp.GetHashCode();
        }

        public override string ToString()
        {
            return Level.ToString("#0");
        }
    }
}
