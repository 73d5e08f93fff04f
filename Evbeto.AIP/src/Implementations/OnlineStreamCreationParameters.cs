/*
 * Settable online stream creation values. UID stays Guid.Empty and Resources stays null until
 * assigned, and the flags start false.
 */
using System;
namespace Evbeto.AIP.Implementations
{
    public class OnlineStreamCreationParameters : IOnlineStreamCreationParameters
    {
        #region IStreamCreationParameters Members
        public bool Stereo { get; set; }


        public String Location { get; set; }

        public String Name { get; set; }

        public AudioQuality Quality { get; set; }

        public bool Random { get; set; }

        public bool Repeat { get; set; }

        public Guid UID { get; set; }

        public OnlineResource[] Resources { get; set; }
        #endregion
    }
}
