/*
 * Compares a sensor's current reading with a previous one, using a SensorActivation to decide
 * which readings count as active. The sensor given to the constructor is kept as the current
 * state. HasChanged, HasFlankUp and HasFlankDown take the previous state either as another ISensor
 * or as a bare float. The ISensor form must first pass name, type and evaluability checks, or an
 * ArgumentException is thrown, while the float form skips those checks. Both trigger classes build
 * one detector per flank check and call the float HasFlankUp.
 */
using System;
using Evbeto.AIP.IO.Sensors;

namespace Evbeto.AIP.Services.Events
{
    public class SensorChangeDetector
    {
        /// <summary>
        /// The parameter named oldState is stored as _currentState, and callers pass the new
        /// reading here.
        /// </summary>
        public SensorChangeDetector(ISensor oldState, SensorActivation activation)
        {
            _activation = activation;
            _currentState = oldState;
        }

        public bool IsActive
        {
            get { return IsActiveState(_currentState); }
        }

        public string Name
        {
            get { return _currentState.Name; }
        }

        public void CheckIfSensorCanBeComparedOrThrow(ISensor prevState)
        {
            CheckIfNamesMatchOrThrow(prevState, _currentState);
            CheckIfSensorTypesMatchOrThrow(prevState, _currentState);
            CheckIfBothCanBeEvaluatedOrThrow(prevState, _currentState, _activation);
        }

        public bool HasChanged(ISensor previousSensorState)
        {
            CheckIfSensorCanBeComparedOrThrow(previousSensorState);

            return IsActiveState(previousSensorState) != IsActiveState(_currentState);
        }

        public bool HasFlankDown(float previousSensorValue)
        {
            return IsActiveValue(previousSensorValue) && !IsActiveState(_currentState);
        }

        public bool HasFlankDown(ISensor previousSensorState)
        {
            CheckIfSensorCanBeComparedOrThrow(previousSensorState);

            return IsActiveState(previousSensorState) && !IsActiveState(_currentState);
        }

        /// <summary>
        /// A rising flank means the previous value is inactive and the current state is active. For
        /// example, if Activation treats 0 as inactive and 1 as active, previous 0 with current 1
        /// gives true, and previous 1 with current 1 gives false.
        /// </summary>
        public bool HasFlankUp(float previousSensorValue)
        {
            return !IsActiveValue(previousSensorValue) && IsActiveState(_currentState);
        }

        public bool HasFlankUp(ISensor previousSensorState)
        {
            CheckIfSensorCanBeComparedOrThrow(previousSensorState);

            return !IsActiveState(previousSensorState) && IsActiveState(_currentState);
        }

        /// <summary>
        /// Unlike the checks, this also compares Units, and it reports a mismatch as false instead
        /// of throwing.
        /// </summary>
        public bool IsSameSensor(ISensor otherSensor)
        {
            return _currentState.Name == otherSensor.Name &&
                   _currentState.Type == otherSensor.Type &&
                   _currentState.Units == otherSensor.Units;
        }

        private static void CheckIfBothCanBeEvaluatedOrThrow(ISensor oldState, ISensor newState, SensorActivation activation)
        {
            if (!activation.CanEvaluate(oldState) || !activation.CanEvaluate(newState))
                throw new ArgumentException("Cannot evaluate sensor type");
        }

        private static void CheckIfNamesMatchOrThrow(ISensor oldState, ISensor newState)
        {
            if (!oldState.Name.Equals(newState.Name))
                throw new ArgumentException("Names of sensors do not match");
        }

        private static void CheckIfSensorTypesMatchOrThrow(ISensor oldState, ISensor newState)
        {
            if (oldState.Type != newState.Type)
                throw new ArgumentException("Type of sensors do not match");
        }

        private bool IsActiveState(ISensor sensor)
        {
            return _activation.IsActiveState(sensor);
        }

        private bool IsActiveValue(float value)
        {
            return _activation.IsActiveValue(value);
        }

        private readonly SensorActivation _activation;
        private readonly ISensor _currentState;
    }
}
