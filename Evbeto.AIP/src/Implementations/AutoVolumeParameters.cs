/*
 * Holds auto-volume settings tied to one sound level meter, mainly a set of dB-to-volume points
 * that GetValues expands into a full curve from MinDB to MaxDB. Add replaces any point with the
 * same dB value, so each dB level holds at most one point. CompareTo acts as an equality test
 * against another parameter set.
 */
using Evbeto.AIP.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Evbeto.AIP.Implementations
{
    public class AutoVolumeParameters: IAutoVolumeParameters, IComparable<IAutoVolumeParameters>
    {
        /// <summary>
        /// Bounds of the range that GetValues fills in.
        /// </summary>
        public static readonly ushort MinDB = 20;
        public static readonly ushort MaxDB = 120;

        public string SPLDeviceMAC { get; private set; }

        public uint SensitivityAutotune {get; set;} = 10;   // Only use 10 by now

        public IVolumeConfiguration Volumes { get; set; }

        public ushort BackgroundMusicDBsLimit { get; set; }

        public ushort MessageDBsLimit { get; set; }

        public ushort EventDBsLimit { get; set; }

        public ushort VoipDBsLimit { get; set; }

        public uint LimiterSensitivity { get; set; }

        public bool DynamicMode { get; set; }
        private List<VolumeDBValue> _valores = new List<VolumeDBValue>();


        public AutoVolumeParameters(string macSonometro) {
            this.SPLDeviceMAC = macSonometro;
        }

        /// <summary>
        /// Adding a dB level that already exists overwrites its volume in place instead of adding a
        /// second point.
        /// </summary>
        public void Add (ushort dbs, ushort volumen) {
            VolumeDBValue nuevo = new VolumeDBValue(dbs, volumen);
            int index = this._valores.FindIndex(v => {
                return v.DBs == dbs;
            });

            if (index >= 0) {
                this._valores[index] = nuevo;
            }
            else {
                this._valores.Add(nuevo);
            }
        }

        public bool Remove (ushort dbs) {
            int removedCount = this._valores.RemoveAll((VolumeDBValue v) => {
                return v.DBs == dbs;
            });

            return removedCount > 0; 
        }

        public void Clear() {
            this._valores.Clear();
        }

        public IEnumerable<VolumeDBValue> GetValues() {
            // With no stored points nothing is yielded. For points at 30 dB and 40 dB the output
            // is 21–29 interpolated, 30 stored, 31–39 interpolated, 40 stored, then 41–120
            // repeating the 40 dB volume. Generated entries carry true as the third argument and
            // stored ones false.
            if (this._valores.Count > 0) {
                // The seed takes the volume of the lowest dB point, whatever the order of Add
                // calls.
                VolumeDBValue anterior = new VolumeDBValue(MinDB, this._valores.OrderBy(v => v.DBs).First().Volume);

                // Ordenamos por si acaso...
                foreach (VolumeDBValue valor in this._valores.OrderBy(v => v.DBs)) {
                    if (anterior.DBs != valor.DBs) {
                        for (ushort x = (ushort)(anterior.DBs + 1); x < valor.DBs; x++) {
                            // Values between neighbouring points come from ChartMaths.Lerp and are
                            // floored before the cast to ushort.
                            var yf = ChartMaths.Lerp(anterior.DBs, anterior.Volume, valor.DBs, valor.Volume, x);
                            yield return new VolumeDBValue(x, (ushort)Math.Floor(yf), true);
                        }
                    }
                    yield return new VolumeDBValue(valor.DBs, valor.Volume, false);
                    anterior = valor;
                }
                for (ushort x = (ushort)(anterior.DBs + 1); x <= MaxDB; x++) {
                    yield return new VolumeDBValue(x, anterior.Volume, true);
                }
            }
        }

        private static ushort Lerp(ushort start, ushort end, float diffDb) {
            return (ushort)Math.Ceiling(ChartMaths.Lerp(start, end, diffDb));
        }

        /// <summary>
        /// Works as an equality check. It returns 0 only when every setting, the expanded curve and
        /// Volumes all match, 1 for null, and -1 otherwise.
        /// </summary>
        public int CompareTo(IAutoVolumeParameters other) {
            if (other == null) return 1;
            if (SensitivityAutotune != other.SensitivityAutotune) return -1;
            if (LimiterSensitivity != other.LimiterSensitivity) return -1;
            if (BackgroundMusicDBsLimit != other.BackgroundMusicDBsLimit) return -1;
            if (MessageDBsLimit != other.MessageDBsLimit) return -1;
            if (EventDBsLimit != other.EventDBsLimit) return -1;
            if (VoipDBsLimit != other.VoipDBsLimit) return -1;
            if (DynamicMode != other.DynamicMode) return -1;
            if (!GetValues().SequenceEqual(other.GetValues())) return -1;
            if (Volumes.CompareTo(other.Volumes) == 0) return 0;
            return -1;
        }

    }
}
