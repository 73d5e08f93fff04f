/*
 * Picks a scheduled-messages store for each device MAC, giving the base class a local
 * DataSet-backed store. For a known, connected device it resolves that MAC's gate client from the
 * service locator and wraps it in a gate-backed store.
 */
using ZenteTo;
using Evbeto.AIP.Services;

using AoComponents.Services.ServiceSelector;
using Evbeto.AIP.GateApiClient;

namespace AoComponents.Services.Mensajes
{
    public class MensajesProgramadosServiceSelector : ServiceSelectorBase<IMensajesProgramadosStore>
    {
        readonly IRepositorioDispositivos _repositorioDispositivos;

        public MensajesProgramadosServiceSelector(IRepositorioDispositivos repoDispositivos, ZenteToSet dataset, IProgramadosManager programadosManager)
          : base(repoDispositivos, new MensajesProgramadosLocales(dataset, programadosManager), false)
        {
            this._repositorioDispositivos = repoDispositivos;
        }

        protected override IMensajesProgramadosStore BuildService(string mac)
        {
            var dispositivo = GetDispositivo(mac);
            // Unknown or disconnected devices yield null rather than a store.
            if (dispositivo == null || !dispositivo.IsConnected)
                return null;

            var client = ServiceLocator.Instancia().Resolve<IAipGateClient>(mac);
            return new MensajesProgramadosAipGate(client, _repositorioDispositivos);
        }
    }
}
