/*
 * Describes the local server: an editable network name with its change event, the local MAC and
 * the connection settings.
 */
namespace Evbeto.AIP
{
    public interface IServer
    {
        string NetworkName { get; set; }
        string LocalMAC { get; }

        IServerConnectionConfiguration Connection { get; }

        event System.EventHandler NetworkNameChanged;
    }
}
