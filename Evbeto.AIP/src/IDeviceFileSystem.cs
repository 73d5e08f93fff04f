/*
 * Manages files and folders stored on a device. Files are addressed by integer id for deletion and
 * download, while folders are addressed by name and FileCategory. Uploads and downloads return
 * ITransfer objects that track progress and state.
 */
using System.Collections.Generic;

namespace Evbeto.AIP
{
    public interface IDeviceFileSystem : IDevice, IDeviceAware
    {
        IEnumerable<IRemoteFile> Files { get; }
        IEnumerable<IRemoteFolder> Folders { get; }
        bool IsInternalMemoryOk { get; }

        void Delete(int fileId);

        ITransfer Upload(string path, FileCategory category, string folder);
        ITransfer Download(int fileId, string pathDestino);
        void CreateFolder(string name, FileCategory category);
        void RenameFolder(string name, string newName, FileCategory category);
        void DeleteFolder(string name, FileCategory category);

        event RemoteFileEventHandler FileDeleted;
        event RemoteFileEventHandler FileDeletionFailed;
        event System.EventHandler FilesUpdated;

        event System.EventHandler Disconnected;
    }
}
