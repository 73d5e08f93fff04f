/*
 * Decides whether a given transfer should be queued.
 */
namespace Evbeto.AIP
{
    public interface ITransferDirector
    {
        bool ShouldBeQueued(ITransfer transfer);
    }
}
