/*
 * Reads the audio file and folder listings from the gate API through the connection held by
 * ApiClient. Each method fetches one paged response and returns it as a read-only collection. A
 * locked-resource failure is rethrown with a file-system-specific message, so callers can tell
 * that the file system is still unavailable.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Evbeto.AIP.GateApiClient
{
    public class FileSystemClient : ApiClient, IFileSystemClient
    {
        /// <summary>
        /// Message carried by the exception that both listing methods rethrow.
        /// </summary>
        private const string FilesystemLockedExceptionMessage = "File system is not ready yet";
        
        public FileSystemClient(IApiConnection connection) : base(connection)
        {
        }

        public async Task<IReadOnlyCollection<AudioFile>> GetAllFiles()
        {
            try
            {
                var results = await Connection.Get<PagedResponse<AudioFile>>(ApiUrls.Files()).ConfigureAwait(false);
                return results.AsReadOnlyCollection();
            }
            catch (ResourceLockedException)
            {
                throw new ResourceLockedException(FilesystemLockedExceptionMessage);
            }
        }

        public async Task<IReadOnlyCollection<AudioFolder>> GetAllFolders()
        {
            try
            {
                var results = await Connection.Get<PagedResponse<AudioFolder>>(ApiUrls.Folders()).ConfigureAwait(false);
                return results.AsReadOnlyCollection();
            }
            catch (ResourceLockedException)
            {
                throw new ResourceLockedException(FilesystemLockedExceptionMessage);
            }
        }
    }
}
