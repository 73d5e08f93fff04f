// STAND-IN (AIP devices on the network): the AIP devices can't be had here, so this link gives the
// program simulated ones, listed in a JSON devices file (devices.json beside this project). It runs in
// the program's process; the program names it in its config file (appSettings "AipDeviceLink" =
// "Stubs.AipDevices.SimulatedDeviceLink, AipDevices", "AipDevicesFile" = the devices file). The
// devices keep their state: volume, stream, configuration, messages and events that play for their
// files' length, transfers that copy into a folder per device (<data folder>/<MAC>/<category>/
// <folder>/<file>). An AIP-GATE gets the Gate stand-in (stubs/GateServer) on its IP, port 80, over
// its folder. Sensors and buttons change through FlipSensor / PressButton, or for a run through
// lines "flip <MAC> <input>" / "press <MAC> <button>" / "online <MAC> 0|1" appended to <data folder>/commands.txt.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Evbeto.AIP;
using Evbeto.AIP.Helpers;
using Evbeto.AIP.IO.Sensors;
using Evbeto.AIP.Private;
using Newtonsoft.Json;
using Stubs.Gate;

namespace Stubs.AipDevices
{
    public class SimulatedDeviceLink : MessageRootBase, IAipDeviceLink
    {
        private readonly object _lock = new object();
        private readonly List<GateServer> _gates = new List<GateServer>();
        private readonly Dictionary<uint, DeviceActions[]> _playing = new Dictionary<uint, DeviceActions[]>();
        private readonly Dictionary<int, Copy> _transfers = new Dictionary<int, Copy>();
        private readonly Random _random = new Random();
        private Timer _clock;
        private bool _stopped;

        /// <summary>
        /// The link the program started last, for tests.
        /// </summary>
        public static SimulatedDeviceLink Current { get; private set; }

        public SimulatedDevice[] SimulatedDevices { get; private set; } = new SimulatedDevice[0];

        public DeviceSnapshot[] Devices => SimulatedDevices;

        /// <summary>
        /// Holds a folder per device and commands.txt; "dataFolder" in the devices file, else
        /// aip-devices in the temporary folder.
        /// </summary>
        public string DataFolder { get; private set; }

        public string[] SoundOutputs => new[] { "Default output" };

        private class DevicesFile
        {
            public string DataFolder { get; set; }
            public SimulatedDevice[] Devices { get; set; } = new SimulatedDevice[0];
        }

        public void Start(IServerConnectionConfiguration connection, string devicesFile)
        {
            var file = JsonConvert.DeserializeObject<DevicesFile>(File.ReadAllText(devicesFile));
            DataFolder = file.DataFolder ?? Path.Combine(Path.GetTempPath(), "aip-devices");
            SimulatedDevices = file.Devices;
            foreach (var device in SimulatedDevices)
            {
                device.Mac = device.Mac.ToUpperInvariant();
                device.NormalizeSettings();
                // A device with a fixed address has a gateway: the first of its /24 unless the file names one.
                if (string.IsNullOrEmpty(device.Gateway)) device.Gateway = device.IP.Substring(0, device.IP.LastIndexOf('.')) + ".1";
                device.Folder = Path.Combine(DataFolder, device.Mac);
                Directory.CreateDirectory(device.Folder);
                if (device.Type == DeviceType.WebServer) StartGate(device);
            }
            Current = this;
            _clock = new Timer(_ => Tick(), null, 1000, 1000);
            for (var i = 0; i < SimulatedDevices.Length; i++)
                if (SimulatedDevices[i].Online) Notify(LinkEvent.DeviceSeen, i);
        }

        private void StartGate(SimulatedDevice device)
        {
            var gate = new GateServer(device.IP, 80, device.Folder, device.GateUser, device.GatePassword);
            try
            {
                gate.Start();
                _gates.Add(gate);
                device.Write("WebserverReady", true);
                device.Write("AuthEnabled", device.GateUser != null);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine($"AipDevices: the gate of {device.Mac} can't listen on {device.IP}:80: {e.Message}");
            }
        }

        public void Stop()
        {
            lock (_lock) _stopped = true;
            _clock?.Dispose();
            foreach (var gate in _gates) gate.Stop();
            _gates.Clear();
            if (Current == this) Current = null;
        }

        private void Notify(LinkEvent kind, int device, uint param2 = 0, uint stream = 0)
        {
            if (!_stopped) Message((uint)kind, (uint)device, param2, stream);
        }

        /// <summary>
        /// Runs later on another thread, as the network answers.
        /// </summary>
        private void Later(int milliseconds, Action action)
        {
            Task.Delay(milliseconds).ContinueWith(_ => { if (!_stopped) action(); });
        }

        private int IndexOf(string mac)
        {
            var index = Array.FindIndex(SimulatedDevices, d => d.Mac == mac);
            if (index < 0) throw new DeviceNotFoundException($"No device {mac}");
            return index;
        }

        private SimulatedDevice Device(string mac) => SimulatedDevices[IndexOf(mac)];

        public object ReadSetting(string mac, string key) => Device(mac).Read(key);

        public void WriteSetting(string mac, string key, object value)
        {
            var change = Device(mac).Write(key, value);
            if (change != 0) Notify(change, IndexOf(mac));
        }

        public void Reboot(string mac)
        {
            var index = IndexOf(mac);
            SetOnline(index, false);
            Later(1500, () => SetOnline(index, true));
        }

        /// <summary>
        /// Takes a device off the network or brings it back, as unplugging it would.
        /// </summary>
        public void SetOnline(string mac, bool online) => SetOnline(IndexOf(mac), online);

        private void SetOnline(int index, bool online)
        {
            if (SimulatedDevices[index].Online == online) return;
            SimulatedDevices[index].Online = online;
            Notify(online ? LinkEvent.DeviceSeen : LinkEvent.DeviceLost, index);
        }

        public void Join(string mac, string sourceMac, uint streamNumber)
        {
            var index = IndexOf(mac);
            Later(100, () => Tune(index, sourceMac, streamNumber));
        }

        public void Release(string mac)
        {
            var index = IndexOf(mac);
            Later(100, () => Tune(index, null, 0));
        }

        private void Tune(int index, string sourceMac, uint streamNumber)
        {
            var device = SimulatedDevices[index];
            if (!device.Online) return;
            device.StreamSource = sourceMac;
            device.StreamNumber = streamNumber;
            Notify(LinkEvent.DeviceChanged, index);
        }

        /// <summary>
        /// Online targets take the stream; their relays close while it plays.
        /// </summary>
        public string[] Play(uint streamNumber, StreamType type, string sourceMac, DeviceActions[] targets, string[] files, int volume, bool repeat)
        {
            var taking = targets.Where(t => SimulatedDevices.Any(d => d.Mac == t.MAC && d.Online)).ToArray();
            if (taking.Length == 0) return new string[0];
            lock (_lock) _playing[streamNumber] = taking;
            var length = files.Sum(f => AudioLength(f).TotalMilliseconds);
            Later(50, () =>
            {
                Notify(LinkEvent.StreamStarted, 0, 0, streamNumber);
                foreach (var target in taking)
                {
                    SetRelays(target, true);
                    Notify(LinkEvent.StreamAccepted, IndexOf(target.MAC), target.PlayAudio ? 1u : 0u, streamNumber);
                }
                if (files.Length > 0 && !repeat) Later((int)length, () => StopPlaying(streamNumber));
            });
            return taking.Select(t => t.MAC).ToArray();
        }

        public void StopPlaying(uint streamNumber)
        {
            DeviceActions[] targets;
            lock (_lock)
            {
                if (!_playing.TryGetValue(streamNumber, out targets)) return;
                _playing.Remove(streamNumber);
            }
            Later(50, () =>
            {
                foreach (var target in targets) SetRelays(target, false);
                Notify(LinkEvent.StreamEnded, 0, 0, streamNumber);
            });
        }

        /// <summary>
        /// Relays are named like sensors: aip/MAC/digital/output/unit.
        /// </summary>
        private void SetRelays(DeviceActions target, bool active)
        {
            if (target.Relays.Count == 0) return;
            var index = IndexOf(target.MAC);
            var relays = SimulatedDevices[index].Relays;
            foreach (var unit in target.Relays.Where(SensorNameFieldsExtractor.IsValid).Select(SensorNameFieldsExtractor.GetSensorIndex))
                if (unit < relays.Length) relays[unit] = active;
            Notify(LinkEvent.DeviceChanged, index);
        }

        /// <summary>
        /// WAV files last what their header says; other formats are taken as 128 kbit/s.
        /// </summary>
        public TimeSpan AudioLength(string path)
        {
            if (!File.Exists(path)) return TimeSpan.Zero;
            var seconds = Path.GetExtension(path).ToLowerInvariant() == ".wav" ? AudioLibrary.WavSeconds(path) : new FileInfo(path).Length / 16000.0;
            return TimeSpan.FromSeconds(seconds);
        }

        /// <summary>
        /// Toggles a digital input; for tests, and for a run through commands.txt.
        /// </summary>
        public void FlipSensor(string mac, int input)
        {
            var index = IndexOf(mac);
            var sensor = SimulatedDevices[index].Input(input) ?? throw new ArgumentException($"{mac} has no input {input}");
            sensor.Value = sensor.Value > 0 ? 0 : 1;
            Notify(LinkEvent.SensorChanged, index, (uint)Array.IndexOf(SimulatedDevices[index].Sensors, sensor));
        }

        /// <summary>
        /// A button of an AIP-1020 (module 0) sends the microphone's stream to the button's target
        /// devices; pressed again, they go back to what they played.
        /// </summary>
        public void PressButton(string mac, int button)
        {
            var source = Device(mac);
            var config = (source.Read("Buttons/0") as ConfigurableButton[])?.FirstOrDefault(b => b.Number == button);
            foreach (var target in (config?.TargetDevices ?? new List<string>()).Where(t => SimulatedDevices.Any(d => d.Mac == t)))
            {
                var index = IndexOf(target);
                var device = SimulatedDevices[index];
                if (device.StreamBeforeButton == null)
                {
                    device.StreamBeforeButton = Tuple.Create(device.StreamSource, device.StreamNumber);
                    Tune(index, source.Mac, source.OutStreamNumber);
                }
                else
                {
                    Tune(index, device.StreamBeforeButton.Item1, device.StreamBeforeButton.Item2);
                    device.StreamBeforeButton = null;
                }
            }
        }

        /// <summary>
        /// Every second: the SPL meters measure, and commands.txt is read.
        /// </summary>
        private void Tick()
        {
            for (var i = 0; i < SimulatedDevices.Length; i++)
            {
                var device = SimulatedDevices[i];
                if (device.Online && (device.Type == DeviceType.SPL || device.Model == ModelNames.SonoraAip || device.Model == ModelNames.SonoraAipEx))
                {
                    var level = (device.Read("Level") as int? ?? 60) + _random.NextDouble() * 6 - 3;
                    Notify(LinkEvent.SplMeasure, i, (uint)(level * 10));
                }
            }
            RunCommands();
        }

        private void RunCommands()
        {
            var commands = Path.Combine(DataFolder, "commands.txt");
            var taken = commands + ".taken";
            try
            {
                if (!File.Exists(commands)) return;
                File.Delete(taken);
                File.Move(commands, taken);
                foreach (var line in File.ReadAllLines(taken))
                {
                    var words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    if (words.Length != 3 || !int.TryParse(words[2], out var number)) continue;
                    if (words[0] == "flip") FlipSensor(words[1].ToUpperInvariant(), number);
                    if (words[0] == "press") PressButton(words[1].ToUpperInvariant(), number);
                    if (words[0] == "online") SetOnline(words[1].ToUpperInvariant(), number != 0);
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine($"AipDevices: command failed: {e.Message}");
            }
        }

        public string DeviceFolder(string mac) => Device(mac).Folder;

        public RemoteEntry[] ListFiles(string mac)
        {
            var device = Device(mac);
            var entries = new List<RemoteEntry>();
            foreach (FileCategory category in Enum.GetValues(typeof(FileCategory)))
            {
                var root = device.PathOf(category, "");
                if (!Directory.Exists(root)) continue;
                entries.AddRange(Directory.GetFiles(root).Select(f => new RemoteEntry { Category = category, Folder = "", Name = Path.GetFileName(f) }));
                foreach (var folder in Directory.GetDirectories(root).OrderBy(d => d))
                {
                    var name = Path.GetFileName(folder);
                    entries.Add(new RemoteEntry { Category = category, Folder = name });
                    entries.AddRange(Directory.GetFiles(folder).OrderBy(f => f)
                                              .Select(f => new RemoteEntry { Category = category, Folder = name, Name = Path.GetFileName(f) }));
                }
            }
            return entries.ToArray();
        }

        public void CreateFolder(string mac, RemoteEntry folder)
        {
            Directory.CreateDirectory(Device(mac).PathOf(folder.Category, folder.Folder));
            Notify(LinkEvent.FilesChanged, IndexOf(mac));
        }

        public void RenameFolder(string mac, RemoteEntry folder, string newName)
        {
            var device = Device(mac);
            Directory.Move(device.PathOf(folder.Category, folder.Folder), device.PathOf(folder.Category, newName));
            Notify(LinkEvent.FilesChanged, IndexOf(mac));
        }

        public void Delete(string mac, RemoteEntry entry)
        {
            var path = Device(mac).PathOf(entry.Category, entry.Folder, entry.Name);
            if (entry.Name == null) Directory.Delete(path, true);
            else File.Delete(path);
            Notify(LinkEvent.FilesChanged, IndexOf(mac));
        }

        /// <summary>
        /// A transfer copies a tenth of the file every 100 ms.
        /// </summary>
        public void StartTransfer(int id, string mac, string localPath, RemoteEntry remote, bool upload)
        {
            var device = Device(mac);
            var devicePath = remote == null ? Path.Combine(device.Folder, "firmware", Path.GetFileName(localPath))
                                            : device.PathOf(remote.Category, remote.Folder, remote.Name);
            var copy = new Copy { Mac = mac, Firmware = remote == null, Source = upload ? localPath : devicePath, Target = upload ? devicePath : localPath };
            lock (_lock) _transfers[id] = copy;
            Later(100, () => Step(id, copy));
        }

        public void ControlTransfer(int id, TransferState state)
        {
            lock (_lock)
            {
                if (!_transfers.TryGetValue(id, out var copy)) return;
                copy.Paused = state == TransferState.Paused;
                copy.Canceled = state == TransferState.Canceled;
            }
        }

        private class Copy
        {
            public string Mac, Source, Target;
            public bool Firmware, Paused, Canceled;
            public int Steps;
        }

        private void Step(int id, Copy copy)
        {
            if (copy.Canceled)
            {
                lock (_lock) _transfers.Remove(id);
                if (File.Exists(copy.Target) && copy.Steps > 0) File.Delete(copy.Target);
                return;
            }
            if (!copy.Paused)
            {
                try
                {
                    var bytes = File.ReadAllBytes(copy.Source);
                    var chunk = (bytes.Length + 9) / 10;
                    Directory.CreateDirectory(Path.GetDirectoryName(copy.Target));
                    using (var target = new FileStream(copy.Target, copy.Steps == 0 ? FileMode.Create : FileMode.Append))
                    {
                        var offset = Math.Min(bytes.Length, copy.Steps * chunk);
                        target.Write(bytes, offset, Math.Min(chunk, bytes.Length - offset));
                    }
                }
                catch (Exception)
                {
                    End(id, copy, false);
                    return;
                }
                copy.Steps++;
                Notify(LinkEvent.TransferProgress, id, (uint)(copy.Steps * 10));
                if (copy.Steps == 10)
                {
                    End(id, copy, true);
                    return;
                }
            }
            Later(100, () => Step(id, copy));
        }

        /// <summary>
        /// A device that took a firmware image checks it and reboots with its version.
        /// </summary>
        private void End(int id, Copy copy, bool done)
        {
            lock (_lock) _transfers.Remove(id);
            Notify(LinkEvent.TransferEnded, id, done ? 1u : 0u);
            if (!done) return;
            var index = IndexOf(copy.Mac);
            if (!copy.Firmware)
            {
                Notify(LinkEvent.FilesChanged, index);
                return;
            }
            Later(500, () =>
            {
                SetOnline(index, false);
                SimulatedDevices[index].Version = UpdateFileHelper.GetUpdateInfoFromFile(copy.Source).Version.ToString();
                Later(1000, () => SetOnline(index, true));
            });
        }
    }
}
