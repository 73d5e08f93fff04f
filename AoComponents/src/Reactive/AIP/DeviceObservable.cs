/*
 * Extension methods that expose three device-control events as observables: connected,
 * disconnected and state changed. Each one emits the IDeviceStatus carried in the event's
 * arguments. Each method hands over a matching pair of add and remove lambdas, so subscribing and
 * unsubscribing can attach and detach the handler on the same event.
 */
using System;
using AoComponents.Helpers;
using Evbeto.AIP;
using Evbeto.AIP.Configurators;

namespace AoComponents.Reactive.AIP
{
    public static class DeviceObservable
    {
        public static IObservable<IDeviceStatus> DeviceConnectedObserver(this IDeviceControl deviceControl)
        {
            // Emits args.Device for every DeviceConnected raise, not the event sender.
            return Observable.FromEvent<DeviceEventHandler, DeviceEventArgs>(h => deviceControl.DeviceConnected += h,
                                                                              h => deviceControl.DeviceConnected -= h)
                            .Select(args => args.Device);
        }

        public static IObservable<IDeviceStatus> DeviceDisconnectedObserver(this IDeviceControl deviceControl)
        {
            return Observable.FromEvent<DeviceEventHandler, DeviceEventArgs>(h => deviceControl.DeviceDisconnected += h,
                                                                              h => deviceControl.DeviceDisconnected -= h)
                            .Select(args => args.Device);
        }

        public static IObservable<IDeviceStatus> DeviceStateChangedObserver(this IDeviceControl deviceControl)
        {
            return Observable.FromEvent<DeviceEventHandler, DeviceEventArgs>(h => deviceControl.DeviceStateChanged += h,
                                                                             h => deviceControl.DeviceStateChanged -= h)
                             .Select(args => args.Device);
        }
    }
}
