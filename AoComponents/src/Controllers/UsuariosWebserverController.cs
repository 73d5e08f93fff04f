/*
 * Lets a view list, create and delete the users of a web server configurator. Setting the view
 * loads the server name and its users; create and delete calls mark the view as applying changes
 * and pass straight to the configurator. When the configurator raises UsersChanged, the controller
 * waits 200 ms, then reloads the view on the UI thread and clears the applying flag. The event
 * subscription is removed in OnFinalizing.
 */
using AoComponents.Model;
using AoComponents.Views;
using TelveRel;
using Evbeto.AIP.Configurators;
using System;
using System.Linq;

namespace AoComponents.Controllers
{
    public class UsuariosWebserverController : BaseViewController<IUsuariosWebserverView>, IUsuariosWebserverController
    {
        public bool NecesitaReiniciar { get; private set; }

        private readonly IWebserverConfigurator _configurator;
        /// <summary>
        /// True while CargarDatosEnVista fills the view, so user actions raised by that refresh are
        /// ignored.
        /// </summary>
        private bool _cargandoVista;

        public UsuariosWebserverController(IWebserverConfigurator aipGate)
        {
            _configurator = aipGate;
            _configurator.UsersChanged += _aipGate_UsersChanged;
        }

        private bool HayCambiosEnUsuarios()
        {
            var comparador = new UsuarioWebComparer();
            return !_configurator.Users.Select(UsuarioWeb.From).All(orig => View.Usuarios.Contains(orig, comparador));
        }

        public void NuevoUsuario(string usuario, string password)
        {
            if (_cargandoVista) return;
            // Stays true until UsersChanged arrives and the delayed reload clears it.
            View.AplicandoCambios = true;
            _configurator.CreateUser(usuario, password);
        }

        public void CambiarPassword(string usuario, string password)
        {
            if (_cargandoVista) return;
        }

        public void BorrarUsuario(string usuario)
        {
            if (_cargandoVista) return;
            View.AplicandoCambios = true;
            _configurator.DeleteUser(usuario);
        }

        protected override void OnViewChanged()
        {
            base.OnViewChanged();
            // Setting the view triggers the first load, and a null view is skipped.
            if (View != null) CargarDatosEnVista();
        }

        private void CargarDatosEnVista()
        {
            _cargandoVista = true;

            View.NombreWebserver = _configurator.Device.Name;
            // The users are handed over as a lazy query over the configurator's current list.
            View.Usuarios = _configurator.Users.Select(UsuarioWeb.From);

            _cargandoVista = false;
        }

        protected override void OnFinalizing()
        {
            base.OnFinalizing();
            _configurator.UsersChanged -= _aipGate_UsersChanged;
        }

        private void _aipGate_UsersChanged(object sender, EventArgs e)
        {
            // The reload waits 200 ms and then runs on the UI thread, since the event may arrive
            // on another thread.
            Helpers.TaskExtensions.ContinueOnUI(System.Threading.Tasks.Task.Delay(200), _ =>
            {
                CargarDatosEnVista();
                View.AplicandoCambios = false;
                NecesitaReiniciar = false;
            });
        }


    }
}
