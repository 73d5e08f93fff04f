/*
 * Exposes server event messages as an IObservable for subscribers.
 */
using System;

namespace Evbeto.AIP.GateApiClient
{
  public interface IServerEventsHub
  {
    IObservable<ServerEventMessage> GetObserver();
  }
  
}
