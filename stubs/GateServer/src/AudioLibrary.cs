// STAND-IN (AIP-GATE server, see GateServer.cs): the gate's audio files, read from a folder laid
// out as category/folder/file (e.g. bgm/rock/song.wav), with WAV lengths taken from the header.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;

namespace Stubs.Gate
{
    public class AudioLibrary
    {
        public AudioLibrary(string folder)
        {
            Folder = folder;
        }

        public string Folder { get; }

        /// <summary>
        /// The gate's file system is ready once its folder exists; until then the file endpoints
        /// answer 423.
        /// </summary>
        public bool Ready => Directory.Exists(Folder);

        /// <summary>
        /// Reads the folder as it is now. Ids are the paths below it: "category/folder" for a folder,
        /// "category/folder/file" for a file.
        /// </summary>
        internal IList<FolderEntry> Scan()
        {
            if (!Ready) { throw new GateError(423, "the file system is not ready"); }
            var folders = new List<FolderEntry>();
            foreach (var category in Directory.GetDirectories(Folder).OrderBy(d => d, StringComparer.Ordinal))
            {
                foreach (var directory in Directory.GetDirectories(category).OrderBy(d => d, StringComparer.Ordinal))
                {
                    var folder = new FolderEntry(Path.GetFileName(category), Path.GetFileName(directory));
                    foreach (var path in Directory.GetFiles(directory).OrderBy(f => f, StringComparer.Ordinal))
                    {
                        folder.Files.Add(new FileEntry(folder, Path.GetFileName(path), new FileInfo(path).Length, WavSeconds(path)));
                    }
                    folders.Add(folder);
                }
            }
            return folders;
        }

        /// <summary>
        /// Length of a RIFF/WAVE file: the data chunk's size over the fmt chunk's byte rate; 0 for
        /// anything else.
        /// </summary>
        public static double WavSeconds(string path)
        {
            using (var reader = new BinaryReader(File.OpenRead(path)))
            {
                var stream = reader.BaseStream;
                if (stream.Length < 12 || Tag(reader) != "RIFF") { return 0; }
                reader.ReadUInt32();
                if (Tag(reader) != "WAVE") { return 0; }
                uint byteRate = 0;
                while (stream.Position + 8 <= stream.Length)
                {
                    var tag = Tag(reader);
                    var size = reader.ReadUInt32();
                    var next = stream.Position + size + (size & 1);
                    if (tag == "fmt " && size >= 12)
                    {
                        reader.ReadBytes(8);
                        byteRate = reader.ReadUInt32();
                    }
                    if (tag == "data") { return byteRate > 0 ? size / (double)byteRate : 0; }
                    stream.Position = next;
                }
                return 0;
            }
        }

        private static string Tag(BinaryReader reader) => Encoding.ASCII.GetString(reader.ReadBytes(4));

        internal class FolderEntry
        {
            public FolderEntry(string category, string name)
            {
                Category = category;
                Name = name;
                Id = category + "/" + name;
            }

            public string Id { get; }
            public string Category { get; }
            public string Name { get; }
            public List<FileEntry> Files { get; } = new List<FileEntry>();

            public JObject ToJson() => new JObject
            {
                ["id"] = Id,
                ["category"] = Category,
                ["file_count"] = Files.Count,
                ["name"] = Name,
            };
        }

        internal class FileEntry
        {
            public FileEntry(FolderEntry folder, string name, long size, double seconds)
            {
                Folder = folder;
                Name = name;
                Size = size;
                Seconds = seconds;
                Id = folder.Id + "/" + name;
            }

            public string Id { get; }
            public FolderEntry Folder { get; }
            public string Name { get; }
            public long Size { get; }
            public double Seconds { get; }

            /// <summary>
            /// Durations travel as whole seconds.
            /// </summary>
            public JObject ToJson() => new JObject
            {
                ["id"] = Id,
                ["category"] = Folder.Category,
                ["name"] = Name,
                ["duration"] = (long)Math.Round(Seconds),
                ["size"] = Size,
                ["folder"] = Folder.Name,
                ["folder_id"] = Folder.Id,
            };
        }
    }
}
