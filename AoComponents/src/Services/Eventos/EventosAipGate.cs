/*
 * Exposes a gate API client's event endpoints through the event store interface, converting
 * between the client's event objects and the local Evento model with a converter that looks up
 * device names by MAC. Reads fetch every event and convert each one. Saves first read the whole
 * list to choose between update and create, then pick a conversion based on the triggering
 * device's model. Client failures are rewrapped as EventosStoreException, with access and
 * no-response failures given their own codes. The store reports that it cannot be disabled, and
 * its enabled flag always reads true.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

using AoComponents.Model.Events;
using Evbeto.AIP.GateApiClient;
using AoComponents.Services.Gate;

namespace AoComponents.Services.Eventos
{
    public class EventosAipGate : IEventosStore
    {
        readonly IAipGateClient Client;
        readonly IRepositorioDispositivos _repositorioDispositivos;
        readonly GateEventModelConverter _converter;

        public EventosAipGate(IAipGateClient aipGateClient, IRepositorioDispositivos repositorioDispositivos)
        {
            Client = aipGateClient;
            _repositorioDispositivos = repositorioDispositivos;
            // The converter names devices through the repository, using "?" when no device matches
            // the MAC or its name is null.
            _converter = new GateEventModelConverter( mac => repositorioDispositivos.DispositivoByMac(mac)?.Name??"?" );
        }

        public bool SoportaDeshabilitarServicio => false;

        public bool ServicioHabilitado
        {
            get {return true;}
            set {} // For compatibility
        }

        #region IEventosStore
        public async System.Threading.Tasks.Task BorrarAsync(string eventId)
        {
            // Errors thrown by Delete, including a failure inside the returned task, are wrapped.
            try { await Client.Events.Delete(eventId); }
            catch(Exception ex) 
            {
                throw GetEventosStoreException(ex);
            }
        }

        public async System.Threading.Tasks.Task<Evento[]> GetEventosAsync()
        {
            try
            {
                var eventosFrom = await Client.Events.GetAll().ConfigureAwait(false);
                return eventosFrom.Select(ev => _converter.ToGoModel(ev)).ToArray();
            }
            catch (Exception ex)
            {
                throw GetEventosStoreException(ex);
            }
        }

        public async System.Threading.Tasks.Task GuardarAsync(Evento evento)
        {
            // The full list is fetched only to learn whether this ID already exists; failures here
            // are already wrapped by GetEventosAsync.
            var modelEventos = await GetEventosAsync();
            var gateEvent = new NewEvent();

            // AIP-IO devices get the IO conversion with the relay count integer-divided by 4, so 8
            // relays pass 2 and 6 relays pass 1.
            if (_repositorioDispositivos.DispositivoByMac(evento.Disparo.MacDispositivo).ModelName.Equals("AIP-IO")) {
                gateEvent = _converter.ToGateNewModelIo(evento, (_repositorioDispositivos.DispositivoByMac(evento.Disparo.MacDispositivo).RelayCount) / 4);
            }

            else{
                gateEvent = _converter.ToGateNewModel(evento);
            }

            try
            {
                // A matching ID means the event already exists on the gate, so it is updated in
                // place; otherwise a new one is created.
                if (modelEventos.Any(ev => ev.ID == evento.ID))
                    await Client.Events.Update(evento.ID, gateEvent);
                else
                    await Client.Events.CreateNew(gateEvent);
            }
            catch (Exception ex)
            {
                throw GetEventosStoreException(ex);
            }
        }
        #endregion

        /// <summary>
        /// Authorization and missing-login failures map to AccessDenied, a missing API response
        /// maps to NoResponse, and anything else becomes a generic store exception; the original is
        /// kept as the inner exception.
        /// </summary>
        private Exception GetEventosStoreException(Exception ex)
        {
            if (ex is AuthorizationException || ex is NoLoginException)
                return new EventosStoreException(EventosStoreError.AccessDenied, "Messages store is not accesible", ex);

            if (ex is NoApiResponseException)
                return new EventosStoreException(EventosStoreError.NoResponse, "Messages store does not response", ex);

            return new EventosStoreException("Something was wrong with messages store", ex);
        }
    }
}
