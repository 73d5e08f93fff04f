/*
 * Exposes a device's digital sensors and sets their activation modes in one call, through a
 * string-keyed map.
 */
using System.Collections.Generic;
using Evbeto.AIP.IO;

namespace Evbeto.AIP.Configurators
{
    public interface IHasDigitalSensors
    {
        int SensorCount { get; }

        IEnumerable<IDigitalSensor> Sensors { get; }

        void SetSensorActivations(IDictionary<string, SensorActivation> activations);
    }
}
