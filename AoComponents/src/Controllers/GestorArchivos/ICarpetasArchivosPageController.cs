using AoComponents.Controllers.ListaSucesos;
using AoComponents.Helpers;
using TelveRel;
using Evbeto.AIP;
using Evbeto.AIP.Configurators;
using System.Threading.Tasks;

namespace AoComponents.Controllers.GestorArchivos
{
    /// <summary>
    /// File manager page organised by folders on the device.
    /// </summary>
    public interface ICarpetasArchivosPageController : ICategoryPageController, IHaveDisplayName
    {
        /// <summary>
        /// Borra el archivo presentado
        /// </summary>
        Task<ResultWithTimeout<bool>> BorrarArchivo(string folderName, string fileName);

        /// <summary>
        /// Downloads a file from the given folder to a local path.
        /// </summary>
        void DescargarArchivo(string folderName, string fileName, string targetPath);

        /// <summary>
        /// Envía el archivo indicado a la carpeta indicada
        /// </summary>
        void EnviarArchivo(string folderName, string sourcePath);

        /// <summary>
        /// Crea una carpeta en el recurso
        /// </summary>
        void CrearCarpeta(string name);
        /// <summary>
        /// Renomabra la carpeta
        /// </summary>
        /// <param name="oldName">Nombre antiguo</param>
        /// <param name="newName">Nombre nuevo</param>
        void RenombrarCarpeta(string oldName, string newName);

        /// <summary>
        /// Elimina la carpeta indicada
        /// </summary>
        /// <param name="folderName"></param>
        void BorrarCarpeta(string folderName);

        /// <summary>
        /// Informa si existe el nombre de la carpeta.
        /// </summary>
        bool ExisteNombreCarpeta(string text);

        /// <summary>
        /// Informa si es un nombre válido para las carpetas
        /// </summary>
        bool EsNombreValidoParaCarpeta(string nombre);
    }
}
