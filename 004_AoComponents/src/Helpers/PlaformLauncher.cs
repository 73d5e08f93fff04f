using System;
using System.ComponentModel;
using System.Diagnostics;
using log4net;

namespace AoComponents.Helpers
{
    /// <summary>
    /// Starts tools of the operating system.
    /// </summary>
    public static class PlaformLauncher
    {
        private static readonly ILog _logger = LogManager.GetLogger(typeof(PlaformLauncher));

        /// <summary>
        /// The system's sound recorder: Windows' own, or GNOME's elsewhere. When none is
        /// installed nothing starts and a warning is logged.
        /// </summary>
        public static void LaunchSoundRecorder()
        {
            var recorder = Environment.OSVersion.Platform == PlatformID.Win32NT ? "soundrecorder.exe" : "gnome-sound-recorder";
            try
            {
                Process.Start(recorder);
            }
            catch (Win32Exception ex)
            {
                _logger.WarnFormat("No se pudo abrir la grabadora {0}: {1}", recorder, ex.Message);
            }
        }
    }
}
