/*
 * Event data for a destroyed audio channel, which also records whether its generating device is
 * off.
 */
using AoComponents.Model;

namespace AoComponents.Services
{
    public class CanalAudioDestruidoEventArgs : CanalAudioEventArgs
    {
        public CanalAudioDestruidoEventArgs(Canal canal, bool generadorApagado):base(canal)
        {
            GeneradorApagado = generadorApagado;
        }

        public bool GeneradorApagado { get; private set; }
    }
}
