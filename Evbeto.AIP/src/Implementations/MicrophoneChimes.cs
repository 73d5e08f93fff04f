/*
 * Holds four audio strings, previous and post, for messages and for VoIP, each starting as an
 * empty string.
 */
using System;
namespace Evbeto.AIP.Implementations
{
    public class MicrophoneChimes : IMicrophoneChimes, IComparable
    {
        #region IChimeState Members

        public String MessagePreviousAudio { get; set; } = "";

        public String MessagePostAudio { get; set; } = "";

        public String VoIPPreviousAudio { get; set; } = "";

        public String VoIPPostAudio { get; set; } = "";

        /// <summary>
        /// Tests equality only: 0 when all four strings match ordinally, otherwise 1, and -1 when
        /// obj is not an IMicrophoneChimes, including null.
        /// </summary>
        public int CompareTo(object obj)
        {
            var other = obj as IMicrophoneChimes;
            if (other == null) return -1;
            if (MessagePostAudio == other.MessagePostAudio
                && MessagePreviousAudio == other.MessagePreviousAudio
                && VoIPPreviousAudio == other.VoIPPreviousAudio
                && VoIPPostAudio == other.VoIPPostAudio) return 0;
            return 1;
        }
        #endregion

    }
}
