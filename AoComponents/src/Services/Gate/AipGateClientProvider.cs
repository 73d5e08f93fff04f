/*
 * Supplies gate API clients for AIP-GATE devices, keyed by device MAC, for the IoC resolver and
 * the remote service base class. A request by tag goes through ForDevice to BuildService.
 * BuildService checks the device, gets its webserver configurator, and builds a client over an
 * authenticated API connection. It also watches the configurator so the service for that MAC is
 * invalidated when the webserver stops being ready or the device disconnects.
 */
using Evbeto.AIP;
using Evbeto.AIP.GateApiClient;
using AoComponents.Reactive;
using AoComponents.Services.ServiceSelector;
using TelveRel.Disposables;
using TelveRel.Ioc;
using System;
using System.Collections.Generic;

namespace AoComponents.Services.Gate
{
	public class AipGateClientProvider : RemoteServiceProviderBase<IAipGateClient>, IIocResolver
	{
		private readonly IDeviceControl DeviceControl;

		public AipGateClientProvider(IRepositorioDispositivos repositorio, IDeviceControl deviceControl)
			: base(repositorio)
		{
			DeviceControl = deviceControl;
		}

		/// <summary>
		/// An empty or null tag throws at once, before any device lookup.
		/// </summary>
		public object TryResolve(string tag)
		{
			if (string.IsNullOrEmpty(tag))
			{
				throw new DeviceServiceNotFoundException("<empty mac>", nameof(IAipGateClient), "No MAC device supplied");
			}

			return ForDevice(tag);
		}

		public bool CanBeCached(string tag) => false;

		/// <summary>
		/// Calls BuildService directly, so every call builds a new client and adds new invalidation
		/// subscriptions.
		/// </summary>
		public IAipGateClient GetClient(string mac)
		{
			return BuildService(mac);
		}

		protected override IAipGateClient BuildService(string mac)
		{
			var device = DeviceControl.DeviceByMac(mac);
			// Only WebServer (AIP-GATE) devices expose this gate API; any other type, or an unknown MAC,
			// is reported as not found.
			if (device == null || device.Type != DeviceType.WebServer)
			{
				throw new DeviceServiceNotFoundException(mac, nameof(IAipGateClient));
			}

			var webserverConfigurator = DeviceControl.GetWebserverConfigurator(mac);
			// Subscriptions are made before the client is returned, so a disconnect right after
			// building still invalidates it.
			HandleInvalidation(webserverConfigurator);
			return new AipGateClient(GetApiConnection(webserverConfigurator));
		}

		private void HandleInvalidation(Evbeto.AIP.Configurators.IWebserverConfigurator webserverConfigurator)
		{
			// Holds both subscriptions for this device. Only the disconnect path disposes them; a
			// not-ready signal only invalidates.
			DisposableCollection disposablesForDevice = new DisposableCollection();

			var mac = webserverConfigurator.Device.MAC;
			Reactive.AIP.WebserverConfiguratorObservable.WebserverReadyObservable(webserverConfigurator, false)
				.Where(active => !active)
				.Subscribe(_ => InvalidateService(mac))
				.DisposeWith(disposablesForDevice);

			Reactive.AIP.ConfiguratorObservable.DeviceDisconnectedObservable(webserverConfigurator)
				.Subscribe(_ =>
				{
					InvalidateService(mac);
					disposablesForDevice.Dispose();
				})
				.DisposeWith(disposablesForDevice);
		}

		private IApiConnection GetApiConnection(Evbeto.AIP.Configurators.IWebserverConfigurator webserverConfigurator)
		{
			var endpoint = GateAddressBuilder.UriFromConfigurator(webserverConfigurator);
			var credentialsProvider = new GateCredentialsProvider(webserverConfigurator.Device, endpoint);
			return new ApiConnection(endpoint,credentialsProvider);
		}

		public IEnumerable<string> QueryTagsOfType<T>()
		{
			// Any T that AipGateClient can be assigned to, such as IAipGateClient, gets every
			// registered device MAC. Other types get an empty list.
			return typeof(T).IsAssignableFrom(typeof(AipGateClient)) ? RegisteredDevices : new string[] { };
		}
	}
}
