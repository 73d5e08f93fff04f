/*
 * Builds the relative endpoint URIs used by the API clients, each by passing a path template and
 * optional arguments to FormatUri from StringExtensions. Several members produce the same path.
 * DeleteScene, SceneById and UpdateScene all give api/scenes/{id}, so only the HTTP method the
 * caller uses tells those operations apart.
 */
namespace Evbeto.AIP.GateApiClient
{
    using System;
    using static StringExtensions;

    public static class ApiUrls
    {
        /// <summary>
        /// HostFeatures and SelfDevice are properties, rebuilt on each access, while the other
        /// endpoints are methods.
        /// </summary>
        public static Uri HostFeatures => FormatUri("api/devices/self/features");
        public static Uri SelfDevice => FormatUri("api/devices/self");
        public static Uri ActiveScheduledMessages() => FormatUri("api/messages/scheduled/active");
        public static Uri Auth() => FormatUri("api/auth");
        public static Uri CreateScene() => FormatUri("api/scenes");
        public static Uri CreateScheduledMessage() => FormatUri("api/messages/scheduled");
        public static Uri DeleteScene(string sceneId) => FormatUri("api/scenes/{0}", sceneId);
        public static Uri DeleteScheduledMessage(string messageId) => FormatUri("api/messages/scheduled/{0}", messageId);
        public static Uri DeviceByMac(string mac) => FormatUri("api/devices/{0}", mac);
        public static Uri Devices() => FormatUri("api/devices");
        public static Uri EditScheduledMessage(string messageId) => FormatUri("api/messages/scheduled/{0}", messageId);
        public static Uri Events() => FormatUri("api/events");
        public static Uri Events(string eventId) => FormatUri("api/events/{0}", eventId);
        public static Uri Files() => FormatUri("api/files");
        /// <summary>
        /// A null or empty playerId selects the collection path. For example, FolderPlayers("p1")
        /// gives api/channels/players/p1, and FolderPlayers() gives api/channels/players.
        /// </summary>
        public static Uri FolderPlayers(string playerId = "")
        {
            if (!string.IsNullOrEmpty(playerId))
            {
                return FormatUri("api/channels/players/{0}", playerId);
            }

            return FormatUri("api/channels/players");
        }

        public static Uri Folders() => FormatUri("api/folders");
        public static Uri SceneById(string sceneId) => FormatUri("api/scenes/{0}", sceneId);
        public static Uri Scenes() => FormatUri("api/scenes");
        public static Uri ScheduledMessage(string messageId) => FormatUri("api/messages/scheduled/{0}", messageId);
        public static Uri ScheduledMessages() => FormatUri("api/messages/scheduled");
        public static Uri ServerSentEvents() => FormatUri("api/sse");
        public static Uri StopActiveScheduledMessage(string messageId) => FormatUri("api/messages/scheduled/active/{0}", messageId);
        /// <summary>
        /// Works like FolderPlayers with the test written the other way round. A null or empty
        /// tokenId yields api/auth/tokens, and any other value is appended as a further path
        /// segment.
        /// </summary>
        public static Uri Tokens(string tokenId = "")
        {
            if (string.IsNullOrEmpty(tokenId))
            {
                return FormatUri("api/auth/tokens");
            }

            return FormatUri("api/auth/tokens/{0}", tokenId);
        }

        public static Uri UpdateScene(string sceneId) => FormatUri("api/scenes/{0}", sceneId);
    }
}
