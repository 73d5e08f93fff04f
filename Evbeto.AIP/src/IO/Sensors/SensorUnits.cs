/*
 * Units for sensor values; None is 0 and so the default.
 */
namespace Evbeto.AIP.IO.Sensors
{
    public enum SensorUnits
    {
        None,
        Watts,
        Celsius,
        DigitalLevel,
        dB
    }
}
