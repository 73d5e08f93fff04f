/*
 * Data holder for an audio folder: id, category, name and a count of files.
 */
namespace Evbeto.AIP.GateApiClient
{
    public class AudioFolder
    {
        public string Id { get; set; }
        public string Category { get; set; }
        public int FileCount { get; set; }
        public string Name { get; set; }
    }
}
