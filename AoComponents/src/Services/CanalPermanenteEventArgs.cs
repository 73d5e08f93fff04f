/*
 * Event data that carries one permanent channel, set once in the constructor and exposed
 * read-only.
 */
using System;
using AoComponents.Model;

namespace AoComponents.Services
{
    public class CanalPermanenteEventArgs:EventArgs
    {
        public CanalPermanenteEventArgs(CanalPermanente canal)
        {
            Canal = canal;
        }

        public CanalPermanente Canal { get; private set; }
    }
}
