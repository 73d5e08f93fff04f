/*
 * Mirrors one device's sensors into a bindable list and keeps that list in step with the sensor
 * service's changed, removed and added events. Each event handler runs on the UI thread. Dispose
 * ends all three subscriptions through the shared disposable collection.
 */
using AoComponents.Helpers;
using AoComponents.Views.Sensors;
using TelveRel.Bindings;
using TelveRel.Disposables;
using Evbeto.AIP;
using Evbeto.AIP.IO.Sensors;
using System;
using System.Collections.Generic;

using static AoComponents.Reactive.ObserverExtensions;
using static AoComponents.Reactive.Observable;

namespace AoComponents.Controllers.Sensors
{
    internal class DeviceWithSensorsController : IDeviceWithSensors, IDisposable
    {
        private readonly DisposableCollection _disposableCollection = new DisposableCollection();
        public DeviceWithSensorsController(ISensorService sensorService)
        {
            SensorService = sensorService;
            // Seeds the list with the sensors present at construction, before any event
            // subscription exists.
            SensorService.Sensors.ForEach(_sensors.Add);

            FromEvent<SensorChangedEventHandler, SensorChangedEventArgs>(
                h => SensorService.SensorChanged += h,
                h => SensorService.SensorChanged -= h)
                .Select(e => SensorService.SensorByName(e.SensorName))
                .SubscribeOnUI(sensor =>
                {
                    // Replaces every entry with the same name by the freshly fetched sensor
                    // object.
                    _sensors.EditItemsWhere(s => s.Name == sensor.Name, _ => sensor);
                })
                .DisposeWith(_disposableCollection);

            FromEvent<SensorChangedEventHandler, SensorChangedEventArgs>(
                h => SensorService.SensorRemoved += h,
                h => SensorService.SensorRemoved -= h)
                .SubscribeOnUI(e =>
                {
                    // Removes every entry whose name matches the removed sensor.
                    _sensors.RemoveItemsWhere(sensor => sensor.Name == e.SensorName);
                })
                .DisposeWith(_disposableCollection);

            FromEvent<SensorChangedEventHandler, SensorChangedEventArgs>(
                h => SensorService.SensorAdded += h,
                h => SensorService.SensorAdded -= h)
                .Select(e => SensorService.SensorByName(e.SensorName))
                .SubscribeOnUI(sensor =>
                {
                    _sensors.Add(sensor);
                }).DisposeWith(_disposableCollection);
        }

        public string Mac => SensorService.Device.MAC;

        public string Name => SensorService.Device.Name;

        /// <summary>
        /// Exposed read-only through Sensors; only the event handlers above modify it.
        /// </summary>
        private readonly ObservableBindingList<ISensor> _sensors = new ObservableBindingList<ISensor>();
        public IReadOnlyCollection<ISensor> Sensors => _sensors;

        public ISensorService SensorService { get; }

        public void Dispose() => _disposableCollection.Dispose();
    }
}
