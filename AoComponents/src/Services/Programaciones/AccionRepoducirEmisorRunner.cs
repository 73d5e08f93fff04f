using AoComponents.Model.Programaciones;
using Evbeto.AIP;

namespace AoComponents.Services.Programaciones
{
    public class AccionRepoducirEmisorRunner : IAccionRunner<AccionReproducirEmisor>
    {
        public AccionRepoducirEmisorRunner(IAsignadorCanales asignadorCanales)
        {
            AsignadorCanales = asignadorCanales;
        }

        public IAsignadorCanales AsignadorCanales { get; }

        public void Run(AccionReproducirEmisor accion)
        {
            // A missing emitter only skips this action, so the rest of the schedule keeps running.
            // Other exceptions still propagate.
            try
            {
                AsignadorCanales.AsignarEmisor(accion.Emisor.MAC, accion.Dispositivos);
            }
            catch (DeviceNotFoundException)
            {
                // No se ha encontrado el emisor por lo que no se puede reproducir el emisor.
            }
        }
    }
}
