/*
 * Event data for an accepted AoInstantaneo that adds the device involved and whether it is playing
 * now, on top of the base message.
 */
using Evbeto.AIP.Services.Models;

namespace Evbeto.AIP.Services
{
    public class AoInstantaneoAceptadoEventArgs: AoInstantaneoEventArgs
    {
        public readonly IDevice Dispositivo;

        public readonly bool ReproduciendoAhora;

        public AoInstantaneoAceptadoEventArgs(AoInstantaneo mensaje, IDevice dispositivo, bool reproduciendo): 
            base(mensaje)
        {
            Dispositivo = dispositivo;

            ReproduciendoAhora = reproduciendo;
        }

        public AoInstantaneoAceptadoEventArgs(AoInstantaneo mensaje, IDevice dispositivo) :
            base(mensaje)
        {
            Dispositivo = dispositivo;

            // Without the flag argument, ReproduciendoAhora defaults to true.
            ReproduciendoAhora = true;
        }
    }
}
