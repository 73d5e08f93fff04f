/*
 * Controls a remote operation with start, pause and cancel commands.
 */
namespace Evbeto.AIP
{
    public interface IRemoteOperation
    {
        void Start();
        void Pause();
        void Cancel();
    }
}
