/*
 * Reports a named relay's active state and its configured rest state.
 */
namespace Evbeto.AIP.IO
{
    public interface IRelay
    {
        bool IsActive { get; }
        string Name { get; }
        RelayRestState RestState { get; }
    }
}
