/*
 * Exposes a single SensorChanged event using SensorEventHandler.
 */
namespace Evbeto.AIP
{
    public interface ISensorObserver
    {
        event SensorEventHandler SensorChanged;
    }
}
