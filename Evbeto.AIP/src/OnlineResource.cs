using System;

namespace Evbeto.AIP
{
    /// <summary>
    /// An entry of an online player's list: a URL (Location) and its name.
    /// </summary>
    public class OnlineResource
    {
        public Guid ID { get; set; } = Guid.NewGuid();
        public int Position { get; set; }
        public string Location { get; set; }
        public string Name { get; set; }
    }
}
