using TelveRel;
using TelveRel.Localization;

namespace AoComponents.Helpers.PrefabDialogs
{
    /// <summary>
    /// Questions asked from more than one screen.
    /// </summary>
    public static class PrefabDialogs
    {
        public class Webserver
        {
            private readonly IIocContainer _container;

            public Webserver(IIocContainer container)
            {
                _container = container;
            }

            /// <summary>
            /// Asks whether to stop the channel played on the web server device.
            /// </summary>
            public bool AskDeactivateChannel(string channelName, string deviceName)
            {
                var resources = _container.Resolve<IStringResources>();
                using (var dialog = _container.Resolve<IUserDialogService>().GetAskYesNoDialog(
                    resources.GetString("gatefolderplayers.desactivar.text"),
                    resources.GetString("prefabdialogs.webserver.desactivarcanal.text", channelName, deviceName)))
                {
                    dialog.Show();
                    return dialog.DialogResult == true;
                }
            }
        }
    }
}
