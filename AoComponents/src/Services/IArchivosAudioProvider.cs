/*
 * Looks up ArchivoAudio items by any number of ids and runs a selection from a preselected id,
 * title and usage, both asynchronously. EsAudioLocal flags local audio.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using AoComponents.Model;

namespace AoComponents.Services
{
    public interface IArchivosAudioProvider
    {
        bool EsAudioLocal { get; }
        Task<IReadOnlyCollection<ArchivoAudio>> GetArchivosAudioAsync(params string[] ids);
        Task<ArchivoAudio> SeleccionarArchivoAsync(string selectedId, string title, UsoArchivoAudio usoArchivo);
    }
}
