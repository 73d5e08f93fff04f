/*
 * Per-channel volume settings (main, messages, events, VoIP), with each channel defaulting to
 * AudioVolume.NotApplicable. Also provides a merge of factor and fixed volumes and an
 * equality-style comparison.
 */
using Evbeto.AIP.Helpers;
using System;

namespace Evbeto.AIP.Implementations
{
    public class VolumeConfiguration : IVolumeConfiguration, IComparable<IVolumeConfiguration>
    {
        public bool ActionVolumesEnabled { get; set; }

        public AudioVolume Events { get; set; } = AudioVolume.NotApplicable;

        public AudioVolume Main { get; set; } = AudioVolume.NotApplicable;

        public AudioVolume Messages { get; set; } = AudioVolume.NotApplicable;

        public AudioVolume Voip { get; set; } = AudioVolume.NotApplicable;

        /// <summary>
        /// Each channel takes the factor volume unless it is NotApplicable, in which case the fixed
        /// one is used. The action flag is on if either input has it.
        /// </summary>
        public static VolumeConfiguration FromFactorsAndFixed(IVolumeConfiguration factorVolumes, IVolumeConfiguration fixedVolumes) {
            return new VolumeConfiguration {
                ActionVolumesEnabled = factorVolumes.ActionVolumesEnabled | fixedVolumes.ActionVolumesEnabled,
                Main = factorVolumes.Main.IsNotApplicable() ? fixedVolumes.Main : factorVolumes.Main,
                Messages = factorVolumes.Messages.IsNotApplicable() ? fixedVolumes.Messages : factorVolumes.Messages,
                Events = factorVolumes.Events.IsNotApplicable() ? fixedVolumes.Events : factorVolumes.Events,
                Voip = factorVolumes.Voip.IsNotApplicable() ? fixedVolumes.Voip : factorVolumes.Voip,
            };
        }

        /// <summary>
        /// Main must match first, or the result is 1. If only one side has action volumes enabled,
        /// the result is 1 or -1. If neither side does, the other channels are ignored and 0 is
        /// returned. If both do, messages, events and VoIP must all match for 0.
        /// </summary>
        public int CompareTo(IVolumeConfiguration other) {
            if (other == null) return 1;
            if (Main.CompareTo(other.Main) != 0) return 1;
            if (ActionVolumesEnabled && !other.ActionVolumesEnabled) return 1;
            if (!ActionVolumesEnabled && other.ActionVolumesEnabled) return -1;
            if (!ActionVolumesEnabled && !other.ActionVolumesEnabled) return 0;
            if (Messages.CompareTo(other.Messages) == 0
                && Events.CompareTo(other.Events) == 0
                && Voip.CompareTo(other.Voip) == 0) return 0;
            return 1;
        }

    }
}
