/*
 * Holds two list-item controllers. The local one follows an instant message from the
 * instant-messages manager and becomes Completado when the manager reports its end. The gate one
 * wraps a scheduled message from a gate API, starts as Activo with the gate name as Fuente, and
 * becomes Completado when the gate's events hub reports it Canceled or Completed, or when the hub
 * disconnects. Each cancels through its own source: the manager for the local one, the gate's
 * scheduled-messages client for the gate one.
 */
using AoComponents.Model.Sucesos;
using AoComponents.Services.Auth;
using AoComponents.Services.Gate;
using ZenteTo;
using Evbeto.AIP.Services;
using Evbeto.AIP.Services.Models;
using static AoComponents.Reactive.ObserverExtensions;
using Evbeto.AIP.GateApiClient;
using TelveRel.Disposables;

namespace AoComponents.Controllers.ListaSucesos
{
    internal class SucesoInstantaneoLocalController : SucesoControllerBase
    {
        public SucesoInstantaneoLocalController(Evbeto.AIP.Services.Models.AoInstantaneo mensaje, IInstantaneosManager instantaneosManager, IAuthService authService) : base(authService)
        {
            _mensaje = mensaje;
            _instantaneosManager = instantaneosManager;
            Nombre = mensaje.Nombre;
            Tipo = TipoSuceso.Instantaneo;
            SucesoId = mensaje.ID;

            // Only the end event is followed; no error event is hooked, so this item never reaches
            // Error.
            _instantaneosManager.InstantaneoTerminado += new AoInstantaneoTerminadoEventHandler(_instantaneosManager_InstantaneoTerminado);
        }

        void _instantaneosManager_InstantaneoTerminado(object sender, AoInstantaneoTerminadoEventArgs e)
        {
            if (e.Mensaje.ID != _mensaje.ID)
            {
                return;
            }
            // Unsubscribes first, since the manager raises this event for every instant message.
            _instantaneosManager.InstantaneoTerminado -= new AoInstantaneoTerminadoEventHandler(_instantaneosManager_InstantaneoTerminado);
            ActualizarUltimoCambio();
            Estado = EstadoSuceso.Completado;
        }

        protected override void AplicarCancelacion()
        {
            _instantaneosManager.PararInstantaneo(_mensaje.ID);
        }

        private readonly AoInstantaneo _mensaje;
        private readonly IInstantaneosManager _instantaneosManager;
    }

    /// <summary>
    /// Its SucesoId keeps the base's random value, because the message Id is only used to match hub
    /// events.
    /// </summary>
    public class SucesoInstantaneoGateController : SucesoControllerBase
    {
        public SucesoInstantaneoGateController(string gateName, IAipGateServerEventsHub eventHub, IScheduledMessagesClient messagesClient, ScheduledMessage message, IAuthService authService) : base(authService)
        {
            _eventHub = eventHub;
            _message = message;
            _messagesClient = messagesClient;
            Tipo = TipoSuceso.Programado;
            Nombre = message.Name;
            Fuente = gateName;
            // Set here so a freshly inserted item passes the Activos filter.
            Estado = EstadoSuceso.Activo;

            // Observar el evento
            eventHub.MessagesObservable
                .Where(IsMessageCompleted)
                .Where(ev => ev.Data == _message.Id)
                .SubscribeOnUI(_ =>
                {
                    MarkMessageCompleted();
                })
                .DisposeWith(_hubDispositions);

            // Losing the hub connection also ends the item as Completado, since no further events
            // can arrive.
            eventHub.ConnectedObservable
                .Where(connected => !connected)
                .SubscribeOnUI(_ =>
                {
                    MarkMessageCompleted();
                })
                .DisposeWith(_hubDispositions);
        }

        private static bool IsMessageCompleted(ServerEventMessage ev)
        {
            if (ev.Topic != ServerEventTopic.ScheduledMessages)
            {
                return false;
            }
            return ev.Name == ServerEventName.Canceled || ev.Name == ServerEventName.Completed;
        }
        
        private void MarkMessageCompleted()
        {
            // Disposing first ends both hub subscriptions, so a later signal, such as a disconnect
            // after completion, cannot run this again.
            _hubDispositions.Dispose();

            ActualizarUltimoCambio();
            Estado = EstadoSuceso.Completado;
        }

        protected override void AplicarCancelacion()
        {
            // Only sends the request; the item ends when the hub reports Canceled.
            _messagesClient.Cancel(_message.Id);
        }

        private readonly TelveRel.Disposables.DisposableCollection _hubDispositions = new DisposableCollection();
        private readonly IAipGateServerEventsHub _eventHub;
        private readonly ScheduledMessage _message;
        private readonly IScheduledMessagesClient _messagesClient;
    }

}
