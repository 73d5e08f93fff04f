/*
 * Controls the editor view of a button device: the constructor builds one module controller for
 * each module the device reports, sharing the same file-system access. It listens for the device's
 * Disconnected event and, when it fires, shows a message with the device name and closes the view.
 * The subscription is removed when the view closes.
 */
using AoComponents.Views;
using TelveRel;
using Evbeto.AIP;
using System;
using System.Collections.Generic;

namespace AoComponents.Controllers
{
    /// <summary>
    /// Controlador de la vista del editor del dispositivo de botones AIP-1020
    /// </summary>
    public class EditorAip1020Controller : BaseViewController<IEditorAip1020View>, IEditorAip1020Controller
    {
        public IList<IModuloBotonesAip1020Controller> Modulos { get; } = new List<IModuloBotonesAip1020Controller>();

        private readonly IDeviceWithButtons _dispositivoBotones;
        private readonly IDeviceFileSystem _gestorArchivos;

        public EditorAip1020Controller(IDeviceWithButtons dispositivoBotones, IDeviceFileSystem gestorArchivos)
        {
            _dispositivoBotones = dispositivoBotones;
            _gestorArchivos = gestorArchivos;
            dispositivoBotones.Disconnected += DispositivoBotones_Desconectado;
            // Modules are read once, when the controller is built; later changes to the device's
            // module list are not picked up.
            CargarModulos();
        }

        public void Cerrar()
        {
            View.Close();
        }

        protected override void OnViewChanged()
        {
            base.OnViewChanged();
        }

        protected override void OnViewClosed()
        {
            base.OnViewClosed();
            _dispositivoBotones.Disconnected -= DispositivoBotones_Desconectado;
        }

        private void DispositivoBotones_Desconectado(object sender, EventArgs e)
        {
            // The dialog service is resolved from the global container at the moment of
            // disconnection.
            var userDialog = IocContainer.Current.Resolve<IUserDialogService>();
            userDialog.ShowAsteriskMessage(_dispositivoBotones.Name, ResourceManager.GetString("ConfiguracionDispositivoFrm.messagebox.dispositivoDesconectado.text"));
            Cerrar();
        }

        private void CargarModulos()
        {
            foreach (var mod in _dispositivoBotones.Modules)
            {
                var modBot = new ModuloBotonesAip1020Controller(mod, _gestorArchivos);
                Modulos.Add(modBot);
            }
        }
    }
}
