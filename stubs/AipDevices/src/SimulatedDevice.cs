// STAND-IN (AIP devices, see SimulatedDeviceLink.cs): one simulated device as the devices file
// lists it, with the configuration the program writes to it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Evbeto.AIP;
using Newtonsoft.Json.Linq;

namespace Stubs.AipDevices
{
    public class SimulatedDevice : DeviceSnapshot
    {
        private static readonly string[] NetworkMembers = { nameof(DHCP), nameof(IP), nameof(SubnetMask), nameof(Gateway) };

        /// <summary>
        /// The device's configuration besides its snapshot members, starting with what the devices
        /// file gives (e.g. "Features", "Level" of an SPL meter).
        /// </summary>
        public Dictionary<string, object> Settings { get; set; } = new Dictionary<string, object>();

        /// <summary>
        /// For an AIP-GATE: the user its web server asks for (none: no authentication).
        /// </summary>
        public string GateUser { get; set; }
        public string GatePassword { get; set; }

        internal string Folder { get; set; }

        /// <summary>
        /// The music stream the device went back to after a button's stream (see PressButton).
        /// </summary>
        internal Tuple<string, uint> StreamBeforeButton { get; set; }

        /// <summary>
        /// JSON numbers and lists become the types the program reads.
        /// </summary>
        internal void NormalizeSettings()
        {
            foreach (var key in Settings.Keys.ToArray())
            {
                var value = Settings[key];
                if (value is long number) Settings[key] = (int)number;
                if (value is double real) Settings[key] = (int)Math.Round(real);
                if (value is JArray list) Settings[key] = list.Select(item => (string)item).ToArray();
            }
        }

        internal object Read(string key)
        {
            var member = typeof(DeviceSnapshot).GetProperty(key);
            if (member != null) return member.GetValue(this);
            lock (Settings) return Settings.TryGetValue(key, out var value) ? value : null;
        }

        /// <summary>
        /// Returns what changed: DeviceChanged, NetworkChanged or nothing (0) for a plain setting.
        /// </summary>
        internal LinkEvent Write(string key, object value)
        {
            var member = typeof(DeviceSnapshot).GetProperty(key);
            if (member == null)
            {
                lock (Settings) Settings[key] = value;
                return 0;
            }
            member.SetValue(this, value);
            return NetworkMembers.Contains(key) ? LinkEvent.NetworkChanged : LinkEvent.DeviceChanged;
        }

        internal SensorReading Input(int unit)
        {
            return Sensors.FirstOrDefault(s => s.Type == Evbeto.AIP.IO.Sensors.SensorType.DigitalInput && s.Unit == unit);
        }

        /// <summary>
        /// Where a file or folder of a category lives in the device's folder; the categories use the
        /// AIP-GATE's names.
        /// </summary>
        internal string PathOf(FileCategory category, string folder, string name = null)
        {
            var path = Path.Combine(Folder, CategoryFolder(category), folder ?? "");
            return name == null ? path : Path.Combine(path, name);
        }

        internal static string CategoryFolder(FileCategory category)
        {
            switch (category)
            {
                case FileCategory.BackgroundMusic: return "bgm";
                case FileCategory.Messages: return "messages";
                case FileCategory.Alarms: return "events";
                default: return category.ToString().ToLowerInvariant();
            }
        }
    }
}
