/*
 * Adds reading and setting an SPL device's gain to general device settings.
 */
namespace Evbeto.AIP.Configurators
{
    public interface ISplConfigurator : IConfigurator, IConfigurableConnection
    {
        int Gain { get; }

        void SetGain(int gain);
    }
}
