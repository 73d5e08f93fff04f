/*
 * Runs a device file-manager window over one device file system. The constructor subscribes to the
 * device's Disconnected event, and OnFinalizing removes that subscription. When the device
 * disconnects, the controller shows a message and closes the view. When the view loads, it checks
 * the device's internal memory first. If the memory is fine, it builds the category page
 * controllers and hands them to the view. If not, it reports the memory error and closes.
 */
using AoComponents.Async.Files;
using AoComponents.Controllers.GestorArchivos;
using AoComponents.Services;
using AoComponents.Views;
using TelveRel;
using Evbeto.AIP;
using System;
using System.Collections.Generic;

namespace AoComponents.Controllers
{
    public class GestorArchivosRemotosController : BaseViewController<IGestorArchivosRemotosView>, IGestorArchivosRemotosController
    {
        private IDeviceFileSystem _deviceFileSystem;
        private FileManagerAsyncHelper _fileManagerHelper;

        public GestorArchivosRemotosController(IDeviceFileSystem gestorArchivos)
        {
            _deviceFileSystem = gestorArchivos;
            // From here until OnFinalizing unsubscribes, the device holds a reference to this
            // controller and can trigger Cerrar on it.
            _deviceFileSystem.Disconnected += _gestorArchivos_Desconectado;
            _fileManagerHelper = new FileManagerAsyncHelper(_deviceFileSystem);
        }

        public event EventHandler DisplayNameChanged;

        public string DisplayName
        {
            get
            {
                // The title is formatted with NombreDispositivo, so every read does a fresh
                // repository lookup by MAC.
                return ResourceManager.GetString("gestor_archivos_remotos_titulo_para_dispositivo", NombreDispositivo);
            }
        }

        public string MAC
        {
            get
            {
                return _deviceFileSystem.MAC;
            }
        }

        public string NombreDispositivo
        {
            get
            {
                // The repository is resolved on each read, and Name is read straight off the
                // device found for the current MAC.
                var serviceRepository = IocContainer.Current.Resolve<IRepositorioDispositivos>();
                return serviceRepository.DispositivoByMac(_deviceFileSystem.MAC).Name;
            }
        }

        public void Cerrar()
        {
            View.Close();
        }

        protected void OnDisplayNameChanged(EventArgs e)
        {
            DisplayNameChanged?.Invoke(this, e);
        }

        protected override void OnFinalizing()
        {
            base.OnFinalizing();
            _deviceFileSystem.Disconnected -= _gestorArchivos_Desconectado;
        }

        protected override void OnViewChanged()
        {
            base.OnViewChanged();
        }

        protected override void OnViewLoaded()
        {
            base.OnViewLoaded();
            // The memory check comes before any page is built, so a failing device never gets
            // category pages.
            if (_deviceFileSystem.IsInternalMemoryOk)
            {
                CargarControladoresDeCategorias();
            }
            else
            {
                View.NotificarErrorMemoriaInterna();
                View.Close();
            }
        }

        private void _gestorArchivos_Desconectado(object sender, EventArgs e)
        {
            var dialogos = IocContainer.Current.Resolve<IUserDialogService>();
            // The message title uses the file system's own Name rather than the repository name
            // used by DisplayName.
            dialogos.ShowAsteriskMessage(_deviceFileSystem.Name, ResourceManager.GetString("ConfiguracionDispositivoFrm.messagebox.dispositivoDesconectado.text"));
            Cerrar();
        }

        private void CargarControladoresDeCategorias()
        {
            List<ICategoryPageController> controladores = new List<ICategoryPageController>();
            // The Messages page is always first; only microphone devices add a Logs page and then
            // a folder page with the Unknown category.
            controladores.Add(new ArchivosPageController(_deviceFileSystem, FileCategory.Messages));

            if (_deviceFileSystem.Type == DeviceType.Microphone)
            {
                controladores.Add(new ArchivosPageController(_deviceFileSystem, FileCategory.Logs));
                controladores.Add(new CarpetasArchivosPageController(_deviceFileSystem, FileCategory.Unknown));
            }

            // Assigning the finished list is what hands the pages to the view, so it happens only
            // after all controllers are added.
            View.ControladoresPaginas = controladores;
        }
    }
}
