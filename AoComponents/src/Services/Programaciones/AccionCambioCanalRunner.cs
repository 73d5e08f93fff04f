/*
 * Runs a channel change by handing the action's channel id and device list to the injected channel
 * assigner.
 */
using AoComponents.Model.Programaciones;

namespace AoComponents.Services.Programaciones
{
    public class AccionCambioCanalRunner : IAccionRunner<AccionCambioCanal>
    {
        public AccionCambioCanalRunner(IAsignadorCanales asignador)
        {
            Asignador = asignador;
        }

        public IAsignadorCanales Asignador { get; }

        public void Run(AccionCambioCanal accion) => Asignador.Asignar(accion.Canal.Id, accion.Dispositivos);
    }
}
