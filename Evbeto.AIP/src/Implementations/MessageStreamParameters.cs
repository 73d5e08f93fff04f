/*
 * Settable message stream parameters with a main, a pre and a post audio file path. Actions starts
 * as an empty array and Type starts as Normal.
 */
namespace Evbeto.AIP.Implementations
{
    public class MessageStreamParameters : IMessageStreamParameters
    {
        #region IMessageStreamParameters Members

        public DeviceActions[] Actions { get; set; } = new DeviceActions[0];

        public string Filepath { get; set; }

        public string PostAudioFilepath { get; set; }

        public string PreAudioFilepath { get; set; }

        public AudioQuality Quality { get; set; }

        public string Name { get; set; }

        public MessageStreamType Type { get; set; } = MessageStreamType.Normal;

        public int SpecialVolume { get; set; }
        #endregion
    }
}
