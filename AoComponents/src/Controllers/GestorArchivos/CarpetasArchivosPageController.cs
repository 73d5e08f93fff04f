/*
 * Presents a device's remote folders and files for one file category, and forwards folder and file
 * operations to the device file system. Folder and file operations are limited to that category.
 * The page view is refreshed from the file system's Folders and Files whenever a view is attached
 * and whenever the file system raises FilesUpdated. The FilesUpdated subscription made in the
 * constructor is released in OnFinalizing. Files are located by category, folder name and file
 * name together.
 */
using AoComponents.Async.Files;
using AoComponents.Controllers;
using AoComponents.Helpers;
using AoComponents.Model;
using AoComponents.Views.Pages.GestorArchivos;
using TelveRel;
using Evbeto.AIP;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace AoComponents.Controllers.GestorArchivos
{
    public class CarpetasArchivosPageController : BaseViewController<ICarpetasArchivosPage>, ICarpetasArchivosPageController, ICategoryPageController, IHaveDisplayName
    {
        private readonly FileManagerAsyncHelper _asyncHelper;
        private readonly FileCategory _category;
        private readonly IDeviceFileSystem _deviceFileSystem;
        /// <summary>
        /// Used by EsNombreValidoParaCarpeta, which requires the whole trimmed name to consist of
        /// one or more characters from this class.
        /// </summary>
        private readonly Regex _regexValidacionCarpeta = new Regex("^[a-zA-z0-9_]+$");

        public CarpetasArchivosPageController(IDeviceFileSystem deviceFileSystem, FileCategory categoryFilter)
        {
            _deviceFileSystem = deviceFileSystem;
            _category = categoryFilter;
            _asyncHelper = new FileManagerAsyncHelper(_deviceFileSystem);

            // Fixed at construction from the category; the property has no setter.
            DisplayName = _category.NameForCategory();

            _deviceFileSystem.FilesUpdated += _deviceFileSystem_FilesUpdated;
        }

        public event EventHandler DisplayNameChanged;

        public string DisplayName { get; }

        public Task<ResultWithTimeout<bool>> BorrarArchivo(string folderName, string fileName)
        {
            var remoteFile = GetRemoteFile(folderName, fileName);
            // Throws if the file is not found exactly once. The delete result is awaited through
            // the async helper with a timeout of 2000.
            return _asyncHelper.DeleteFile(remoteFile.Id, 2000);
        }

        public void BorrarCarpeta(string folderName)
        {
            _deviceFileSystem.DeleteFolder(folderName, _category);
        }

        public void CrearCarpeta(string name)
        {
            // Names are trimmed before creation, matching how EsNombreValidoParaCarpeta and
            // ExisteNombreCarpeta test them.
            _deviceFileSystem.CreateFolder(name.Trim(), _category);
        }

        public void DescargarArchivo(string folderName, string fileName, string targetPath)
        {
            var archivo = GetRemoteFile(folderName, fileName);

            // An existing directory as the target means "save inside it under the remote name";
            // any other path is used as the full destination file path.
            if (System.IO.Directory.Exists(targetPath))
            {
                targetPath = System.IO.Path.Combine(targetPath, fileName);
            }

            _deviceFileSystem.Download(archivo.Id, targetPath);
        }

        public void EnviarArchivo(string folderName, string sourcePath)
        {
            _deviceFileSystem.Upload(sourcePath, _category, folderName);
        }

        public bool EsNombreValidoParaCarpeta(string nombre)
        {
            return _regexValidacionCarpeta.IsMatch(nombre.Trim());
        }

        public bool ExisteNombreCarpeta(string nombre)
        {
            nombre = nombre.Trim();
            // Compares against folders of every category, not only this page's category, and the
            // comparison is exact and case-sensitive.
            return _deviceFileSystem.Folders.Any(folder => folder.Name == nombre);
        }

        public void RenombrarCarpeta(string oldName, string newName)
        {
            _deviceFileSystem.RenameFolder(oldName, newName, _category);
        }

        protected void OnDisplayNameChanged(EventArgs e)
        {
            DisplayNameChanged?.Invoke(this, e);
        }

        protected override void OnFinalizing()
        {
            base.OnFinalizing();

            _deviceFileSystem.FilesUpdated -= _deviceFileSystem_FilesUpdated;
        }

        protected override void OnViewChanged()
        {
            base.OnViewChanged();

            if (View != null)
            {
                CargarArchivosEnVista();
            }
        }

        private void _deviceFileSystem_FilesUpdated(object sender, EventArgs e)
        {
            if (View != null)
            {
                CargarArchivosEnVista();
            }
        }

        /// <summary>
        /// Rebuilds the whole list each time: for each folder in this category, it takes the names
        /// of the same-category files whose Folder equals the folder name. Files in folders not
        /// listed are not shown.
        /// </summary>
        private void CargarArchivosEnVista()
        {
            var carpetas = new System.Collections.Generic.List<RemoteFolder>();

            foreach (var folder in _deviceFileSystem.Folders.Where(f => f.Category == _category))
            {
                var archivos = _deviceFileSystem.Files
                    .Where(file => file.Category == _category)
                    .Where(file => file.Folder == folder.Name)
                    .Select(file => file.Name);

                carpetas.Add(new RemoteFolder(folder.Name, archivos.ToArray()));
            }

            View.CargarCarpetas(carpetas);
        }

        private IRemoteFile GetRemoteFile(string folderName, string fileName)
        {
            // Single throws both when no file matches and when several do.
            return _deviceFileSystem.Files
                .Where(f => f.Category == _category)
                .Where(f => f.Folder == folderName)
                .Where(f => f.Name == fileName)
                .Single();
        }
    }
}
