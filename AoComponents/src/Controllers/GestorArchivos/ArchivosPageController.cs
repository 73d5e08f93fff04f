/*
 * Lists the names of device files in one category and one folder on a page view, and deletes,
 * downloads or uploads files by name. The list is rebuilt from DeviceFileSystem.Files whenever a
 * view is attached, the device's file list changes, or FolderFilter changes. The FilesUpdated
 * subscription made in the constructor is removed in OnFinalizing.
 */
using AoComponents.Async.Files;
using AoComponents.Helpers.PrefabDialogs;
using AoComponents.Views.Pages.GestorArchivos;
using TelveRel;
using Evbeto.AIP;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace AoComponents.Controllers.GestorArchivos
{
    public class ArchivosPageController : BaseViewController<IArchivosPage>, IArchivosPageController
    {
        private readonly FileManagerAsyncHelper _fileManagerHelper;
        /// <summary>
        /// The default empty string means the list shows only files whose Folder is empty, until a
        /// folder is set.
        /// </summary>
        private string _folderFilter = "";

        public ArchivosPageController(IDeviceFileSystem deviceFileSystem, FileCategory categoryFilter)
        {
            CategoryFilter = categoryFilter;
            DeviceFileSystem = deviceFileSystem;
            DeviceFileSystem.FilesUpdated += _deviceFileSystem_FilesUpdated;
            _fileManagerHelper = new FileManagerAsyncHelper(deviceFileSystem);
            DisplayName = CategoryFilter.NameForCategory();
        }

        public event EventHandler DisplayNameChanged;

        public FileCategory CategoryFilter { get; }

        public IDeviceFileSystem DeviceFileSystem { get; }

        public string DisplayName { get; }

        public string FolderFilter
        {
            get { return _folderFilter; }
            set
            {
                // Setting the same value does nothing, which avoids a needless reload of the list.
                if (this._folderFilter == value)
                    return;

                _folderFilter = value;
                OnFolderFilterChanged();
            }
        }

        public Task<Helpers.ResultWithTimeout<bool>> BorrarArchivo(string filename)
        {
            IRemoteFile file = GetFileFromName(filename);
            // The file id and 2000 are passed to the helper as the timeout argument; the result
            // reports whether the delete finished within it.
            return _fileManagerHelper.DeleteFile(file.Id, 2000);
        }

        public void DescargarArchivoADirectorio(string filename, string directorioDestino)
        {
            var file = GetFileFromName(filename);
            // The local copy keeps the remote file's name inside the chosen directory.
            var destinationPath = System.IO.Path.Combine(directorioDestino, file.Name);
            DeviceFileSystem.Download(file.Id, destinationPath);
        }

        public void EnviarArchivo(string path)
        {
            // The file is uploaded with an empty folder argument, so it goes outside any folder
            // filter a user may have set.
            DeviceFileSystem.Upload(path, CategoryFilter, "");
        }

        protected void OnDisplayNameChanged(EventArgs e)
        {
            DisplayNameChanged?.Invoke(this, e);
        }

        protected override void OnFinalizing()
        {
            base.OnFinalizing();
            DeviceFileSystem.FilesUpdated -= _deviceFileSystem_FilesUpdated;
        }

        protected override void OnViewChanged()
        {
            base.OnViewChanged();
            if (View != null)
                CargarArchivosEnVista();
        }

        private void _deviceFileSystem_FilesUpdated(object sender, EventArgs e)
        {
            // The event can fire when no view is attached; reloading then would dereference a null
            // View.
            if (View == null)
                return;

            CargarArchivosEnVista();
        }

        private void CargarArchivosEnVista()
        {
            var filenames = DeviceFileSystem.Files
                            .Where(file => file.Category == CategoryFilter)
                            .Where(file => file.Folder == FolderFilter)
                            .Select(file => file.Name);
            View.CargarListaArchivos(filenames);
        }

        private IRemoteFile GetFileFromName(string filename)
        {
            // The lookup matches on category and name but ignores FolderFilter. When folders hold
            // files with the same name, the first match wins, and First throws if none matches.
            return DeviceFileSystem.Files
                .Where(f => f.Category == CategoryFilter)
                .First(f => f.Name == filename);
        }

        private void OnFolderFilterChanged()
        {
            if (View == null)
                return;

            CargarArchivosEnVista();
        }
    }
}
