/*
 * Data holder for an audio file: ids, category, name, a TimeSpan duration, an integer size, and
 * its folder by name and by id.
 */
using System;

namespace Evbeto.AIP.GateApiClient
{
    public class AudioFile
    {
        public string Id { get; set; }
        public string Category { get; set; }
        public string Name { get; set; }
        public TimeSpan Duration { get; set; }
        public int Size { get; set; }
        public string Folder { get; set; }
        public string FolderId { get; set; }
    }
}
