using System.Collections.Generic;

namespace Evbeto.AIP
{
    /// <summary>
    /// A configurable button of a buttons module: plays File (SetAudio) or sends audio to
    /// TargetDevices (SetZone).
    /// </summary>
    public class ConfigurableButton
    {
        public ConfigurableButton(int number)
        {
            Number = number;
        }

        public int Number { get; }
        public ConfigurableButtonType Type { get; set; }
        public string File { get; set; }
        public uint SpecialVolume { get; set; }
        public List<string> TargetDevices { get; } = new List<string>();
    }
}
