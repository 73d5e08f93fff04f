/*
 * Settable event stream parameters. Actions starts as an empty array rather than null; the other
 * members keep their type defaults until assigned.
 */
namespace Evbeto.AIP.Implementations
{
    public class EventStreamParameters : IEventStreamParameters
    {
        #region IEventStreamParameters Members

        public DeviceActions[] Actions { get; set; } = new DeviceActions[0];

        public AudioQuality Quality { get; set; }

        public string Source { get; set; }

        public string Name { get; set; }

        public bool RepeatAudio { get; set; }

        public EventSourceType SourceType { get; set; }

        public int SpecialVolume { get; set; }
        #endregion
    }
}
