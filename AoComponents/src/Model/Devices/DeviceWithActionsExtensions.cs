/*
 * Queries over a device's action list. Audio is recognised by the fixed name audio/output/0
 * together with Selected. Relays are actions with a valid sensor name whose class is
 * digital/output, and relay indices are read from action names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evbeto.AIP.IO.Sensors;

namespace AoComponents.Model.Devices {

    public static class DeviceWithActionsExtensions {
        /// <summary>
        /// Indica si el dispositivo tiene la salida de audio activa.
        /// </summary>
        public static bool UseAudio(this DeviceWithActions self) {
            // An audio action that exists but is unselected counts as off.
            return self.Actions.Where(IsAudioAction).Any();
        }

        static bool IsAudioAction(DeviceAction action) {
            return action.Name.Equals("audio/output/0") && action.Selected;
        }

        static bool IsRelayAction(DeviceAction action) {
            return SensorNameFieldsExtractor.IsValid(action.Name)
                && SensorNameFieldsExtractor.GetClassName(action.Name) == "digital/output";
        }

        public static IEnumerable<int> RelayIndices(this IEnumerable<DeviceAction> self, bool isSelected) {
            // Every action except audio is treated as a relay here without the IsRelayAction
            // check, so each remaining name goes straight to GetSensorIndex.
            return self
                .Where(action => !action.Name.Equals("audio/output/0") && action.Selected == isSelected)
                .Select(action => SensorNameFieldsExtractor.GetSensorIndex(action.Name));
        }

        public static IEnumerable<DeviceAction> OnlyRelays(this IEnumerable<DeviceAction> self) {
            return self.Where(IsRelayAction);
        }

        public static IEnumerable<DeviceAction> OnlyRelays(this IEnumerable<DeviceAction> self, bool selected) {
            return self.Where(a => IsRelayAction(a) && a.Selected == selected);
        }
    }
}
