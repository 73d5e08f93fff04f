/*
 * Describes a folder on a device by id, category and name.
 */
namespace Evbeto.AIP
{
    public interface IRemoteFolder
    {
        int Id { get; }
        FileCategory Category { get; }
        string Name { get; }
    }
}
