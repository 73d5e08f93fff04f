/*
 * Adds the initial track paths to the common stream creation parameters.
 */
namespace Evbeto.AIP
{
    public interface ILocalFilesStreamCreationParameters : IStreamCreationParameters
    {
        string[] InitialTracks { get; }
    }
}
