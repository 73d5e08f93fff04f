using System;

namespace Evbeto.AIP
{
    /// <summary>
    /// A volume given either as a fixed level (0-100) or as a factor of the level the SPL link
    /// works out; NotApplicable leaves the volume as it is.
    /// </summary>
    public class AudioVolume : IComparable<AudioVolume>
    {
        public static readonly AudioVolume NotApplicable = new AudioVolume(AudioVolumeMode.DoNotApply, 0, 0f);

        private readonly AudioVolumeMode _mode;
        private readonly float _factor;

        private AudioVolume(AudioVolumeMode mode, int fixedValue, float factor)
        {
            _mode = mode;
            FixedValue = fixedValue;
            _factor = factor;
        }

        public int FixedValue { get; }

        public float Factor => _factor;

        public bool IsFixed => _mode == AudioVolumeMode.Fixed;

        public static AudioVolume FromFixed(int value)
        {
            return new AudioVolume(AudioVolumeMode.Fixed, value, 0f);
        }

        public static AudioVolume FromFactor(float factor)
        {
            return new AudioVolume(AudioVolumeMode.Factor, 0, factor);
        }

        public bool IsNotApplicable()
        {
            return _mode == AudioVolumeMode.DoNotApply;
        }

        /// <summary>
        /// Used as an equality check: 0 when mode and value are the same.
        /// </summary>
        public int CompareTo(AudioVolume other)
        {
            if (other == null) return 1;
            if (_mode != other._mode) return _mode.CompareTo(other._mode);
            return _mode == AudioVolumeMode.Factor ? _factor.CompareTo(other._factor) : FixedValue.CompareTo(other.FixedValue);
        }
    }
}
