/*
 * Event data pairing a device, passed on to DeviceEventArgs, with the name of the sensor that
 * changed.
 */
namespace Evbeto.AIP.IO.Sensors
{
    public class SensorChangedEventArgs : DeviceEventArgs
    {
        public SensorChangedEventArgs(IDeviceStatus device, string sensorName) : base(device)
        {
            SensorName = sensorName;
        }

        public string SensorName { get; }
    }
}
