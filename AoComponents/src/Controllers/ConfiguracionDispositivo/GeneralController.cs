/*
 * Edits a device's general options through a view: front-control locks and their key, last-channel
 * recovery, screensaver delay, on/off button colour and boot mode. When a configurator is set or
 * the view loads, OpcionesGeneralesHelper reads the supported options into a ViewFieldsBackend
 * snapshot, which is then copied to the view and serves as the baseline for HasChanges.
 * RefrescarCambios works out whether a lock key is required, validates it and raises
 * HasChangesChanged. AplicarCambios writes the supported options to the configurator and makes the
 * view the new baseline.
 */
using System;
using System.Text;
using Evbeto.AIP;
using Evbeto.AIP.Configurators;
using AoComponents.Data;
using AoComponents.Helpers;

namespace AoComponents.Controllers.ConfiguracionDispositivo
{
	public class GeneralController
			: TelveRel.BaseViewController<Views.Pages.ConfiguracionDispositivo.IGeneralView>,
			IGeneralController
	{

		#region IConfiguracionPage members.
		public string DisplayName
		{
			get { return ResourceManager.GetString("ConfiguracionDispositivoFrm._tabGeneral.text"); }
		}

		public event EventHandler DisplayNameChanged;

		protected void OnDisplayNameChanged(EventArgs e)
		{
			DisplayNameChanged?.Invoke(this, e);
		}

		/// <summary>
		/// Compares the view with the backend snapshot field by field; the Soporta flags are not
		/// compared. The backend key is always empty after loading, so typing any key, such as
		/// "1234", counts as a change on its own.
		/// </summary>
		public bool HasChanges
		{
			get
			{
				return !(View.HayBloqueoCanal == _backend.HayBloqueoCanal
					&& View.HayBloqueoMenu == _backend.HayBloqueoMenu
					&& View.HayBloqueoVolumen == _backend.HayBloqueoVolumen
					&& View.ClaveBloqueo == _backend.ClaveBloqueo
					&& View.RecuperacionUltimoCanal == _backend.RecuperacionUltimoCanal
					&& View.TiempoApagadoPantalla == _backend.TiempoApagadoPantalla
					&& View.ColorBotonOnOff == _backend.ColorBotonOnOff
					&& View.ModoArranque == _backend.ModoArranque);
			}
		}

		public event EventHandler HasChangesChanged;
		public event EventHandler HasErrorsChanged;

		public IConfigurator Configurator
		{
			get { return _opcionesHelper?.Configurator; }
			// Wraps the configurator in a new helper and throws InvalidOperationException when it
			// offers no general option, so only accepted configurators reach OnConfiguratorChanged
			// and the load.
			set
			{
				_opcionesHelper = new OpcionesGeneralesHelper(value);
				if (!_opcionesHelper.HasAnyGeneralOption)
				{
					throw new InvalidOperationException("Estas opciones solo estan disponibles para los reproductores");
				}

				OnConfiguratorChanged();
			}
		}

		/// <summary>
		/// HasErrorsChanged fires only when the value actually flips.
		/// </summary>
		public bool HasErrors
		{
			get { return _hasErrors; }
			set
			{
				if (_hasErrors == value)
				{
					return;
				}

				_hasErrors = value;
				HasErrorsChanged?.Invoke(this, EventArgs.Empty);
			}
		}
		#endregion

		private void OnConfiguratorChanged()
		{
			// Reads the last stored lock key from application settings, falling back to "0000"
			// when none is stored, before the device data is loaded.
			_claveBloqueo = ServiceLocator.Instancia().Resolve<AoComponents.Services.IApplicationSettings>()
				.GetString(APPSTORAGEKEY_ULTIMA_CLAVE_BLOQUEO, "0000");

			CargarDatosEnBackendYVista();
		}

		/// <summary>
		/// Builds a fresh snapshot each time, so options the device lacks keep a false Soporta flag
		/// and default values. It runs from both the Configurator setter and OnViewLoaded and does
		/// nothing until both a view and a configurator exist.
		/// </summary>
		private void CargarDatosEnBackendYVista()
		{
			if(View == null
				|| Configurator==null)
			{
				return;
			}

			_backend = new ViewFieldsBackend();
			// Recuperar último canal.
			var dispConfigurator = Configurator as IPlayerConfigurator;
			if(dispConfigurator!=null)
			{
				_backend.RecuperacionUltimoCanal = dispConfigurator.RecoverLastAudioStream;
				// Every player configurator offers last-channel recovery, with no feature check.
				_backend.SoportaRecuperarUltimoCanal = true;
			}

			FrontControlLocks locks;
			if(_opcionesHelper.TryGetFrontControlsLocks(out locks))
			{
				_backend.SoportaBotonesFrontales = true;
				_backend.HayBloqueoCanal = locks.ChangeChannel;
				_backend.HayBloqueoMenu = locks.OpenMenu;
				_backend.HayBloqueoVolumen = locks.ChangeVolume;
				// The device's key is not read back, so the baseline key is always empty.
				_backend.ClaveBloqueo = "";
			}

			ScreensaverDelay screensaverDelay;
			if (_opcionesHelper.TryGetScreensaverDelay(out screensaverDelay))
			{
				_backend.SoportaPantalla = true;
				_backend.TiempoApagadoPantalla = screensaverDelay;
			}

			ButtonColor buttonColor;
			if(_opcionesHelper.TryGetButtonOnOffColor(out buttonColor))
			{
				_backend.SoportaColorBotonOnOff = true;
				_backend.ColorBotonOnOff = buttonColor;
			}

			DeviceBootMode bootMode;
			if(_opcionesHelper.TryGetBootMode(out bootMode))
			{
				_backend.SoportaModoArranque = true;
				_backend.ModoArranque = bootMode;
			}

			CargarBackendEnVista();
		}

		/// <summary>
		/// Copies every snapshot field except ClaveBloqueo into the view; the view's key is left as
		/// it is.
		/// </summary>
		private void CargarBackendEnVista()
		{
			View.SoportaRecuperarUltimoCanal = _backend.SoportaRecuperarUltimoCanal;
			View.RecuperacionUltimoCanal = _backend.RecuperacionUltimoCanal;
			View.SoportaBotonesFrontales = _backend.SoportaBotonesFrontales;
			View.HayBloqueoCanal = _backend.HayBloqueoCanal;
			View.HayBloqueoMenu = _backend.HayBloqueoMenu;
			View.HayBloqueoVolumen = _backend.HayBloqueoVolumen;
			View.SoportaPantalla = _backend.SoportaPantalla;
			View.TiempoApagadoPantalla = _backend.TiempoApagadoPantalla;
			View.SoportaColorBotonOnOff = _backend.SoportaColorBotonOnOff;
			View.ColorBotonOnOff = _backend.ColorBotonOnOff;
			View.SoportaModoArranque = _backend.SoportaModoArranque;
			View.ModoArranque = _backend.ModoArranque;
		}

		/// <summary>
		/// Makes the current view the new baseline after applying. ClaveBloqueo is not copied, so
		/// the backend key stays empty.
		/// </summary>
		private void CargarVistaEnBackend()
		{
			_backend.SoportaRecuperarUltimoCanal = View.SoportaRecuperarUltimoCanal;
			_backend.RecuperacionUltimoCanal = View.RecuperacionUltimoCanal;
			_backend.SoportaBotonesFrontales = View.SoportaBotonesFrontales;
			_backend.HayBloqueoCanal = View.HayBloqueoCanal;
			_backend.HayBloqueoMenu = View.HayBloqueoMenu;
			_backend.HayBloqueoVolumen = View.HayBloqueoVolumen;
			_backend.SoportaPantalla = View.SoportaPantalla;
			_backend.TiempoApagadoPantalla = View.TiempoApagadoPantalla;
			_backend.SoportaColorBotonOnOff = View.SoportaColorBotonOnOff;
			_backend.ColorBotonOnOff = View.ColorBotonOnOff;
			_backend.SoportaModoArranque = View.SoportaModoArranque;
			_backend.ModoArranque = View.ModoArranque;
		}

		/// <summary>
		/// Returns SinCambios without touching the device when HasChanges is false. Player-only
		/// settings go only to an IPlayerConfigurator. Colour and boot mode go to any configurator,
		/// each guarded by its Soporta flag in the view. Afterwards the view becomes the baseline,
		/// and RefrescarCambios recomputes the key requirement and errors and raises
		/// HasChangesChanged.
		/// </summary>
		public CambioConfiguracionResult AplicarCambios()
		{
			if(!HasChanges)
			{
				return CambioConfiguracionResult.SinCambios;
			}

			IConfigurator configurator = _opcionesHelper.Configurator;

			var playerConfigurator = configurator as IPlayerConfigurator;
			if(playerConfigurator!=null)
			{
				AplicarCambiosRecuperacionUltimoCanal(playerConfigurator);
				AplicarCambiosBloqueosFrontal(playerConfigurator);
				AplicarCambiosPantalla(playerConfigurator);
			}

			AplicarCambiosColorBotonOnOff(configurator);
			AplicarCambiosModoArranque(configurator);

			CargarVistaEnBackend();
			RefrescarCambios();

			return CambioConfiguracionResult.Aplicados;
		}

		private void AplicarCambiosModoArranque(IConfigurator configurator)
		{
			if (View.SoportaModoArranque)
			{
				configurator.SetBootMode(View.ModoArranque);
			}
		}

		private void AplicarCambiosColorBotonOnOff(IConfigurator configurator)
		{
			if (View.SoportaColorBotonOnOff)
			{
				configurator.SetButtonOnOffColor(View.ColorBotonOnOff);
			}
		}

		/// <summary>
		/// Sent on every apply to a player, whether or not this value changed.
		/// </summary>
		private void AplicarCambiosRecuperacionUltimoCanal(IPlayerConfigurator playerConfigurator)
		{
			playerConfigurator.SetRecoverLastAudioStream(View.RecuperacionUltimoCanal);
		}

		private void AplicarCambiosPantalla(IPlayerConfigurator playerConfigurator)
		{
			if (View.SoportaPantalla)
			{
				playerConfigurator.SetScreenSaver(View.TiempoApagadoPantalla);
			}
		}

		/// <summary>
		/// With no lock ticked, the locks are cleared. Otherwise locks and key are sent only when
		/// the ticked set differs from the loaded one. Example: if only Canal was loaded and the
		/// view ticks Canal and Menu, both are sent with the view's key. If Canal is still the only
		/// lock ticked, nothing is sent, even when the key was edited.
		/// </summary>
		private void AplicarCambiosBloqueosFrontal(IPlayerConfigurator playerConfigurator)
		{
			if(!View.SoportaBotonesFrontales)
			{
				return;
			}

			if(!HayAlgunBloqueoEnVista)
			{
				playerConfigurator.ClearFrontControlLocks();
			}
			else if(HayCambiosBloqueosEnVista)
			{
				var keyLock = Keylock.FromString(View.ClaveBloqueo);
				var locks = new FrontControlLocks()
				{
					OpenMenu = View.HayBloqueoMenu,
					ChangeChannel = View.HayBloqueoCanal,
					ChangeVolume = View.HayBloqueoVolumen
				};
				playerConfigurator.SetFrontControlLocks(keyLock, locks);
			}
		}

		protected override void OnViewLoaded()
		{
			base.OnViewActivated();

			CargarDatosEnBackendYVista();
		}

		/// <summary>
		/// Uses a throwaway helper, so checking a device leaves this controller's state untouched.
		/// </summary>
		public bool EsAplicableADispositivo(IConfigurator configurator)
		{
			var helper = new OpcionesGeneralesHelper(configurator);
			return helper.HasAnyGeneralOption;
		}

		public void RefrescarCambios()
		{
			ActualizarOpcionesBloqueoFrontal();
			ComprobarErrores();
			HasChangesChanged?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// A key is required only when at least one lock is ticked and the ticked set differs from
		/// the baseline. Clearing all locks, or leaving them as loaded, needs no key.
		/// </summary>
		private void ActualizarOpcionesBloqueoFrontal()
		{
			View.DebeIntroducirClaveBloqueo = HayAlgunBloqueoEnVista
					&& HayCambiosBloqueosEnVista;
		}

		private bool HayAlgunBloqueoEnVista
		{
			get
			{
				return View.SoportaBotonesFrontales
					&& (View.HayBloqueoCanal || View.HayBloqueoMenu || View.HayBloqueoVolumen);
			}
		}

		/// <summary>
		/// Compares only the three lock flags, not the key.
		/// </summary>
		private bool HayCambiosBloqueosEnVista
		{
			get
			{
				return View.SoportaBotonesFrontales
					&& (View.HayBloqueoCanal != _backend.HayBloqueoCanal
						|| View.HayBloqueoMenu != _backend.HayBloqueoMenu
						|| View.HayBloqueoVolumen != _backend.HayBloqueoVolumen);
			}
		}

		/// <summary>
		/// Key errors apply only while DebeIntroducirClaveBloqueo is set, so
		/// ActualizarOpcionesBloqueoFrontal must run first, as it does in RefrescarCambios. An
		/// empty key collects both the empty and the incomplete error, "12" collects only the
		/// incomplete one, and four or more characters pass.
		/// </summary>
		private void ComprobarErrores()
		{
			var descriptor = new ErrorDescriptorBuilder(ResourceManager);
			// Da los mensajes de error en el idioma indicado.
			if(View.DebeIntroducirClaveBloqueo)
			{
				if(string.IsNullOrEmpty(View.ClaveBloqueo))
				{
					descriptor.AddError("ClaveBloqueo", "configuraciondispositivofrm.clavebloqueovacia.error");
				}
				if (View.ClaveBloqueo.Length < CLAVE_BLOQUEO_LENGTH)
				{
					descriptor.AddError("ClaveBloqueo", "configuraciondispositivofrm.claveblonocompleta.error");
				}
			}

			// HasErrors follows the built descriptor and raises HasErrorsChanged when it flips.
			View.Errores = descriptor.Build();
			HasErrors = View.Errores.HasErrors;
		}

		#region Private fields.
		private string _claveBloqueo;
		private const string APPSTORAGEKEY_ULTIMA_CLAVE_BLOQUEO = "ConfiguracionDispositivoDialog_ultima_clave_bloqueo";
		/// <summary>
		/// Minimum key length checked by ComprobarErrores.
		/// </summary>
		private const int CLAVE_BLOQUEO_LENGTH = 4;
		private OpcionesGeneralesHelper _opcionesHelper;
		private bool _hasErrors;
		#endregion

		#region Backend classes.
		/// <summary>
		/// Snapshot of the device values last loaded or applied; the Soporta flags record which
		/// options the device offers.
		/// </summary>
		class ViewFieldsBackend
		{
			public bool SoportaBotonesFrontales;
			public bool HayBloqueoMenu;
			public bool HayBloqueoCanal;
			public bool HayBloqueoVolumen;
			public string ClaveBloqueo = "";
			public bool SoportaRecuperarUltimoCanal;
			public bool RecuperacionUltimoCanal;
			public bool SoportaPantalla;
			public ScreensaverDelay TiempoApagadoPantalla;
			public bool SoportaColorBotonOnOff;
			public ButtonColor ColorBotonOnOff;
			public bool SoportaModoArranque;
			public DeviceBootMode ModoArranque;
		}

		private ViewFieldsBackend _backend = new ViewFieldsBackend();
		#endregion
	}
}
