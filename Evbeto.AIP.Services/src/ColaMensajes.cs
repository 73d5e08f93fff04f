/*
 * Keeps queue items in a sorted set ordered by their time of day for playback. Its comparer never
 * reports two items as equal, so items sharing a time are all kept.
 */
using System;
using System.Collections.Generic;

namespace Evbeto.AIP.Services
{
    public class ColaMensajes: SortedSet<ColaMensajesItem>
    {
        public ColaMensajes()
            :base(new HorasReproduccionComparer())
        {
        }

        private class HorasReproduccionComparer : IComparer<ColaMensajesItem>
        {
            public int Compare(ColaMensajesItem a, ColaMensajesItem b)
            {
                int c = a.HoraReproduccion.CompareTo(b.HoraReproduccion);
                if (c == 0)
                {
                    // Returning 1 instead of 0 stops SortedSet from dropping a second item with
                    // the same time as a duplicate.
                    return 1;
                }
                else
                {
                    return c;
                }
            }
        }
    }
}
