/*
 * Settable creation values for a stream tied to a sound output device. UID stays Guid.Empty and
 * the flags start false until assigned.
 */
using System;
namespace Evbeto.AIP.Implementations
{
    public class OutputDeviceStreamCreationParameters : IOutputDeviceStreamCreationParameters
    {
        #region IOutputDeviceStreamCreationParameters Members

        public SoundOutputDevice Device { get; set; }

        #endregion

        #region IStreamCreationParameters Members

        public bool Stereo { get; set; }


        public String Name { get; set; }

        public AudioQuality Quality { get; set; }

        public bool Random { get; set; }

        public bool Repeat { get; set; }

        public Guid UID { get; set; }
        #endregion
    }
}
