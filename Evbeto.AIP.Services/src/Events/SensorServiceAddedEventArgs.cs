/*
 * Event data carrying the sensor service that became available, exposed through a read-only
 * property set at construction.
 */
using Evbeto.AIP.IO.Sensors;
using System;

namespace Evbeto.AIP.Services.Events
{
    public class SensorServiceAddedEventArgs : EventArgs
    {
        public SensorServiceAddedEventArgs(ISensorService sensorService)
        {
            SensorService = sensorService;
        }

        public ISensorService SensorService { get; }
    }
}
