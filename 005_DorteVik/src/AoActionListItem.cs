namespace DorteVik
{
    /// <summary>
    /// Ways an action container can open; Nignuna is the zero default.
    /// </summary>
    public enum ActionContainerDespliegue
    {
        Nignuna,
        Click,
        DobleClick,
        RatonEncima
    }
    public enum ActionListItemAction
    {
        Added,
        Removed,
        Click
    }
    public delegate void ActionListItemEventHandler(object sender, ActionListItemEventArgs e);
}
