/*
 * Turns a PowerSourceKind into a PowerSourceInfo by looking the kind up in four fixed tables:
 * total power text, PoE class name, and per-channel power for single and dual audio output. A kind
 * counts as PoE exactly when it has a class entry; every other kind gets the "PSU 24V" class name.
 */
using System.Collections.Generic;

namespace Evbeto.AIP.Helpers
{
    public static class PowerSourceKindDescriber
    {
        /// <summary>
        /// Watts per channel when two audio channels share the source. Each PoE kind has the same
        /// value as the 24V kind with the same rating.
        /// </summary>
        private static readonly Dictionary<PowerSourceKind, int> _audioDualChannelValues
            = new Dictionary<PowerSourceKind, int>() {
                { PowerSourceKind.Unknown, 0 },
                { PowerSourceKind.Poe7W, 1 },
                { PowerSourceKind.Poe15W, 4 },
                { PowerSourceKind.Poe30W, 9 },
                { PowerSourceKind.Poe45W, 14 },
                { PowerSourceKind.Poe60W, 20 },
                { PowerSourceKind.Psu24v7W, 1 },
                { PowerSourceKind.Psu24v15W, 4 },
                { PowerSourceKind.Psu24v30W, 9 },
                { PowerSourceKind.Psu24v45W, 14 },
                { PowerSourceKind.Psu24v60W, 20 },
                { PowerSourceKind.Psu24v75W, 25 },
            };

        /// <summary>
        /// Watts for a single audio channel. It equals the dual per-channel value at 15W, 30W, 75W
        /// and Unknown, and is higher at 7W, 45W and 60W.
        /// </summary>
        private static readonly Dictionary<PowerSourceKind, int> _audioSingleChannelValues
            = new Dictionary<PowerSourceKind, int>() {
                { PowerSourceKind.Unknown, 0 },
                { PowerSourceKind.Poe7W, 2 },
                { PowerSourceKind.Poe15W, 4 },
                { PowerSourceKind.Poe30W, 9 },
                { PowerSourceKind.Poe45W, 18 },
                { PowerSourceKind.Poe60W, 22 },
                { PowerSourceKind.Psu24v7W, 2 },
                { PowerSourceKind.Psu24v15W, 4 },
                { PowerSourceKind.Psu24v30W, 9 },
                { PowerSourceKind.Psu24v45W, 18 },
                { PowerSourceKind.Psu24v60W, 22 },
                { PowerSourceKind.Psu24v75W, 25 },
        };

        /// <summary>
        /// Only PoE kinds are listed, and this table alone decides IsPoe and the class name.
        /// Unknown is absent, so it is reported as non-PoE with "PSU 24V".
        /// </summary>
        private static readonly Dictionary<PowerSourceKind, string> _poeClasses
            = new Dictionary<PowerSourceKind, string>() {
                { PowerSourceKind.Poe7W, "Class 2" },
                { PowerSourceKind.Poe15W, "Class 0/3" },
                { PowerSourceKind.Poe30W, "Class 4" },
                { PowerSourceKind.Poe45W, "Class 5" },
                { PowerSourceKind.Poe60W, "Class 6" },
            };

        private static readonly Dictionary<PowerSourceKind, string> _maxPowerValues
            = new Dictionary<PowerSourceKind, string>() {
                { PowerSourceKind.Unknown, "0W" },
                { PowerSourceKind.Poe7W, "7W" },
                { PowerSourceKind.Poe15W, "15W" },
                { PowerSourceKind.Poe30W, "30W" },
                { PowerSourceKind.Poe45W, "45W" },
                { PowerSourceKind.Poe60W, ">= 60W" },
                { PowerSourceKind.Psu24v7W, "7W" },
                { PowerSourceKind.Psu24v15W, "15W" },
                { PowerSourceKind.Psu24v30W, "30W" },
                { PowerSourceKind.Psu24v45W, "45W" },
                { PowerSourceKind.Psu24v60W, "60W" },
                { PowerSourceKind.Psu24v75W, ">= 75W" },
        };

        /// <summary>
        /// Each table is indexed directly, so a kind missing from the power tables throws
        /// KeyNotFoundException. With Psu24v75W the result is MaxPower "&gt;= 75W", class "PSU
        /// 24V", single "25W", dual "25W + 25W" and IsPoe false.
        /// </summary>
        public static PowerSourceInfo Describe(PowerSourceKind kind) {
            return new PowerSourceInfo  {
                Kind = kind,
                MaxPower = DescribeMaxPower(kind),
                ClassName = DescribeClassName(kind),
                DualAudioChannelMaxPower = DescribeDualChannelPower(kind),
                IsPoe = IsPoeKind(kind),
                SingleAudioChannelMaxPower = DescribeSingleChannelPower(kind),
            };
        }

        private static string DescribeMaxPower(PowerSourceKind kind) {
            return _maxPowerValues[kind];
        }

        private static string DescribeClassName(PowerSourceKind kind) {
            if (_poeClasses.ContainsKey(kind)) {
                return _poeClasses[kind];
            }
            else {
                return "PSU 24V";
            }
        }

        private static string DescribeDualChannelPower(PowerSourceKind kind) {
            // The same per-channel figure is printed once for each channel, so Poe45W gives "14W +
            // 14W".
            return $"{_audioDualChannelValues[kind]}W + {_audioDualChannelValues[kind]}W";
        }

        private static string DescribeSingleChannelPower(PowerSourceKind kind) {
            return $"{_audioSingleChannelValues[kind]}W";
        }

        private static bool IsPoeKind(PowerSourceKind kind) {
            return _poeClasses.ContainsKey(kind);
        }
    }
}
