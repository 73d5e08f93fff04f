/*
 * Chooses an event store for each device. The local store is passed to the base as its default. A
 * gateway-backed store is built only for a device that is found and connected; otherwise the
 * result is null.
 */
using AoComponents.Model;
using AoComponents.Model.Events;
using AoComponents.Services.ServiceSelector;
using ZenteTo;
using Evbeto.AIP.GateApiClient;
using Evbeto.AIP.Services;

namespace AoComponents.Services.Eventos
{
    public class EventosServiceSelector : ServiceSelectorBase<IEventosStore>
    {
        public EventosServiceSelector(ZenteToSet dataSet, IEventosManager eventosManager, IRepositorioDispositivos repositorioDispositivos)
            : base(repositorioDispositivos, new EventosLocales(dataSet, eventosManager), false)
        {
        }

        protected override IEventosStore BuildService(string mac)
        {
            var dispositivo = GetDispositivo(mac);
            if (dispositivo == null || !dispositivo.IsConnected)
                return null;

            // The gateway client is resolved by the device's MAC.
            var aipgateClient = ServiceLocator.Instancia().Resolve<IAipGateClient>(mac);
            return new EventosAipGate(aipgateClient, RepositorioDispositivos);
        }
    }
}
