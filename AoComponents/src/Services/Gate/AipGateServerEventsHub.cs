/*
 * Relays a device's server-sent event messages from an IServerEventsHub to its own subject. The
 * hub stream is opened only while the webserver-connected flag is true and the subject has at
 * least one observer. The connection observable and the subject's first-observer event both call
 * TryStart, so whichever condition arrives last opens the stream. A disconnect, completion or
 * error closes it through StopAndCleanUpSubcriptionToHub, and IsStreaming keeps opening and
 * closing from running twice.
 */
using Evbeto.AIP.GateApiClient;
using AoComponents.Reactive;
using System;

namespace AoComponents.Services.Gate
{
  /// <summary>
  /// Observa cuando se conecta un dispositivo para tratar de conectarse a la hub de eventos del
  /// servidor Aip.Gate.
  /// </summary>
  public class AipGateServerEventsHub : IAipGateServerEventsHub
  {
    private readonly ServerEventMessageSubject _messagesSubject = new ServerEventMessageSubject();
    private IObservable<ServerEventMessage> _currentObservable;
    private IDisposable _currentSubcription;

    private bool _deviceConnected;

    private IDisposable _reconectionSubcription;

    private IDisposable _retryStartSubscription;

    public AipGateServerEventsHub(IServerEventsHub serverEventsHub, IObservable<bool> webserverConnectedObservable)
    {
      ServerEventsHub = serverEventsHub;
      ConnectedObservable = webserverConnectedObservable;

      _reconectionSubcription = webserverConnectedObservable.Subscribe(connected =>
      {
        // Stored before TryStart so that TryStart sees the new state; a first observer that
        // arrives later reads it too.
        _deviceConnected = connected;
        if (connected)
        {
          TryStart();
        }
        else
        {
          StopAndCleanUpSubcriptionToHub();
        }
      });

      _messagesSubject.FirstObserverAdded += _messagesSubject_FirstObserverAdded;
    }

    public IObservable<bool> ConnectedObservable { get; }

    public IObservable<ServerEventMessage> MessagesObservable => _messagesSubject;

    public bool IsStreaming { get; private set; }

    public IServerEventsHub ServerEventsHub { get; }

    private void OnCompleted()
    {
      _messagesSubject.OnCompleted();
      StopAndCleanUpSubcriptionToHub();
    }

    private void OnError(Exception exception)
    {
      _messagesSubject.OnError(exception);
      StopAndCleanUpSubcriptionToHub();
    }

    private void OnNext(ServerEventMessage message) => _messagesSubject.OnNext(message);

    private void StopAndCleanUpSubcriptionToHub()
    {
      if (!IsStreaming)
      {
        return;
      }

      IsStreaming = false;

      _currentSubcription.Dispose();
      _currentObservable = null;
    }

    private void TryStart()
    {
      if (!_deviceConnected || IsStreaming)
      {
        return;
      }

      // No one is listening yet; FirstObserverAdded will call TryStart again when the first
      // observer subscribes.
      if (_messagesSubject.ObserversCount == 0)
      {
        return;
      }

      _currentObservable = ServerEventsHub.GetObserver();
      _currentSubcription = _currentObservable.Subscribe(OnNext, OnCompleted, OnError);
      // Set only after Subscribe returns, so if Subscribe throws the flag stays false and a later
      // call can try again.
      IsStreaming = true;
      _retryStartSubscription?.Dispose();
      _retryStartSubscription = null;
    }

    private void _messagesSubject_FirstObserverAdded(object sender, EventArgs e)
    {
      TryStart();
    }
  }
}
