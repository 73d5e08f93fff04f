/*
 * Edits the device's network settings: either DHCP, or a static IP, subnet mask and gateway. The
 * view is filled from the configurator's Network whenever the configurator or the view changes.
 * HasChanges compares the view directly with that live Network rather than with a copy.
 * RefrescarCambios validates the IP and gateway and raises the change and error events, and
 * AplicarCambios sends a complete NetworkConfiguration to the device.
 */
using AoComponents.Helpers;
using TelveRel;
using Evbeto.AIP;
using Evbeto.AIP.Configurators;
using Evbeto.AIP.Implementations;
using AoComponents.Views.Pages.ConfiguracionDispositivo;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace AoComponents.Controllers.ConfiguracionDispositivo
{
	public class RedDatosController
			: BaseViewController<IRedDatosView>,
			IRedDatosController
	{
		#region IConfiguracionPageController members.
		public event EventHandler DisplayNameChanged;

		public event EventHandler HasChangesChanged;

		public IConfigurator Configurator
		{
			get
			{
				return _configurator;
			}
			set
			{
				_configurator = value;
				OnConfiguratorChanged();
			}
		}
		#endregion

		#region IConfiguracionPage members.
		public string DisplayName
		{
			get {
				return ResourceManager.GetString("ConfiguracionDispositivoFrm._tabRed.text");
			}
		}

		/// <summary>
		/// Switching DHCP on or off is a change by itself. While DHCP stays on, the static fields
		/// are ignored; while it stays off, any difference in IP, mask or gateway is a change.
		/// </summary>
		public bool HasChanges
		{
			get
			{
				if (View.EsDhcp != _configurator.Network.DHCP)
				{
					return true;
				}
				else if (View.EsDhcp)
				{
					return false;
				}

				return View.Ip != _configurator.Network.IP
						|| View.MascaraRed != _configurator.Network.SubnetMask
						|| View.PuertaEnlace != _configurator.Network.Gateway;
			}
		}

		public event EventHandler HasErrorsChanged;

		public bool HasErrors
		{
			get { return _hasErrors; }
			private set
			{
				if (_hasErrors == value)
				{
					return;
				}

				_hasErrors = value;
				HasErrorsChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		public CambioConfiguracionResult AplicarCambios()
		{
			if(!HasChanges)
			{
				return CambioConfiguracionResult.SinCambios;
			}

			var configuracion = new NetworkConfiguration();
			// With DHCP only the flag is sent; the static fields are left unset.
			if (View.EsDhcp)
			{
				configuracion.DHCP = true;
			}
			else
			{
				configuracion.DHCP = false;
				configuracion.IP = View.Ip;
				configuracion.Gateway = View.PuertaEnlace;
				configuracion.SubnetMask = View.MascaraRed;
			}

			_configurator.SetNetwork(configuracion);
			// Web server devices report that the network change takes effect only after a restart.
			if(_configurator.Device.Type == DeviceType.WebServer)
        	{
				return CambioConfiguracionResult.AplicadosAlReiniciar;
        	}

			return CambioConfiguracionResult.Aplicados;
		}

		public bool EsAplicableADispositivo(IConfigurator configurator)
		{
			// Cualquier configurador permite cambiar la red.
			return true;
		}

		/// <summary>
		/// Errors reach the view before the events fire, so handlers see the current state.
		/// </summary>
		public void RefrescarCambios()
		{
			var errores = GetErrorsFromView();
			View.Errors = errores;

			HasChangesChanged?.Invoke(this, EventArgs.Empty);
			HasErrors = HasAnyError(errores);
		}

		/// <summary>
		/// True when any field has at least one message; fields with empty arrays don't count.
		/// </summary>
		private static bool HasAnyError(IDictionary<string, string[]> fieldsWithErrors)
		{
			return fieldsWithErrors.Values.Any(errors => errors.Any());
		}
		#endregion

		protected void OnDisplayNameChanged(EventArgs e)
		{
			DisplayNameChanged?.Invoke(this, e);
		}

		protected override void OnViewChanged()
		{
			base.OnViewChanged();
			CargarDatosEnVista();
		}

		private void CargarDatosEnVista()
		{
			if(View == null
				|| Configurator == null)
			{
				return;
			}

			View.EsDhcp = _configurator.Network.DHCP;
			View.Ip = _configurator.Network.IP;
			View.MascaraRed = _configurator.Network.SubnetMask;
			View.PuertaEnlace = _configurator.Network.Gateway;
		}

		/// <summary>
		/// Yields nothing while DHCP is on. Otherwise it yields one invalid-IP message when the
		/// text does not parse as an IP address or fails the IsUsable check.
		/// </summary>
		private IEnumerable<string> GetErrorsForIp(string ipString, bool isDhcp)
		{
			IPAddress address;
			if (!isDhcp && (!IPAddress.TryParse(ipString, out address) || !address.IsUsable()))
			{
				yield return ResourceManager.GetString("common.invalid_ip");
			}
		}

		/// <summary>
		/// Only Ip and PuertaEnlace are validated; the subnet mask has no check here.
		/// </summary>
		private IDictionary<string, string[]> GetErrorsFromView()
		{
			return new Dictionary<string, string[]>
			{
				{ "Ip", GetErrorsForIp(View.Ip, View.EsDhcp).ToArray() },
				{ "PuertaEnlace", GetErrorsForIp(View.PuertaEnlace, View.EsDhcp).ToArray() }
			};
		}

		private void OnConfiguratorChanged()
		{
			CargarDatosEnVista();
		}

		#region Private fields
		private IConfigurator _configurator;
		private bool _hasErrors;
		#endregion
	}
}
