using System;
using System.Diagnostics;

namespace AoComponents.Helpers
{
    public static class PlaformLauncher
    {
        /// <summary>
        /// Opens the system's sound recorder: Windows' Sound Recorder, or GNOME's on Linux.
        /// </summary>
        public static void LaunchSoundRecorder()
        {
            Process.Start(Environment.OSVersion.Platform == PlatformID.Unix ? "gnome-sound-recorder" : "SoundRecorder.exe");
        }
    }
}
