/*
 * Exposes one device's sensors and relays to callers, read fresh from the link's snapshot on each
 * Sensors call rather than stored here. Relay states are added as digital-output readings, and
 * every reading is named from the device MAC, its class and its unit through SensorNameBuilder.
 * Changes reach the service from DeviceRegistry.Message through OnSensorChanged and are posted
 * through the registry's Raise.
 */
using System.Collections.Generic;
using System.Linq;
using Evbeto.AIP.IO.Sensors;

namespace Evbeto.AIP.Private
{
    /// <summary>
    /// A device's sensors, named aip/MAC/class/unit, with the values the device last reported.
    /// </summary>
    internal class SensorService : DeviceComponent, ISensorService
    {
        public SensorService(DeviceRegistry registry, DeviceStatus device) : base(registry, device)
        {
        }

        public event SensorChangedEventHandler SensorAdded;
        public event SensorChangedEventHandler SensorChanged;
        public event SensorChangedEventHandler SensorRemoved;

        public IEnumerable<ISensor> Sensors
        {
            get
            {
                var snapshot = Registry.Snapshot(Mac);
                // A device the link no longer lists yields an empty list, since Relays accepts a
                // null snapshot too. Each reading is copied into a Sensor, so later updates don't
                // change what was returned.
                return (snapshot?.Sensors ?? new SensorReading[0]).Concat(Relays(snapshot)).Select(r => new Sensor(NameOf(r), r)).ToArray();
            }
        }

        /// <summary>
        /// The relays stand as digital outputs (aip/MAC/digital/output/unit), 1 while closed; an I/O
        /// module's are on its first board (digital/output/board-0/unit), as its details show them.
        /// </summary>
        internal static IEnumerable<SensorReading> Relays(DeviceSnapshot snapshot)
        {
            var clase = SensorClassNames.DigitalOutput + (snapshot?.Type == DeviceType.InputOutput ? "/board-0" : "");
            // The unit is the relay's index: relays [true, false] become unit 0 with value 1 and
            // unit 1 with value 0.
            return (snapshot?.Relays ?? new bool[0]).Select((closed, unit) => new SensorReading
            {
                ClassName = clase, Unit = unit, Type = SensorType.DigitalOutput, Value = closed ? 1 : 0
            });
        }

        public ISensor SensorByName(string name)
        {
            return Sensors.FirstOrDefault(s => s.Name == name);
        }

        public bool CanActivateSensors => false;

        public ISensorActivator CreateActivator()
        {
            return null;
        }

        internal void OnSensorChanged(SensorReading reading)
        {
            // The args are built before posting, so they name the sensor as it was when the change
            // arrived.
            var args = new SensorChangedEventArgs(Status, NameOf(reading));
            Registry.Raise(() => SensorChanged?.Invoke(this, args));
        }

        private string NameOf(SensorReading reading)
        {
            return SensorNameBuilder.CreateName(Mac, reading.ClassName, reading.Unit);
        }

        /// <summary>
        /// A reading as it was when asked for.
        /// </summary>
        private class Sensor : ISensor
        {
            public Sensor(string name, SensorReading reading)
            {
                Name = name;
                Type = reading.Type;
                Units = reading.Units;
                Value = reading.Value;
            }

            public string Name { get; }
            public SensorType Type { get; }
            public SensorUnits Units { get; }
            public float Value { get; }

            public string ValueDescription
            {
                get
                {
                    // An open relay has nothing to tell.
                    if (Type == SensorType.DigitalOutput) return Value > 0 ? "On" : "";
                    // Digital levels read "On" or "Off". Other values keep one decimal at most, so
                    // 21.46 reads "21.5", followed by the unit's enum name unless the unit is
                    // None.
                    if (Units == SensorUnits.DigitalLevel) return Value > 0 ? "On" : "Off";
                    return Units == SensorUnits.None ? Value.ToString("0.#") : $"{Value:0.#} {Units}";
                }
            }
        }
    }
}
