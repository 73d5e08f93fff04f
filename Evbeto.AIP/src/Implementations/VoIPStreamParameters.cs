/*
 * Settable VoIP stream values. Latency starts Low, Devices starts as an empty array and
 * SpecialVolume starts at 0.
 */
namespace Evbeto.AIP.Implementations
{
    public class VoIPStreamParameters : IVoIPStreamParameters
    {
        #region IVoIPStreamParameters Members

        public LatencyLevel Latency { get; set; } = LatencyLevel.Low;

        public string[] Devices { get; set; } = new string[0];
        public int SpecialVolume { get; set; }
        #endregion
    }
}
