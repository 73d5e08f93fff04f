/*
 * Builds a gate-backed schedule service per device MAC, on top of the shared selection logic in
 * ServiceSelectorBase.
 */
using AoComponents.Model;
using AoComponents.Services.ServiceSelector;
using Evbeto.AIP.GateApiClient;
using log4net;

namespace AoComponents.Services.Programaciones
{
    public class ProgramacionesServiceSelector : ServiceSelectorBase<IProgramacionesService>
    {
        private readonly IRepositorioDispositivos repoDispositivos;
        private readonly IRepositorioCanales repoCanales;
        
        public ProgramacionesServiceSelector(IRepositorioDispositivos repoDispositivos, IRepositorioCanales repoCanales, ProgramacionesLocalesService localService) : base(repoDispositivos, localService, false)
        {
            this.repoDispositivos = repoDispositivos;
            this.repoCanales = repoCanales;
        }

        /// <summary>
        /// Returns null when the MAC matches no device or the device is not connected. Otherwise it
        /// pulls the gate client registered under that MAC from the service locator.
        /// </summary>
        protected override IProgramacionesService BuildService(string mac)
        {
            Dispositivo d = GetDispositivo(mac);
            if (d == null || !d.IsConnected) return null;
            IAipGateClient gate = ServiceLocator.Instancia().Resolve<IAipGateClient>(mac);
            return new ProgramacionesGateService(d, gate, repoDispositivos, repoCanales);
        }
    }
}
