/*
 * Builds observables over a webserver configurator: one tracks the ready flag and one signals
 * configuration changes. The ready flag can optionally be forced to false whenever the device
 * disconnects. The ready stream reads WebserverReady on each change event rather than taking a
 * value from the event arguments.
 */
using System;
using AoComponents.Helpers;
using Evbeto.AIP;
using Evbeto.AIP.Configurators;

namespace AoComponents.Reactive.AIP
{
    public static class WebserverConfiguratorObservable
    {
        public static IObservable<bool> WebserverReadyObservable(
            this IWebserverConfigurator configurator, bool watchDeviceDisconnection = false)
        {
            // The StartWith value is read when this method runs, not when a subscriber arrives. A
            // later subscriber therefore first sees the flag as it was when the observable was
            // created.
            var webserverObservable = Observable
                                         .FromEvent<EventHandler, EventArgs>(h => configurator.WebserverReadyChanged += h,
                                                                             h =>
                                                                             configurator.WebserverReadyChanged -= h)
                                         .Select(_ => configurator.WebserverReady)
                                         .StartWith(configurator.WebserverReady);
            if (!watchDeviceDisconnection)
            {
                return webserverObservable;
            }
            else
            {
                // Each disconnection is mapped to false and merged with the ready stream, so
                // subscribers can see false even when no ready-changed event fires.
                return configurator
                          .DeviceDisconnectedObservable()
                          .Select(_ => false)
                          .MergeWith(new[] {webserverObservable});
            }
        }

        public static IObservable<object> WebserverConfigurationObservable(this IWebserverConfigurator configurator)
        {
            // Emits the event's EventArgs instance typed as object.
            return  Observable
                    .FromEvent<EventHandler, EventArgs>(h => configurator.WebConfigurationChanged += h,
                                                        h => configurator.WebConfigurationChanged -= h)
                    .Select(args => (object) args);
        }
    }
}
