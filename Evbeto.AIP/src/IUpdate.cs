/*
 * Tracks one device's update: its MAC, its state with a change event, and its transfer.
 */
namespace Evbeto.AIP
{
    public interface IUpdate
    {
        string Mac { get; }
        UpdateState State { get; }

        event System.EventHandler StateChanged;

        ITransfer Transfer { get; }
    }
}
