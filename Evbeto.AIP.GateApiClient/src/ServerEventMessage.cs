/*
 * One server event with an id, Topic and Name enums, and string Data.
 */
namespace Evbeto.AIP.GateApiClient
{
    public class ServerEventMessage
    {
        public string Id { get; set; }
        public ServerEventTopic Topic { get; set; }
        public ServerEventName Name { get; set; }
        public string Data { get; set; }
    }
}
