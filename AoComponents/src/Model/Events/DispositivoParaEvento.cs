/*
 * Holds a device with its relays and audio flag for an event. It also compares two such devices by
 * MAC, audio flag and relay sets.
 */
using AoComponents.Model.IO;
using System.Collections.Generic;
using System.Linq;

namespace AoComponents.Model.Events
{
    public class DispositivoParaEvento
    {
        public string MAC { get; set; }

        public string Nombre { get; set; }

        public Relay[] Reles { get; set; }

        public bool UsaAudio { get; set; }
    }

    class DispositivoParaEventoEqualityComparer : IEqualityComparer<DispositivoParaEvento>
    {
        public static DispositivoParaEventoEqualityComparer Default
        {
            get
            {
                return new DispositivoParaEventoEqualityComparer();
            }
        }

        /// <summary>
        /// Equal when MAC and audio flag match and one relay set is contained in the other, by
        /// Relay's own equality; e.g. relays {1,2} and {1} compare equal.
        /// </summary>
        public bool Equals(DispositivoParaEvento x, DispositivoParaEvento y)
        {
            return x.MAC == y.MAC &&
                x.UsaAudio == y.UsaAudio &&
                (x.Reles.Intersect(y.Reles).Count() == x.Reles.Length || y.Reles.Intersect(x.Reles).Count() == y.Reles.Length);
        }

        public int GetHashCode(DispositivoParaEvento obj)
        {
            // Relays stay out of the hash, since devices with different relay sets may compare equal.
            return obj.MAC.GetHashCode() ^ obj.UsaAudio.GetHashCode();
        }
    }
}
