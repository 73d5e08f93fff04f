/*
 * Dialog provider selector: the base class gets the lazy local provider with multiDevice set to
 * false. This class builds an AipGateDialogProvider for a given MAC from both repositories.
 */
using AoComponents.Services.Gate;
using AoComponents.Services.ServiceSelector;

namespace AoComponents.Services
{
    public class AipServerDialogProviderSelector : ServiceSelectorBase<IAipServerDialogProvider>
    {
        private readonly IRepositorioCanales _repoCanales;

        public AipServerDialogProviderSelector(IRepositorioDispositivos repoDispositivos , IRepositorioCanales repoCanales, System.Lazy<IAipServerDialogProvider> dialogNavigatorLocal)
            : base(repoDispositivos, dialogNavigatorLocal, multiDevice: false)
        {
            _repoCanales = repoCanales;
        }

        protected override IAipServerDialogProvider BuildService(string mac)
        {
                // A new provider is created on each call; nothing is cached here.
                return new AipGateDialogProvider(mac, base.RepositorioDispositivos, _repoCanales);

        }
    }
}
