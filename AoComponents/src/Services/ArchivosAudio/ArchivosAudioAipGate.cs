/*
 * Lists and picks audio files held on a remote device's file system, turning each remote entry
 * into an ArchivoAudio. Every query goes through GetFilteredFiles, which fetches all files from
 * the client and keeps those matching CategoryFilter when one is set. The public methods then map
 * the result and, in one overload, keep only the requested ids. SeleccionarArchivoAsync builds on
 * the full list, narrows it by usage and shows a list dialog, returning the chosen file or null on
 * cancel. Category names map to usage flags through a fixed table, and unknown categories map to
 * Nada.
 */
using Evbeto.AIP;
using Evbeto.AIP.GateApiClient;
using Evbeto.AIP.Services.Player;
using System;
using System.Windows.Forms;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using AoComponents.Model;
using AoComponents.UI.Dialogs;

namespace AoComponents.Services.ArchivosAudio
{

  public class ArchivosAudioAipGate : IArchivosAudioProvider
  {
    private readonly IFileSystemClient _client;

    public ArchivosAudioAipGate(IFileSystemClient filesystemClient)
    {
      _client = filesystemClient;
    }

    public string CategoryFilter { get; set; }
    public bool EsAudioLocal { get; }

    private const string BGM_CATEGORY = "bgm";
    private const string MESSAGES_CATEGORY = "messages";
    private const string EVENTS_CATEGORY = "events";

    /// <summary>
    /// Only these three category strings are recognised, and the lookup is case-sensitive because
    /// the dictionary uses the default string comparer.
    /// </summary>
    private static Dictionary<string, UsoArchivoAudio> MapCategoryUsosArchivoAudio =
      new Dictionary<string, UsoArchivoAudio>
      {
        { BGM_CATEGORY, UsoArchivoAudio.MusicaFondo },
        { MESSAGES_CATEGORY, UsoArchivoAudio.Mensajes },
        { EVENTS_CATEGORY, UsoArchivoAudio.Eventos }
      };

    /// <summary>
    /// Files come back in the order the client lists them, not the order of ids. Ids with no match
    /// are dropped, so an empty array yields an empty collection.
    /// </summary>
    public async Task<IReadOnlyCollection<ArchivoAudio>> GetArchivosAudioAsync(params string[] ids)
    {
      var archivos =
        from f in await GetFilteredFiles().ConfigureAwait(false)
        where ids.Contains(f.Id)
        select CrearArchivoDesdeRemoto(f);
      return new ReadOnlyCollection<ArchivoAudio>(archivos.ToArray());
    }

    public async Task<IReadOnlyCollection<ArchivoAudio>> GetArchivosAudioAsync()
    {
      var archivos = (from f in await GetFilteredFiles().ConfigureAwait(false)
                      select CrearArchivoDesdeRemoto(f)).ToArray();
      return new ReadOnlyCollection<ArchivoAudio>(archivos);
    }

    public async Task<ArchivoAudio> SeleccionarArchivoAsync(string selectedId, string title, UsoArchivoAudio usoArchivo)
    {
      // The whole list is fetched, mapped and filtered before the dialog opens, so the dialog only
      // offers files whose usage passes the filter for usoArchivo.
      var itemsList = (await GetArchivosAudioAsync())
        .Where(GetFiltroUsoArchivo(usoArchivo))
        .Select(file =>
          new Seleccionable<ArchivoAudio>(file, DescribeAudioAudio)).ToList();

      using (var d = new ListaSeleccionDialog())
      {
        d.Titulo = title;
        d.Items = itemsList;

        if (d.ShowDialog() != DialogResult.OK)
          return null;

        // SelectedItem is cast back to the wrapper built above to recover the ArchivoAudio it
        // carries.
        return (d.SelectedItem as Seleccionable<ArchivoAudio>).Data;
      }
    }

    private static Func<ArchivoAudio, bool> GetFiltroUsoArchivo(UsoArchivoAudio uso)
    {
      if (uso == UsoArchivoAudio.Todo || uso == UsoArchivoAudio.Nada) return v => true;

      return archivo => archivo.Usos.HasFlag(uso);
    }

    /// <summary>
    /// Wraps an item so the dialog lists it by the text from the supplied function rather than by
    /// the item's own ToString.
    /// </summary>
    private class Seleccionable<T>
    {
      private readonly Func<T, string> _toStringFunc;
      public T Data { get; }

      public Seleccionable(T data, Func<T, string> toStringFunc)
      {
        Data = data;
        _toStringFunc = toStringFunc;
      }

      public override string ToString()
      {
        return _toStringFunc(Data);
      }
    }

    private static string DescribeAudioAudio(ArchivoAudio archivo)
    {
      return archivo.Nombre;
    }

    private ArchivoAudio CrearArchivoDesdeRemoto(AudioFile file)
    {
      // Path joins category and name; for example, category bgm and name intro.mp3 give
      // bgm/intro.mp3.
      return new ArchivoAudio
      {
        Id = file.Id,
        Nombre = file.Name,
        Path = $"{file.Category}/{file.Name}",
        Usos = ToUsoArchivoAudio(file.Category),
        Duracion = file.Duration
      };
    }

    private UsoArchivoAudio ToUsoArchivoAudio(string category)
    {
      if (MapCategoryUsosArchivoAudio.ContainsKey(category))
      {
        return MapCategoryUsosArchivoAudio [ category ];
      }

      return UsoArchivoAudio.Nada;
    }

    private bool FilterByCategoryIfCan(AudioFile file)
    {
      // A null or empty filter lets every file through; otherwise the category must equal the
      // filter exactly.
      return string.IsNullOrEmpty(CategoryFilter) || file.Category == CategoryFilter;
    }

    private async Task<IEnumerable<AudioFile>> GetFilteredFiles()
    {
      return (await _client.GetAllFiles().ConfigureAwait(false))
        .Where(FilterByCategoryIfCan);
    }
  }

}
