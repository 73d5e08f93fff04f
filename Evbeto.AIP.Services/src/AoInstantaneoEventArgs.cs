using Evbeto.AIP.Services.Models;

namespace Evbeto.AIP.Services
{
    public class AoInstantaneoEventArgs
    {
        public readonly AoInstantaneo Mensaje;

        public AoInstantaneoEventArgs(AoInstantaneo mensaje)
        {
            // Stores the ClonarMensaje result cast to AoInstantaneo instead of the passed message;
            // a null message throws.
            Mensaje = (AoInstantaneo)mensaje.ClonarMensaje();
        }
    }
}
