/*
 * Lists the files found in a given folder as strings.
 */
using System.Collections.Generic;

namespace AoComponents.Services
{
    public interface IFileSystem
    {
        IEnumerable<string> GetFilesInFolder(string folder);
    }
}
