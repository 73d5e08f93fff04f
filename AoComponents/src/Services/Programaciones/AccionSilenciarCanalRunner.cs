/*
 * Silences by releasing the action's devices through the injected channel assigner; nothing else
 * on the action is read.
 */
using AoComponents.Model.Programaciones;

namespace AoComponents.Services.Programaciones
{
    public class AccionSilenciarCanalRunner : IAccionRunner<AccionSilenciarCanal>
    {
        public AccionSilenciarCanalRunner(IAsignadorCanales asignadorCanales)
        {
            AsignadorCanales = asignadorCanales;
        }

        public IAsignadorCanales AsignadorCanales { get; }

        public void Run(AccionSilenciarCanal accion) => AsignadorCanales.Liberar(accion.Dispositivos);
    }
}
