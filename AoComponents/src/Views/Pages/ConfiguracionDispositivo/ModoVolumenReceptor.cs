namespace AoComponents.Views.Pages.ConfiguracionDispositivo
{
    /// <summary>
    /// How a receiver sets its volumes: one general volume, one per action, or automatically from
    /// a linked sound-level meter.
    /// </summary>
    public enum ModoVolumenReceptor
    {
        SoloGeneral,
        PorAcciones,
        AutomaticoPorSpl
    }
}
