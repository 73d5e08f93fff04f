/*
 * Lists files under a fixed root directory, joining the root with a relative folder name. A
 * missing folder gives an empty result instead of an exception, and whether subfolders are
 * searched is fixed when the object is built.
 */
using System.Collections.Generic;
using System.IO;

namespace AoComponents.Services.OS
{
    public class VirtualFileSystem : IFileSystem
    {
        public string RootDirectory { get; }

        readonly bool _includeSubfolder;
        public VirtualFileSystem(string rootDirectory, bool includeSubfolder)
        {
            RootDirectory = rootDirectory;
            _includeSubfolder = includeSubfolder;
        }

        public IEnumerable<string> GetFilesInFolder(string folder)
        {
            // Path.Combine returns folder alone when folder is an absolute path, so the root only
            // applies to relative names.
            var fullFolderPath = Path.Combine(RootDirectory, folder);
            if (!Directory.Exists(fullFolderPath))
                return new string[0];

            SearchOption searchOpt = _includeSubfolder ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly;
            // Returns full paths for every file, because the pattern "*" matches all names.
            return Directory.GetFiles(fullFolderPath, "*", searchOpt);
        }
    }
}
