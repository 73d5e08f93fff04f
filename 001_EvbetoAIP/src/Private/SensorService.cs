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
                // The relays are the digital outputs, after the inputs the device reports.
                var snapshot = Registry.Snapshot(Mac);
                var relays = (snapshot?.Relays ?? new bool[0]).Select((on, i) => new SensorReading
                    { ClassName = SensorClassNames.DigitalOutput, Unit = i, Type = SensorType.DigitalOutput, Value = on ? 1 : 0 });
                return (snapshot?.Sensors ?? new SensorReading[0]).Concat(relays).Select(r => new Sensor(NameOf(r), r)).ToArray();
            }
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
                    if (Units == SensorUnits.DigitalLevel) return Value > 0 ? "On" : "Off";
                    return Units == SensorUnits.None ? Value.ToString("0.#") : $"{Value:0.#} {Units}";
                }
            }
        }
    }
}
