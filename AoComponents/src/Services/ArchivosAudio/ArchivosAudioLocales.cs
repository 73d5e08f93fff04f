/*
 * Provides audio files from the local disk, using the file path as both Id and Path and reading
 * each duration on a background task. GetArchivosAudioAsync skips paths that do not exist and
 * builds the remaining files concurrently. SeleccionarArchivoAsync shows an open-file dialog
 * preset to the current path. Every local file is marked usable for all purposes.
 */
using AoComponents.Model;
using System.Linq;
using System.Windows.Forms;
using Evbeto.AIP;
using Evbeto.AIP.Services.Player;
using System.IO;
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace AoComponents.Services.ArchivosAudio
{

  public class ArchivosAudioLocales : IArchivosAudioProvider
  {
    public bool EsAudioLocal { get; } = true;

    public Task<IReadOnlyCollection<ArchivoAudio>> GetArchivosAudioAsync(params string[] pathsLocales)
    {
      // Results keep the order of the existing paths. If any duration read fails, t.Result
      // rethrows the failure wrapped in an AggregateException.
      return Task.WhenAll(
        from path in pathsLocales where File.Exists(path) select CrearArchivoDesdePathAsync(path))
        .ContinueWith<IReadOnlyCollection<ArchivoAudio>>(t => new ReadOnlyCollection<ArchivoAudio>(t.Result));
    }

    public async Task<ArchivoAudio> SeleccionarArchivoAsync(string selectedId, string title, UsoArchivoAudio a)
    {
      var selected = selectedId;
      using (var dialog = CrearDialogoSeleccionAudio(title, selected))
      {
        if (dialog.ShowDialog() != DialogResult.OK)
          return null;

        // The dialog is still open at this point, so the using block disposes it only after the
        // file has been built.
        return await CrearArchivoDesdePathAsync(dialog.FileName);
      }
    }

    private async Task<ArchivoAudio> CrearArchivoDesdePathAsync(string path)
    {
      var archivo = new ArchivoAudio
      {
        Id = path,
        Nombre = Path.GetFileNameWithoutExtension(path),
        Path = path,
        Usos = UsoArchivoAudio.Todo,
        Duracion = await GetDuracionAsync(path)
      };

      return archivo;
    }

    private OpenFileDialog CrearDialogoSeleccionAudio(string caption, string selected)
    {
      var dialog = new OpenFileDialog
      {
        Title = caption,
        Multiselect = false,
        Filter = "MP3|*.mp3|Wave|*.wav|OGG|*.ogg",
        FileName = selected
      };
      return dialog;
    }

    public Task<TimeSpan> GetDuracionAsync(string path)
    {
      // The value from MetaReader.DuracionAudio is read as seconds and converted to a TimeSpan on
      // a thread-pool task.
      return Task.Factory.StartNew<TimeSpan>(() => TimeSpan.FromSeconds(MetaReader.DuracionAudio(path)));
    }
  }
}
