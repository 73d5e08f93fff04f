using AoComponents.Reactive;
using System;

namespace AoComponents.Services.Gate
{
  /// <summary>
  /// Esta clase sirve para interceptar el momento en el que se añade el primer observador objetivo.
  /// </summary>
  internal class ServerEventMessageSubject : Subject<Evbeto.AIP.GateApiClient.ServerEventMessage>
  {
    public event EventHandler FirstObserverAdded;

    /// <summary>
    /// The base runs first, then listeners are told about the first observer.
    /// </summary>
    protected override void OnFirstObserverAdded()
    {
      base.OnFirstObserverAdded();
      FirstObserverAdded?.Invoke(this, EventArgs.Empty);
    }
  }
}
