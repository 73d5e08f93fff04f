/*
 * Edits a web server device's authentication and SSL settings and tracks user changes made in a
 * separate dialog. Only IWebserverConfigurator instances are accepted. Setting one subscribes to
 * its configuration observable, so the view reloads on the UI thread whenever the device reports a
 * change. Edits count only while the server reports ready. Applying sends the web configuration,
 * clears the user-change flag and asks whether to restart the service, and the subscription is
 * disposed when the configurator is replaced or the controller finalizes.
 */
using TelveRel.Disposables;
using TelveRel.Localization;
using Evbeto.AIP;
using Evbeto.AIP.Configurators;
using Evbeto.AIP.Web;
using TelveRel;
using System;
using AoComponents.Views.Pages.ConfiguracionDispositivo;
using AoComponents.Reactive;
using AoComponents.Reactive.AIP;

namespace AoComponents.Controllers.ConfiguracionDispositivo
{
	public class WebserverController
			: BaseViewController<IWebserverView>,
			IWebserverController
	{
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
				// The cast throws InvalidCastException for any configurator that isn't an
				// IWebserverConfigurator.
				_configurator = (IWebserverConfigurator)value;
				OnConfiguratorChanged();
			}
		}

		public string DisplayName
		{
			get
			{
				return "Webserver";
			}
		}

		/// <summary>
		/// Nothing counts as a change until the web server reports ready; after that, a difference
		/// in Auth or SSL, or a pending user change, does.
		/// </summary>
		public bool HasChanges
		{
			get
			{
				return View.WebserverReady
					&& (View.Auth != _configurator.AuthEnabled
							|| View.SSL != _configurator.SSLEnabled
							|| _usuariosCambiaron);
			}
		}

		public IStringResources StringResources
		{
			get
			{
				return IocContainer.Current.Resolve<IStringResources>();
			}
		}

		/// <summary>
		/// Always returns Aplicados. Declining the restart leaves the change applied but the
		/// service not restarted.
		/// </summary>
		public CambioConfiguracionResult AplicarCambios()
		{
			bool configurationChanged = false;

			// Cambios de web.
			if (HasChanges)
			{
				// HasChanges is also true when only users changed, so the current Auth and SSL are
				// resent in that case too.
				var configuration = new WebConfiguration()
				{
					AuthEnabled = View.Auth,
					SSLEnabled = View.SSL
				};

				_configurator.SetWebConfiguration(configuration);
				configurationChanged = true;
			}

			// Cambios de usuarios.
			if(HasChanges || _usuariosCambiaron)
			{
				_usuariosCambiaron = false;
				configurationChanged = true;
			}

			// Averiguamos si el servidor tiene que reiniciar por el cambio.
			if (configurationChanged && PreguntarReiniciarPorCambio())
			{
				_configurator.RestartService();
			}

			return CambioConfiguracionResult.Aplicados;
		}

		/// <summary>
		/// The user dialog is modal, so NecesitaReiniciar is read only after it closes; only then
		/// is the user change marked pending and HasChangesChanged raised.
		/// </summary>
		public void EditarUsuarios()
		{
			var subController = new UsuariosWebserverController(_configurator);
			var dialogNavigator = IocContainer.Current.Resolve<IDialogNavigator>();

			using (var modal = dialogNavigator.InflateModal(subController))
			{
				modal.Show();
			}

			// Averiguamos si el servidor tiene que reiniciar por el cambio.
			if(subController.NecesitaReiniciar)
			{
				_usuariosCambiaron = true;
				RefrescarCambios();
            }
		}

		public bool EsAplicableADispositivo(IConfigurator configurator)
		{
			// Only web server devices get this page.
			return configurator.Device.Type == DeviceType.WebServer;
		}

		public void RefrescarCambios()
		{
			HasChangesChanged?.Invoke(this, EventArgs.Empty);
		}

		public void ReiniciarServicio()
		{
			if(PreguntarForzarReinicio())
			{
				_configurator.RestartService();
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

			View.WebserverReady = _configurator.WebserverReady;
			// SSL and Auth are copied only while the server is ready; otherwise the view keeps its
			// previous values.
			if (_configurator.WebserverReady)
			{
				View.SSL = _configurator.SSLEnabled;
				View.Auth = _configurator.AuthEnabled;
			}
		}

		private void OnConfiguratorChanged()
		{
			// Desuscribimos de lo anterior.
			_disposables.Dispose();

			// Observar cambios en la configuración.
			_configurator.WebserverConfigurationObservable()
				.SubscribeOnUI(_ =>
				{
					CargarDatosEnVista();
				})
				.DisposeWith(_disposables);


			CargarDatosEnVista();
		}

		private bool PreguntarForzarReinicio()
		{
			return PreguntarYesNoAlUsuario(
				StringResources.GetString("webservercontroller.rebootserver.forzar.text"));
		}

		private bool PreguntarReiniciarPorCambio()
		{
			return PreguntarYesNoAlUsuario(
				StringResources.GetString("webservercontroller.rebootserver.cambio.text"));
		}

		/// <summary>
		/// True only for an explicit Yes; closing the dialog counts as No. The result is read
		/// before the dialog is disposed.
		/// </summary>
		private bool PreguntarYesNoAlUsuario(string texto)
		{
			var dialogService = IocContainer.Current.Resolve<IUserDialogService>();

			string titulo = StringResources.GetString("webservercontroller.rebootserver.text");
			bool? dialogResult;
						using (var dialog = dialogService.GetAskYesNoDialog(Configurator.Device.Name, texto))
			{
				dialog.Show();
				dialogResult = dialog.DialogResult;
			}
			return dialogResult == true;
		}

		protected override void OnFinalizing()
		{
			base.OnFinalizing();
			// Disposing the subscription stops configuration updates from reloading the view once
			// the controller finalizes.
			_disposables.Dispose();
		}

		#region Private fields.
		private IWebserverConfigurator _configurator;
		private bool _usuariosCambiaron;
		private readonly DisposableCollection _disposables = new DisposableCollection();
		#endregion
	}
}
