/*
 * Event data for a channel about to be deleted, letting handlers request cancellation.
 */
using AoComponents.Model;

namespace AoComponents.Services
{
    public class BorrandoCanalAudioEventArgs : CanalAudioEventArgs
    {
        public BorrandoCanalAudioEventArgs(Canal canal) : base(canal)
        {
        }

        public bool? Cancel { get; set; }
    }
}
