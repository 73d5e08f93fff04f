/*
 * Holds slash-separated sensor class strings, category before kind, for the digital, temperature,
 * power and sound sensor classes.
 */
namespace Evbeto.AIP.IO.Sensors
{
    public static class SensorClassNames
    {
        public const string DigitalInput = "digital/input";
        public const string DigitalOutput = "digital/output";
        public const string TemperaturePmic = "temperature/pmic";
        public const string PoePowerMode = "power/poe";
        public const string SoundPressureLevel = "sound/spl";
        public const string SoundOutput = "sound/output";
    }
}
