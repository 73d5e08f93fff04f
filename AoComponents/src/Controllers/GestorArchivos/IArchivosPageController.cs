/*
 * File page controller that works on files by name. It can download a file into a directory, send
 * a local path, and delete a file, which yields a ResultWithTimeout<bool>.
 */
using AoComponents.Controllers.ListaSucesos;
using AoComponents.Helpers;
using TelveRel;
using Evbeto.AIP;
using Evbeto.AIP.Configurators;
using System.Threading.Tasks;

namespace AoComponents.Controllers.GestorArchivos
{
    public interface IArchivosPageController : ICategoryPageController, IHaveDisplayName
    {
        void DescargarArchivoADirectorio(string nombre, string directorioDestino);

        void EnviarArchivo(string path);

        Task<ResultWithTimeout<bool>> BorrarArchivo(string archivo);
    }
}
