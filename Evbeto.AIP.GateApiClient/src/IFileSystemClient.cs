/*
 * Lists audio files and audio folders as separate read-only collections.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Evbeto.AIP.GateApiClient
{
  public interface IFileSystemClient
  {
    Task<IReadOnlyCollection<AudioFile>> GetAllFiles();
    Task<IReadOnlyCollection<AudioFolder>> GetAllFolders();
  }
}
