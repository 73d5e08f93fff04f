namespace AoComponents.Views.ListaDispositivos.Extensions
{
    /// <summary>
    /// How a control is shown: visible, visible but disabled, or hidden.
    /// </summary>
    public enum ControlVisibility
    {
        Visible,
        Disabled,
        Hidden
    }
}
