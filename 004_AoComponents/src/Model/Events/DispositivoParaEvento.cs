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

    /// <summary>
    /// Relays compare by intersection, so a device whose relays are a subset of the other's counts
    /// as equal.
    /// </summary>
    class DispositivoParaEventoEqualityComparer : IEqualityComparer<DispositivoParaEvento>
    {
        public static DispositivoParaEventoEqualityComparer Default
        {
            get
            {
                return new DispositivoParaEventoEqualityComparer();
            }
        }

        public bool Equals(DispositivoParaEvento x, DispositivoParaEvento y)
        {
            return x.MAC == y.MAC &&
                x.UsaAudio == y.UsaAudio &&
                x.Reles.Intersect(y.Reles).Count() == x.Reles.Length;
        }

        public int GetHashCode(DispositivoParaEvento obj)
        {
            // Only active relays enter the hash, and XOR cancels a relay name listed twice.
            return obj.MAC.GetHashCode() ^ obj.UsaAudio.GetHashCode() ^ obj.Reles.Where(r => r.IsActive).Aggregate(0x00FF1415, (acc, rele) => acc ^ rele.Name.GetHashCode());
        }
    }
}
