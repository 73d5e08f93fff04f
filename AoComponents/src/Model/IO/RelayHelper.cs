/*
 * Creates a Relay with only its name and active flag set; alias, rest state and VoIP flags keep
 * their defaults.
 */
using Evbeto.AIP.IO.Sensors;

namespace AoComponents.Model.IO {

    public static class RelayHelper {
        public static Relay FromName(string relayName, bool isActive) {
            var index = SensorNameFieldsExtractor.GetSensorIndex(relayName);
            return new Relay() {
                Name = relayName,
                IsActive = isActive,
            };
        }
    }
}
