namespace AoComponents.UI.Legacy
{
    /// <summary>
    /// A window that reloads its texts when the interface language changes.
    /// </summary>
    public interface ICulturizable
    {
        void CargarIdiomaActual();
    }
}
