/*
 * Describes a file on a device: its integer id, name, category and folder name.
 */
namespace Evbeto.AIP
{
    public interface IRemoteFile
    {
        int Id { get; }
        string Name { get; }
        FileCategory Category { get; }
        string Folder { get; }
    }
}
