/*
 * Starts a repeating onTick callback at a given interval, and stops it.
 */
namespace AoComponents.Services.Timing
{
    public interface ITickSource
    {
        void Start(int interval, System.Action onTick);
        void Stop();
    }
}
