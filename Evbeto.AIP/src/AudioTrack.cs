using System;

namespace Evbeto.AIP
{
    /// <summary>
    /// A track of a local-files player's playlist; Position is its zero-based place in the list.
    /// </summary>
    public class AudioTrack
    {
        public AudioTrack(Guid id, uint position, string filepath, string name, TimeSpan duration)
        {
            ID = id;
            Position = position;
            Filepath = filepath;
            Name = name;
            Duration = duration;
        }

        public Guid ID { get; }
        public uint Position { get; }
        public string Filepath { get; }
        public string Name { get; }
        public TimeSpan Duration { get; }
    }
}
