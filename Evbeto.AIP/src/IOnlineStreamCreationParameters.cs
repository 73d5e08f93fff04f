/*
 * Adds a location string and online resources to the common stream creation parameters.
 */
namespace Evbeto.AIP
{
    public interface IOnlineStreamCreationParameters : IStreamCreationParameters
    {
        string Location { get; }
        OnlineResource[] Resources { get; }
    }
}
