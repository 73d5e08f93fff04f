/*
 * Tracks a device's sensors, raising events as they are added, changed or removed, and finds one
 * by name. It also exposes CanActivateSensors alongside CreateActivator for building an
 * ISensorActivator.
 */
using System.Collections.Generic;

namespace Evbeto.AIP.IO.Sensors
{
    public interface ISensorService : IDeviceAware
    {
        event SensorChangedEventHandler SensorAdded;
        event SensorChangedEventHandler SensorChanged;
        event SensorChangedEventHandler SensorRemoved;

        IEnumerable<ISensor> Sensors { get; }
        ISensor SensorByName(string name);

        bool CanActivateSensors { get; }
        ISensorActivator CreateActivator();
    }

    public delegate void SensorChangedEventHandler(object sender, SensorChangedEventArgs e);
}
