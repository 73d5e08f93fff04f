/*
 * Extension methods that let capability checks be called directly on an IDevice. Most pass only
 * the device's Type to the matching Skills method, while the SPL link and SIP checks pass the
 * whole device.
 */
using System;

namespace Evbeto.AIP.Helpers
{
    public static class SkillsExtensions
    {
        public static bool CanPlayScheduledMessages(this IDevice d) {
            return Skills.CanPlayScheduledMessages(d.Type);
        }

        public static bool CanPlayVoip(this IDevice d) {
            return Skills.CanPlayVoip(d.Type);
        }

        public static bool CanBeConfigured(this IDevice d) {
            return Skills.CanBeConfigured(d.Type);
        }

        /// <summary>
        /// Forwards to Skills.CanPlayMusic; the extension's name differs from that of the Skills
        /// method it calls.
        /// </summary>
        public static bool CanPlayAudio(this IDevice d) {
            return Skills.CanPlayMusic(d.Type);
        }

        public static bool CanPlayInstantMessages(this IDevice d) {
            return Skills.CanPlayInstantMessages(d.Type);
        }

        public static bool HasRelays(this IDevice d) {
            return Skills.HasRelays(d.Type);
        }

        public static bool HasSensors(this IDevice d) {
            return Skills.HasSensors(d.Type);
        }

        public static bool HasConfigurableButtons(this IDevice d) {
            return Skills.HasConfigurableButtons(d.Type);
        }

        public static bool IsStreamSource(this IDevice d) {
            return Skills.IsStreamSource(d.Type);
        }

        public static bool HasFilesystem(this IDevice d) {
            return Skills.HasFilesystem(d.Type);
        }

        /// <summary>
        /// Backed by Skills.IsExternalAudioCapturer, so an input connection is reported for exactly
        /// the types that check accepts.
        /// </summary>
        public static bool HasInputConnection(this IDevice d) {
            return Skills.IsExternalAudioCapturer(d.Type);
        }

        public static bool HasScreen(this IDevice d) {
            return Skills.HasScreen(d.Type);
        }

        /// <summary>
        /// Receives the whole device rather than its Type, so the answer can depend on more than
        /// the device type.
        /// </summary>
        public static bool CanHaveSplLink(this IDevice d) {
            return Skills.CanHaveSplLink(d);
        }

        public static bool IsSplLink(this IDevice d) {
            return Skills.IsSplLink(d);
        }

        public static bool HasMicrophone(this IDevice device) {
            return Skills.HasMicrophone(device.Type);
        }

        public static bool HasConfigurableAudioParameters(this IDevice device) {
            return Skills.HasConfigurableAudioParameters(device.Type);
        }

        /// <summary>
        /// Like the SPL link checks, the SIP checks get the full device instead of its Type.
        /// </summary>
        public static bool HasSipSupport(this IDevice device) {
            return Skills.HasSipSupport(device);
        }

        public static bool IsSipServer(this IDevice device) {
            return Skills.IsSipServer(device);
        }
    }
}
