/*
 * Builds one server-events hub per device MAC and exposes the hubs to the IoC container as an
 * IIocResolver whose tags are MACs. TryResolve rejects an empty tag and passes any other to the
 * base class's ForDevice, which uses BuildService to create the hub. A device whose webserver
 * lacks SSE support gets a stub hub whose observables nothing here feeds, so callers can subscribe
 * to any device in the same way.
 */
using Evbeto.AIP.Configurators;
using Evbeto.AIP.GateApiClient;
using AoComponents.Model;
using AoComponents.Reactive;
using AoComponents.Reactive.AIP;
using AoComponents.Services.ServiceSelector;
using TelveRel;
using TelveRel.Ioc;
using Evbeto.AIP;
using System;
using System.Collections.Generic;

namespace AoComponents.Services.Gate
{
  /// <summary>
  /// Proveedor del estado del webserver de un dispositivo.
  /// </summary>
  public class AipGateServerEventsHubProvider : RemoteServiceProviderBase<IAipGateServerEventsHub>, IIocResolver
  {
    public AipGateServerEventsHubProvider(IRepositorioDispositivos repositorioDispositivos, IIocContainer container)
        : base(repositorioDispositivos)
    {
      Container = container;
    }

    public IIocContainer Container { get; }

    #region IIocResolver

    public IEnumerable<string> QueryTagsOfType<T>()
    {
      // Matches only service types that the hub implements; for example, T =
      // IAipGateServerEventsHub yields every registered MAC, while an unrelated T yields an empty
      // list.
      if (typeof(T).IsAssignableFrom(typeof(AipGateServerEventsHub)))
      {
        return RegisteredDevices;
      }

      return new string[] { };
    }

    public bool CanBeCached(string tag)
    {
      return false;
    }

    public object TryResolve(string tag)
    {
      if (string.IsNullOrEmpty(tag))
      {
        throw new DeviceServiceNotFoundException("<empty mac>", nameof(IAipGateServerEventsHub), "No MAC device supplied");
      }

      return ForDevice(tag);
    }

    #endregion IIocResolver

    /// <summary>
    /// Construye un proveedor del estado del servicio (como un webserver).
    /// </summary>
    /// <param name="mac"></param>
    /// <returns></returns>
    protected override IAipGateServerEventsHub BuildService(string mac)
    {
      var gateClient = Container.Resolve<IAipGateClient>(mac);
      // The device control is resolved with an empty tag, so it is not keyed by MAC; the MAC is
      // passed to its methods instead.
      var deviceControl = Container.Resolve<IDeviceControl>("");
      // Vamos a solo comunciar y saber el estado del webserver
      if (!deviceControl.GetWebserverConfigurator(mac).HasSupport(WebserverFeatures.Sse))
      {
        return new UnsupportedServerEventHub();
      }

      var observable = GateConnectedObservable.CreateForWebserverListening(deviceControl, mac);

      return new AipGateServerEventsHub(gateClient.ServerEventsHub, observable);
    }
  }

  internal class UnsupportedServerEventHub : IAipGateServerEventsHub
  {
    public bool IsStreaming => false;

    public IObservable<bool> ConnectedObservable { get; } = new Subject<bool>();

    public IObservable<ServerEventMessage> MessagesObservable { get; } = new Subject<ServerEventMessage>();
  }
}
