/*
 * Runs immediate device operations, firmware update and reboot, instead of staging settings, so
 * HasChanges is always false and AplicarCambios always reports SinCambios. The view shows the
 * installed firmware version and the first update IDeviceUpdateService lists, refreshed whenever
 * the configurator or the view changes. An update is checked with the service and confirmed by the
 * user, with a message that depends on whether the file's version is lower than the installed one.
 * It is then sent to the device by MAC address.
 */
using AoComponents.Data;
using AoComponents.Services;
using ZenteTo;
using TelveRel;
using Evbeto.AIP;
using Evbeto.AIP.Configurators;
using Evbeto.AIP.Helpers;
using AoComponents.Views.Pages.ConfiguracionDispositivo;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace AoComponents.Controllers.ConfiguracionDispositivo
{
	public class OperacionesController
			: BaseViewController<IOperacionesView>,
			IOperacionesController
	{
		private IConfigurator _configurator;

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

		/// <summary>
		/// Builds the firmware folder as the ZenteTo provider's directory, then "firm", then the
		/// folder mapped from the model. An unmapped model yields an empty folder name, so the path
		/// is the "firm" folder itself.
		/// </summary>
		public string DirectorioFirmware
		{
			get
			{
				return Path.Combine(
					ZenteToProvider.GetInstance().Directorio,
					"firm",
					CarpetaFirmwarePorTipo(Configurator.Device)
				);
			}
		}

		public string DisplayName
		{
			get {
				return ResourceManager.GetString("ConfiguracionDispositivoFrm._taboperaciones.text");
			}
		}

		public bool HasChanges { get { return false; } }

		public IDeviceUpdateService DeviceUpdateService { get; }

		public OperacionesController(IDeviceUpdateService updateService)
		{
			DeviceUpdateService = updateService;
		}

		public void Actualizar(string pathArchivo)
		{
			IUserDialogService uds = ServiceLocator.Instancia().Resolve<IUserDialogService>();

			// Stops with a message when the service rejects the file for this device.
			if (!DeviceUpdateService.CanApplyUpdate(Configurator.Device, pathArchivo))
			{
				uds.ShowAsteriskMessage(
						Configurator.Device.Name,
						ResourceManager.GetString("ConfiguracionDispositivoFrm.MessageBox.errorarchivonovalido.text"));
				return;
			}

			UpdateFileInfo updateInfo = UpdateFileHelper.GetUpdateInfoFromFile(pathArchivo);

			// Equal versions count as upgrading. The message shows only two version components, so
			// 2.5.1 appears as 2.5.
			bool upgradingToMayor = updateInfo.Version >= View.VersionFirmware;
			string mensaje;
			string version = updateInfo.Version.ToString(2);
			if (!upgradingToMayor)
			{
				mensaje = string.Format(
						ResourceManager.GetString("ConfiguracionDispositivoFrm.MessageBox.quiereActualizarMenor.text"),
						version
				);
			}
			else
			{
				mensaje = string.Format(
						ResourceManager.GetString("ConfiguracionDispositivoFrm.MessageBox.quiereActualizarMayor.text"),
						version
				);
			}

			using(var modal = uds.GetAskYesNoDialog(Configurator.Device.Name, mensaje))
			{
				modal.Show();
				// Only an explicit Yes continues. A null result (dialog closed) cancels the
				// update.
				if (modal.DialogResult != true)
				{
					return;
				}

				DeviceUpdateService.UpdateDevice(Configurator.Device.MAC, updateInfo);
			}
		}

		/// <summary>
		/// Las operaciones solo se pueden aplicar en tiempo real,
		/// no podemos esperar a aplicar los cambios en otro momento
		/// </summary>
		public CambioConfiguracionResult AplicarCambios()
		{
			return CambioConfiguracionResult.SinCambios;
		}

		public bool EsAplicableADispositivo(IConfigurator configurator)
		{
			// En cualquier caso se puede actualizar el dispositivo
			return true;
		}

		/// <summary>
		/// Valid when the file lists this device's model name among its supported models; unlike
		/// Actualizar, this does not consult the update service.
		/// </summary>
		public bool EsArchivoActualizacionValido(string path)
		{
			var fileinfo = UpdateFileHelper.GetUpdateInfoFromFile(path);
			return fileinfo.SupportedModels.Contains(Configurator.Device.ModelName);
		}

		public void RefrescarCambios()
		{
			HasChangesChanged?.Invoke(this, EventArgs.Empty);
		}

		public void Reiniciar()
		{
			IUserDialogService uds = ServiceLocator.Instancia().Resolve<IUserDialogService>();
			string mensaje = ResourceManager.GetString("ConfiguracionDispositivoFrm.MessageBox.PreguntaReset.text");

			using (var modal = uds.GetAskYesNoDialog(Configurator.Device.Name, mensaje))
			{
				// Mostramos y esperamos respuesta
				modal.Show();
				// Same rule as updating: only an explicit Yes continues to the reboot.
				if (modal.DialogResult != true)
				{
					//El usuario no quiso reiniciar
					return;
				}

				// Reiniciamos
				Configurator.RebootDevice();
			}
		}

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

			View.VersionFirmware = Configurator.Device.Version;
			// Shows the version of the first update the service lists, or null when there is none.
			View.NextVersionAvailable = DeviceUpdateService.GetAvailableUpdates(Configurator.Device)
						.Select(info => info.Version)
						.FirstOrDefault();
		}

		// Mapa entre los códigos de modelo y los nombres de carpeta de la actualización.
		public IReadOnlyDictionary<string, string> ModelToFolderMap =
			new Dictionary<string, string>()
			{
				{ "AIP-4010", "emi" },
				{ "AIP-STREAMER", "str" },
				{ "AIP-3010", "rep" },
				{ "AIP-PLAYER", "pla" },
				{ "SONORA-5AIP", "son" },
				{ "AIP-1020", "mic" },
				{ "AIP-SPL", "spl" },
				{ "AIP-GATE", "gate" },
				{ "AIP-IO", "io" }
			};

		/// <summary>
		/// The lookup is exact and case-sensitive on the model name, and unmapped models get an
		/// empty string.
		/// </summary>
		private string CarpetaFirmwarePorTipo(IDevice device)
		{
			if (ModelToFolderMap.ContainsKey(device.ModelName))
				return ModelToFolderMap[device.ModelName];

			return "";
		}

		private void OnConfiguratorChanged()
		{
			CargarDatosEnVista();
		}

		/// <summary>
		/// Runs the full Actualizar flow on the first listed update's path, including the checks
		/// and the confirmation. First throws InvalidOperationException when the service lists no
		/// update.
		/// </summary>
		public void ActualizarSiguienteVersion()
		{
			// Obtenemos la primera actualización disponible.
			var path = DeviceUpdateService.GetAvailableUpdates(Configurator.Device)
									.Select(info => info.Path)
									.First();
			Actualizar(path);
		}
	}
}
