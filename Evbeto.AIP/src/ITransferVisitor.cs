/*
 * Visitor with one method per transfer kind: audio upload, update upload and audio download.
 */
namespace Evbeto.AIP
{
    public interface ITransferVisitor
    {
        void VisitAudioUpload(string originPath, string target);
        void VisitUpdateUpload(string originPath, string version);
        void VisitAudioDownload(string origin, string targetPath);
    }
}
