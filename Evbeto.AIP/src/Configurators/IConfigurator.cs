namespace Evbeto.AIP.Configurators
{
    /// <summary>
    /// Settings every device configurator shares; optional features are queried through HasSupport.
    /// </summary>
    public interface IConfigurator : IDeviceAware, IHaveSupport<DeviceFeatures>
    {
        INetworkConfiguration Network { get; }

        void SetName(string name);
        void SetNetwork(INetworkConfiguration network);

        void RebootDevice();

        ButtonColor ButtonOnOffColor { get; }
        void SetButtonOnOffColor(ButtonColor color);

        // Define el comportamiento que el dispositivo tendrá cuando arranque en frio o reinicie (hacer un VACCUM o recuperar la configuración guardada en memoria)
        DeviceBootMode BootMode { get; }

        /// <summary>
        /// Only meaningful when HasSupport(DeviceFeatures.BootMode) is true.
        /// </summary>
        void SetBootMode(DeviceBootMode mode);

        /// <summary>
        /// Groups several settings changes into one Transaction.
        /// </summary>
        Transaction BeginTransaction();
    }
}
