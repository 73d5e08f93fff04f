/*
 * Remembers the last float value seen per sensor name, so a trigger can compare each new reading
 * with the one before it. Keys are names only, so sensors that share a name share one entry.
 */
using System.Collections.Generic;
using Evbeto.AIP.IO.Sensors;

namespace Evbeto.AIP.Services.Events
{
    public class SensorStateRegistry
    {
        private readonly Dictionary<string, float> _lastStates = new Dictionary<string, float>();

        public float? PeekState(ISensor sensor)
        {
            return _lastStates.ContainsKey(sensor.Name) ? _lastStates[sensor.Name] : default(float?);
        }

        public bool Remove(ISensor sensor)
        {
            return _lastStates.Remove(sensor.Name);
        }

        /// <summary>
        /// Returns the previous value and stores the new one. The first call for a name stores the
        /// value and returns null.
        /// </summary>
        public float? ReplaceOrCreate(ISensor sensor)
        {
            if (_lastStates.ContainsKey(sensor.Name))
            {
                float old = _lastStates[sensor.Name];
                _lastStates[sensor.Name] = sensor.Value;
                return old;
            }

            _lastStates.Add(sensor.Name, sensor.Value);
            return default(float?);
        }
    }
}
