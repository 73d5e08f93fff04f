/*
 * Turns the configurator's DeviceDisconnected event into an observable. Each raise emits the
 * configurator's Device property as it reads at that moment, and the event arguments are ignored.
 */
using System;
using AoComponents.Helpers;
using Evbeto.AIP;
using Evbeto.AIP.Configurators;

namespace AoComponents.Reactive.AIP
{
    public static class ConfiguratorObservable
    {
        public static IObservable<IDevice> DeviceDisconnectedObservable(this IConfigurator configurator)
        {
            return Observable.FromEvent<EventHandler, EventArgs>(h => configurator.DeviceDisconnected += h, 
                                                                 h => configurator.DeviceDisconnected -= h)
                             .Select(_ => configurator.Device);
        }
    }
}
