/*
 * Follows one local event from the events manager. It subscribes to the manager's error and end
 * events, which fire for every event, and ignores those with another ID. On a match it sets Fin,
 * then Estado to Error or Completado, and unsubscribes. Cancelling asks the manager to stop the
 * event by ID.
 */
using AoComponents.Model.Sucesos;
using AoComponents.Services.Auth;
using ZenteTo;
using Evbeto.AIP.Services;
using Evbeto.AIP.Services.Models;

namespace AoComponents.Controllers.ListaSucesos
{
    public class SucesoEventoLocalController : SucesoControllerBase
    {
        private readonly AoEvento _evento;
        private readonly IEventosManager _eventosManager;

        public SucesoEventoLocalController(Evbeto.AIP.Services.Models.AoEvento evento, IEventosManager eventosManager, IAuthService authService) : base(authService)
        {
            _evento = evento;
            _eventosManager = eventosManager;

            Nombre = evento.Nombre; 
            Tipo = TipoSuceso.Evento;
            SucesoId = evento.ID;

            // These manager events fire for all events, so each handler checks the ID first.
            _eventosManager.EventoError += new AoEventoErrorEventHandler(_eventosManager_EventoError);
            _eventosManager.EventoTerminado += new AoEventoTerminadoEventHandler(_eventosManager_EventoTerminado);
        }

        void _eventosManager_EventoTerminado(object sender, AoEventoTerminadoEventArgs e)
        {
            if (_evento.ID != e.Evento.ID)
            {
                return;
            }
            ActualizarUltimoCambio();
            Estado = EstadoSuceso.Completado;
            // Unsubscribing stops further calls after the final state.
            DeattachEvents();
        }

        void _eventosManager_EventoError(object sender, AoEventoErrorEventArgs e)
        {
            if (_evento.ID != e.Evento.ID)
            {
                return;
            }
            ActualizarUltimoCambio();
            Estado = EstadoSuceso.Error;
            DeattachEvents();
        }

        private void DeattachEvents()
        {
            // Removal with a new delegate works because delegates compare equal by target and
            // method.
            _eventosManager.EventoError -= new AoEventoErrorEventHandler(_eventosManager_EventoError);
            _eventosManager.EventoTerminado -= new AoEventoTerminadoEventHandler(_eventosManager_EventoTerminado);
        }

        protected override void AplicarCancelacion()
        {
            _eventosManager.PararEvento(_evento.ID);
        }
    }
}
