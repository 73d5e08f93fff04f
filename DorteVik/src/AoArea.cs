using System.Collections.Generic;

namespace DorteVik
{
    /// <summary>
    /// An area of the map and the nodes placed in it.
    /// </summary>
    public class AoArea
    {
        public AoArea(long id)
        {
            ID = id;
            Nodos = new List<AoAreaNodo>();
        }

        public long ID { get; }

        public List<AoAreaNodo> Nodos { get; }
    }
}
