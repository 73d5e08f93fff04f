/*
 * Publishes the connection state and each ServerEventMessage as observables, while IsStreaming
 * tells whether the stream runs.
 */
using System;
using Evbeto.AIP.GateApiClient;

namespace AoComponents.Services.Gate
{
    public interface IAipGateServerEventsHub
    {
        bool IsStreaming { get; }
        IObservable<bool> ConnectedObservable { get; }
        IObservable<ServerEventMessage> MessagesObservable { get; }
    }
}
