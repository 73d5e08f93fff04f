/*
 * EventArgs that carries one ServerEventMessage, fixed at construction and read-only afterwards.
 */
using System;

namespace Evbeto.AIP.GateApiClient
{
    public class ServerEventsEventArgs : EventArgs
    {
        public ServerEventsEventArgs(ServerEventMessage message)
        {
            Message = message;
        }

        public ServerEventMessage Message { get; }
    }
}
