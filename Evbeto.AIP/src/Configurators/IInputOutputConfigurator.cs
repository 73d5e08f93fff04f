namespace Evbeto.AIP.Configurators
{
    /// <summary>
    /// Configurator of input/output devices (AIP-IO); it adds nothing to IConfigurator yet.
    /// </summary>
    public interface IInputOutputConfigurator : IConfigurator
    {
    }
}
