/*
 * Follows one scheduled message run by the local programados manager. It subscribes to the
 * manager's failure and end events, which arrive for every message, and ignores those with another
 * ID. On a match it sets Fin, then Estado to Error or Completado, and unsubscribes both handlers.
 * Cancelling asks the manager to stop the message by its ID.
 */
using AoComponents.Model.Sucesos;
using AoComponents.Services.Auth;
using ZenteTo;
using Evbeto.AIP.Services;
using Evbeto.AIP.Services.Models;

namespace AoComponents.Controllers.ListaSucesos
{
    internal class SucesoProgramadoLocalController : SucesoControllerBase
    {
        private readonly AoMensajeProgramado _mensaje;
        private readonly IProgramadosManager _programadosManager;

        public SucesoProgramadoLocalController(Evbeto.AIP.Services.Models.AoMensajeProgramado mensaje, IProgramadosManager programadosManager, IAuthService authService) : base(authService)
        {
            _mensaje = mensaje;
            _programadosManager = programadosManager;
            Tipo = TipoSuceso.Programado;
            Nombre = mensaje.Nombre;
            SucesoId = mensaje.ID;

            // Both handlers are attached at construction and remain until one of them matches this
            // message's ID.
            _programadosManager.MensajeFallado += new AoMensajeProgramadoErrorEventHandler(_programadosManager_MensajeFallado);
            _programadosManager.MensajeTerminado += new AoMensajeProgramadoTerminadoEventHandler(_programadosManager_MensajeTerminado);
        }

        void _programadosManager_MensajeTerminado(object sender, AoMensajeProgramadoTerminadoEventArgs e)
        {
            if (_mensaje.ID != e.Mensaje.ID)
            {
                return;
            }
            ActualizarUltimoCambio();
            Estado = EstadoSuceso.Completado;
            // Detaching after the final state means a later event for the same ID is ignored.
            DeattachEvents();
        }

        void _programadosManager_MensajeFallado(object sender, AoMensajeProgramadoErrorEventArgs e)
        {
            if (_mensaje.ID != e.Mensaje.ID)
            {
                return;
            }
            ActualizarUltimoCambio();
            Estado = EstadoSuceso.Error;
            DeattachEvents();
        }

        private void DeattachEvents()
        {
            _programadosManager.MensajeFallado -= new AoMensajeProgramadoErrorEventHandler(_programadosManager_MensajeFallado);
            // Removing with new delegate instances works because delegates compare equal by target
            // and method.
            _programadosManager.MensajeTerminado -= new AoMensajeProgramadoTerminadoEventHandler(_programadosManager_MensajeTerminado);
        }
        
        protected override void AplicarCancelacion()
        {
            // The state change comes later, through the manager's end or failure event.
            _programadosManager.PararMensajeProgramado(_mensaje.ID);
        }
    }
}
