/*
 * Exposes server events as an observable; each GetObserver call builds a new
 * ServerEventsObservable over a Clone() of the stored connection rather than the connection
 * itself.
 */
using System;
using Evbeto.AIP.GateApiClient.Internal;

namespace Evbeto.AIP.GateApiClient
{
    public class ServerEventsHub: IServerEventsHub
    {
        public ServerEventsHub(IApiConnection apiConnection)
        {
            Connection = apiConnection;
        }

        public readonly IApiConnection Connection;

        public IObservable<ServerEventMessage> GetObserver()
        {
            return new ServerEventsObservable(Connection.Clone());
        }
    }
}
