/*
 * Guard methods that throw DeviceNotFoundException for a null device, and DeviceNotValidException
 * when a device's model name or type differs from the expected one. Each custom message falls back
 * to a default text when it is null.
 */
using System;
using System.Linq;

namespace Evbeto.AIP.Helpers
{
    public static class EnsureDevice
    {
        public static void IsNotNull(IDevice device, string message) {
            if (device == null) {
                throw new DeviceNotFoundException(message ?? "Device does not exists");
            }
        }

        public static void IsNotNull(IDevice device) {
            IsNotNull(device, null);
        }

        public static void OfModel(IDeviceStatus device, string modelName, string message) {
            // The custom message is not passed on here, so a null device always gets the default
            // not-found text.
            IsNotNull(device);
            if (device.ModelName != modelName) {
                throw new DeviceNotValidException(device, message ?? $"Device is not of model '{modelName}'");
            }
        }

        public static void OfModel(IDeviceStatus device, string modelName) {
            OfModel(device, modelName, null);
        }

        public static void OneOfModels(IDeviceStatus device, params string[] modelNames) {
            // Model names are matched exactly and case-sensitively, and the error lists all
            // accepted names joined by commas.
            if (!modelNames.Contains(device.ModelName)) {
                throw new DeviceNotValidException(device, $"Device is not one of these models '{string.Join(", ", modelNames)}'");
            }
        }

        public static void OfType(IDevice device, DeviceType type, string message) {
            IsNotNull(device);
            if (device.Type != type) {
                throw new DeviceNotValidException(device, message ?? $"Device is not of type {type}");
            }
        }

        public static void OfType(IDevice device, DeviceType type) {
            OfType(device, type, null);
        }
    }
}
