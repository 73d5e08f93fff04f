/*
 * Reports a named digital sensor's activation mode and whether it is active.
 */
namespace Evbeto.AIP.IO
{
    public interface IDigitalSensor
    {
        SensorActivation Activation { get; }
        bool IsActive { get; }
        string Name { get; }
    }
}
