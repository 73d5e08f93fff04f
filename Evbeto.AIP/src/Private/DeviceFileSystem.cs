/*
 * Lists a device's files and folders through the link. Each entry gets a small integer id, keyed
 * by category, folder and name, that stays fixed for the life of this instance. Listing entries
 * with no name become folders and the rest become files. Delete and Download look a file up by id
 * in a fresh listing. Uploads and downloads are queued on the registry's transfer list together
 * with a visitor callback. Deletion results and file changes are reported through events raised
 * through the registry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Evbeto.AIP.Private
{
    /// <summary>
    /// The files a device keeps, by category and folder. Each file and folder keeps its id while the
    /// file system is in use.
    /// </summary>
    internal class DeviceFileSystem : DeviceComponent, IDeviceFileSystem
    {
        /// <summary>
        /// Maps an entry key to its id. Ids are handed out as 1, 2, 3 in the order keys are first
        /// seen and are never removed, so an id is never given to a second entry.
        /// </summary>
        private readonly Dictionary<string, int> _ids = new Dictionary<string, int>();

        public DeviceFileSystem(DeviceRegistry registry, DeviceStatus device) : base(registry, device)
        {
        }

        public string MAC => Status.MAC;
        public string Name => Status.Name;
        public DeviceType Type => Status.Type;
        public string ModelName => Status.ModelName;
        public bool IsConnected => Status.IsConnected;
        public Version Version => Status.Version;

        public event RemoteFileEventHandler FileDeleted;
        public event RemoteFileEventHandler FileDeletionFailed;
        public event EventHandler FilesUpdated;
        public event EventHandler Disconnected;

        public IEnumerable<IRemoteFile> Files => Entries().OfType<IRemoteFile>().ToArray();

        public IEnumerable<IRemoteFolder> Folders => Entries().OfType<IRemoteFolder>().ToArray();

        public bool IsInternalMemoryOk => Get("InternalMemoryOk", true);

        private IEnumerable<object> Entries()
        {
            // Every listing is fetched again from the link, and each entry's id comes from its
            // key.
            return Link.ListFiles(Mac).Select(entry => entry.Name == null ? (object)new RemoteFolder(IdOf(entry), entry)
                                                                           : new RemoteFile(IdOf(entry), entry));
        }

        private int IdOf(RemoteEntry entry)
        {
            // For example, a file "a.wav" in folder "x" gives "{category}/x/a.wav". A folder's
            // null name leaves the key ending in a slash.
            var key = $"{entry.Category}/{entry.Folder}/{entry.Name}";
            lock (_ids)
            {
                // Because no key is ever removed, Count + 1 is always an unused id.
                if (!_ids.TryGetValue(key, out var id)) _ids[key] = id = _ids.Count + 1;
                return id;
            }
        }

        internal override void Disconnect()
        {
            // Disconnected is raised before the base class raises DeviceDisconnected.
            Registry.Raise(() => Disconnected?.Invoke(this, EventArgs.Empty));
            base.Disconnect();
        }

        internal void OnFilesChanged()
        {
            Registry.Raise(() => FilesUpdated?.Invoke(this, EventArgs.Empty));
        }

        /// <summary>
        /// FileDeleted, or FileDeletionFailed for a file the device doesn't have or can't delete.
        /// </summary>
        public void Delete(int fileId)
        {
            // Files only yields RemoteFile objects, so the cast holds. The lookup runs against a
            // fresh listing.
            var file = Files.Cast<RemoteFile>().FirstOrDefault(f => f.Id == fileId);
            try
            {
                if (file == null) throw new RemoteFileNotFoundException();
                Link.Delete(Mac, file.Entry);
                Registry.Raise(() => FileDeleted?.Invoke(this, new RemoteFileEventArgs(file)));
            }
            catch (Exception e) when (e is RemoteFileNotFoundException || e is IOException)
            {
                // For an unknown id, the failure event carries a placeholder file with the
                // requested id and an empty entry. Exceptions other than these two types propagate
                // to the caller.
                var failed = (IRemoteFile)file ?? new RemoteFile(fileId, new RemoteEntry());
                Registry.Raise(() => FileDeletionFailed?.Invoke(this, new RemoteFileEventArgs(failed)));
            }
        }

        public ITransfer Upload(string path, FileCategory category, string folder)
        {
            // A null folder becomes "", so for the path C:\audio\bell.wav the visitor receives
            // Path.Combine("", "bell.wav"), which is "bell.wav".
            var remote = new RemoteEntry { Category = category, Folder = folder ?? "", Name = Path.GetFileName(path) };
            return Registry.Transfers.Add(Mac, remote.Name, path, remote, true,
                                          v => v.VisitAudioUpload(path, Path.Combine(remote.Folder, remote.Name)));
        }

        public ITransfer Download(int fileId, string pathDestino)
        {
            // Unlike Delete, an unknown id throws here instead of raising an event.
            var file = Files.Cast<RemoteFile>().FirstOrDefault(f => f.Id == fileId) ?? throw new RemoteFileNotFoundException();
            return Registry.Transfers.Add(Mac, file.Name, pathDestino, file.Entry, false,
                                          v => v.VisitAudioDownload(Path.Combine(file.Folder, file.Name), pathDestino));
        }

        public void CreateFolder(string name, FileCategory category)
        {
            // Folder operations pass an entry with only Category and Folder set, the same shape
            // the listing treats as a folder.
            Link.CreateFolder(Mac, new RemoteEntry { Category = category, Folder = name });
        }

        public void RenameFolder(string name, string newName, FileCategory category)
        {
            Link.RenameFolder(Mac, new RemoteEntry { Category = category, Folder = name }, newName);
        }

        public void DeleteFolder(string name, FileCategory category)
        {
            // Folders are deleted through the same link call as files, using an entry with no
            // name.
            Link.Delete(Mac, new RemoteEntry { Category = category, Folder = name });
        }

        private class RemoteFile : IRemoteFile
        {
            public RemoteFile(int id, RemoteEntry entry)
            {
                Id = id;
                Entry = entry;
            }

            public RemoteEntry Entry { get; }
            public int Id { get; }
            public string Name => Entry.Name;
            public FileCategory Category => Entry.Category;
            public string Folder => Entry.Folder;
        }

        private class RemoteFolder : IRemoteFolder
        {
            public RemoteFolder(int id, RemoteEntry entry)
            {
                Id = id;
                Category = entry.Category;
                Name = entry.Folder;
            }

            public int Id { get; }
            public FileCategory Category { get; }
            public string Name { get; }
        }
    }
}
