/*
 * Reads a named sensor's type, units, numeric value and value description.
 */
namespace Evbeto.AIP.IO.Sensors
{
    public interface ISensor
    {
        string Name { get; }
        SensorType Type { get; }
        SensorUnits Units { get; }
        float Value { get; }
        string ValueDescription { get; }
    }
}
