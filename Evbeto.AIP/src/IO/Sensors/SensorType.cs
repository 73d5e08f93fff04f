/*
 * Unknown is 0, so an unset SensorType reads as Unknown.
 */
namespace Evbeto.AIP.IO.Sensors
{
    public enum SensorType
    {
        Unknown,
        Temperature,
        Power,
        DigitalInput, 
        DigitalOutput,
        SoundPresureLevel  // Measured Audio Level
    }
}
