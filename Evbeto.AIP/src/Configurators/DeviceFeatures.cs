namespace Evbeto.AIP.Configurators
{
    /// <summary>
    /// Optional features queried through IConfigurator.HasSupport.
    /// </summary>
    public enum DeviceFeatures
    {
        ButtonRGB, // El botón ON OFF es del color indicado

        // El boton ON-OFF se puede usar para provocar un VACCUM o un arranque normal
        // (arrancará usando la configuración guardada en memoria)
        BootMode
    }
}
