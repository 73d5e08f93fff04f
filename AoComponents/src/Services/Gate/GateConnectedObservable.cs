using Evbeto.AIP;
using Evbeto.AIP.Configurators;
using AoComponents.Reactive;
using AoComponents.Reactive.AIP;
using TelveRel.Disposables;
using System;

namespace AoComponents.Services.Gate
{
  /// <summary>
  /// Encapsula un observable objetivo, encargado de observar eventos del dispositivo.
  /// </summary>
  public class GateConnectedObservable : Subject<bool>
  {
    /// <summary>
    /// Not read by the code in this file.
    /// </summary>
    private const double SecondsToStartListening = 30;

    private readonly DisposableCollection _configuratorDisposition =
        new DisposableCollection();

    /// <summary>
    /// Set by the factory methods but not read in this file.
    /// </summary>
    private bool _waitForWebserverStart;

    private GateConnectedObservable(IDeviceControl deviceControl, string mac)
    {
      DeviceControl = deviceControl;
      Mac = mac;
    }

    public IDeviceControl DeviceControl { get; }

    public IWebserverConfigurator WebserverConfigurator => DeviceControl.GetWebserverConfigurator(Mac);

    public bool IsConnected => WebserverConfigurator.WebserverReady;

    public string Mac { get; }

    /// <summary>
    /// Crea un observable que se subscribirá al estado de la conexión web del dispositivo.
    /// </summary>
    /// <param name="deviceControl"></param>
    /// <param name="mac"></param>
    /// <returns></returns>
    public static GateConnectedObservable CreateForDeviceConnection(IDeviceControl deviceControl, string mac) =>
        new GateConnectedObservable(deviceControl, mac)
        {
          _waitForWebserverStart = false,
        };

    /// <summary>
    /// Crea un observable que se subscribirá al estado de la conexión web del dispositivo.
    /// </summary>
    /// <param name="deviceControl"></param>
    /// <param name="mac"></param>
    /// <returns></returns>
    public static GateConnectedObservable CreateForWebserverListening(IDeviceControl deviceControl, string mac) =>
        new GateConnectedObservable(deviceControl, mac)
        {
          _waitForWebserverStart = true,
        };

    /// <summary>
    /// Device observation starts only when the first observer subscribes.
    /// </summary>
    protected override void OnFirstObserverAdded()
    {
      base.OnFirstObserverAdded();

      var webConfigurator = DeviceControl.GetWebserverConfigurator(Mac);

      // Actualizaciones.
      webConfigurator.WebserverReadyObservable(false)
          .Subscribe(
              OnNext,
              OnCompleted,
              OnError).DisposeWith(_configuratorDisposition);

      // Eventos
      webConfigurator
          .DeviceDisconnectedObservable()
          .Subscribe(_ =>
          {
            // On disconnect the value false is pushed before all device subscriptions are
            // released, so later readiness updates stop.
            OnNext(false);
            _configuratorDisposition.Dispose();
          }).DisposeWith(_configuratorDisposition);
    }
  }
}
