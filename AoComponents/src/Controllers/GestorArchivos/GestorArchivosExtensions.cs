/*
 * Maps a file category to a localized display name; keys are looked up through the IoC container's
 * string resources.
 */
using TelveRel;
using TelveRel.Localization;
using Evbeto.AIP;

namespace AoComponents.Controllers.GestorArchivos
{
    public static class GestorArchivosExtensions
    {
        public static string NameForCategory(this FileCategory category)
        {
            switch (category)
            {
                case FileCategory.ChannelPlayerPlaylist:
                    return GetString("common.eventos");

                case FileCategory.Messages:
                    return GetString("common.mensajes");

                case FileCategory.BackgroundMusic:
                    return GetString("common.musicafondo");

                default:
                    // Any other category gets this fixed, unlocalized text.
                    return "Unknown";
            }
        }

        private static string GetString(string key)
        {
            // The resource service is resolved on every call, under an empty registration name.
            return IocContainer.Current.Resolve<IStringResources>("").GetString(key);
        }
    }
}
