using System.Collections.Generic;
using Evbeto.AIP.IO.Sensors;

namespace AoComponents.Views.Sensors
{
    /// <summary>
    /// A device shown in the sensors view, with its live sensors.
    /// </summary>
    public interface IDeviceWithSensors
    {
        string Mac { get; }
        string Name { get; }
        IReadOnlyCollection<ISensor> Sensors { get; }
    }
}
