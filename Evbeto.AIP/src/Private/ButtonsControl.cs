/*
 * Keeps track of which registered devices have configurable button modules and hands out one
 * cached wrapper per MAC, which DeviceByMac builds on first request. A wrapper holds one module
 * object for each button module the device's snapshot reports when the wrapper is built. Each
 * module reads and writes its whole button list as the "Buttons/{n}" setting through the link. The
 * registry's Seen event announces the devices that qualify. Its Lost event drops the cached
 * wrapper and raises that wrapper's Disconnected, so a later request for that MAC builds a fresh
 * wrapper.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Evbeto.AIP.Private
{
    /// <summary>
    /// The AIP-1020 microphones' button modules: a base module (0) and its expansions, each with
    /// nine zone buttons (0-8) and four action buttons (9-12), kept by the device.
    /// </summary>
    internal class ButtonsControl : HubControl, IConfigurableButtonsControl
    {
        /// <summary>
        /// Sets the length of the default button list that a module reports when the device has no
        /// stored list for it.
        /// </summary>
        public const int ButtonsPerModule = 13;
        /// <summary>
        /// Buttons numbered below this default to SetZone and the rest default to SetAudio: with 13
        /// buttons, 0-8 are zones and 9-12 are audio.
        /// </summary>
        public const int ZoneButtons = 9;

        private readonly DeviceRegistry _devices;
        /// <summary>
        /// Wrappers already handed out, keyed by MAC, so repeated requests for one device return
        /// the same object and its event subscribers. Every read and write of it takes a lock on
        /// the dictionary itself.
        /// </summary>
        private readonly Dictionary<string, DeviceWithButtons> _handedOut = new Dictionary<string, DeviceWithButtons>();

        public ButtonsControl(IAipDeviceLink link, DeviceRegistry devices) : base(link)
        {
            _devices = devices;
            devices.Seen += device =>
            {
                // Only devices that pass the same three checks as DeviceByMac are announced, and
                // the event goes through Raise rather than being invoked here.
                if (IsDeviceWithButtons(device.MAC)) Raise(() => DeviceWithButtonsReady?.Invoke(this, new DeviceEventArgs(device)));
            };
            devices.Lost += device =>
            {
                DeviceWithButtons gone;
                // The wrapper is taken out under the lock, but its event is raised after the lock
                // is released, so Disconnected handlers never run while the cache is locked. A
                // device that never had a wrapper handed out raises nothing.
                lock (_handedOut)
                {
                    if (!_handedOut.TryGetValue(device.MAC, out gone)) return;
                    _handedOut.Remove(device.MAC);
                }
                Raise(() => gone.OnDisconnected());
            };
        }

        public event DeviceEventHandler DeviceWithButtonsReady;

        public bool IsDeviceWithButtons(string mac)
        {
            var device = _devices.DeviceByMac(mac);
            // Short-circuiting means Snapshot is only asked for a device the registry knows. A
            // device with the skill but zero modules does not count as having buttons.
            return device != null && Skills.HasConfigurableButtons(device) && _devices.Snapshot(mac).ButtonModules > 0;
        }

        /// <summary>
        /// Null for a device that is offline or has no buttons.
        /// </summary>
        public IDeviceWithButtons DeviceByMac(string mac)
        {
            // Returns before taking the lock, so an offline device or one without buttons never
            // gets a cached wrapper.
            if (!IsDeviceWithButtons(mac)) return null;
            lock (_handedOut)
            {
                if (!_handedOut.TryGetValue(mac, out var device))
                    _handedOut[mac] = device = new DeviceWithButtons(this, (DeviceStatus)_devices.DeviceByMac(mac));
                return device;
            }
        }

        public void ConfigureButton(string mac, uint module, ConfigurableButton boton)
        {
            var device = DeviceByMac(mac) ?? throw new DeviceNotFoundException($"Device {mac} has no buttons");
            // Single throws InvalidOperationException when no module has that number. For example,
            // a device with two modules (0 and 1) given module 2 has no match.
            device.Modules.Cast<ButtonsModule>().Single(m => m.Number == module).ConfigureButton(boton);
        }

        private class DeviceWithButtons : IDeviceWithButtons
        {
            private readonly DeviceStatus _device;

            public DeviceWithButtons(ButtonsControl control, DeviceStatus device)
            {
                _device = device;
                // The module count is read once, so modules reported later only appear after the
                // wrapper is dropped on Lost and rebuilt.
                Modules = Enumerable.Range(0, control._devices.Snapshot(device.MAC).ButtonModules)
                                    .Select(n => new ButtonsModule(control, device.MAC, n)).ToArray();
            }

            public string MAC => _device.MAC;
            public string Name => _device.Name;
            public DeviceType Type => _device.Type;
            public string ModelName => _device.ModelName;
            public bool IsConnected => _device.IsConnected;
            public Version Version => _device.Version;

            public IEnumerable<IButtonsModule> Modules { get; }

            public event EventHandler Disconnected;

            internal void OnDisconnected()
            {
                Disconnected?.Invoke(this, EventArgs.Empty);
            }
        }

        private class ButtonsModule : IButtonsModule
        {
            private readonly ButtonsControl _control;

            public ButtonsModule(ButtonsControl control, string mac, int number)
            {
                _control = control;
                MAC = mac;
                Number = number;
            }

            public string MAC { get; }
            public int Number { get; }

            private string Key => $"Buttons/{Number}";

            public IEnumerable<ConfigurableButton> Buttons
            {
                get
                {
                    // The stored value is used only when it is a ConfigurableButton array;
                    // otherwise the defaults are built, for example button 4 as SetZone and button
                    // 10 as SetAudio.
                    return _control.Link.ReadSetting(MAC, Key) as ConfigurableButton[]
                           ?? Enumerable.Range(0, ButtonsPerModule).Select(n => new ConfigurableButton(n)
                           {
                               Type = n < ZoneButtons ? ConfigurableButtonType.SetZone : ConfigurableButtonType.SetAudio
                           }).ToArray();
                }
            }

            public event EventHandler ButtonsChanged;

            public void ConfigureButton(ConfigurableButton boton)
            {
                // Replaces the entry with the same Number and keeps the others. A button whose
                // number matches no entry is not added. The first write on a device with no stored
                // list stores the defaults together with the change.
                var buttons = Buttons.Select(b => b.Number == boton.Number ? boton : b).ToArray();
                _control.Link.WriteSetting(MAC, Key, buttons);
                // Raised after every write, whether or not any button actually differed.
                _control.Raise(() => ButtonsChanged?.Invoke(this, EventArgs.Empty));
            }
        }
    }
}
