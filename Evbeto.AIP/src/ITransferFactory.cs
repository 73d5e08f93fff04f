/*
 * Creates upload, update and download transfers for a device by MAC and raises TransferCreated.
 */
namespace Evbeto.AIP
{
    public interface ITransferFactory
    {
        ITransfer Upload(string mac, string path, FileCategory category, string folder);
        ITransfer Update(string mac, string path);
        ITransfer Download(string mac, int fileId, string targetPath);

        event TransferEventHandler TransferCreated;
    }
}
