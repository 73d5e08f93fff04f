/*
 * Lets a configurator be given the device connection it works through.
 */
namespace Evbeto.AIP.Configurators
{
    public interface IConfigurableConnection
    {
        void SetConnection(IDeviceConnection connection);
    }
}
