/*
 * Decides whether a sensor is one this rule applies to, by the class name taken from the sensor's
 * name, its type and its units. It then reads any positive value as the active state.
 */
using System;
using Evbeto.AIP.IO.Sensors;

namespace Evbeto.AIP.Services.Events
{
    public class SensorActivation
    {
        private readonly string _className;
        private readonly SensorType _type;
        private readonly SensorUnits _units;

        public SensorActivation(string sensorClassName, SensorType typeOfSensor, SensorUnits units)
        {
            _className = sensorClassName;
            _type = typeOfSensor;
            _units = units;
        }

        public static SensorActivation InputSensor
        {
            get
            {
                // Each read builds a new instance that matches digital inputs reporting a digital
                // level.
                return new SensorActivation("digital/input", SensorType.DigitalInput, SensorUnits.DigitalLevel);
            }
        }

        public bool CanEvaluate(ISensor sensor)
        {
            // Invalid names are rejected first, so GetClassName only sees names that pass IsValid.
            if (!SensorNameFieldsExtractor.IsValid(sensor.Name))
            {
                return false;
            }

            // The class name must match exactly, case included, and type and units must match too.
            return SensorNameFieldsExtractor.GetClassName(sensor.Name).Equals(_className, StringComparison.InvariantCulture) 
                && sensor.Type == _type 
                && sensor.Units == _units;
        }

        public bool IsActiveState(ISensor sensor)
        {
            return IsActiveValue(sensor.Value);
        }

        public bool IsActiveValue(float value)
        {
            // Only positive readings count as active; zero, negative values and NaN do not.
            return value > 0;
        }
    }
}
