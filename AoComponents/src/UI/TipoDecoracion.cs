namespace AoComponents.UI
{
    /// <summary>
    /// The mark shown beside an item of a list.
    /// </summary>
    public enum TipoDecoracion
    {
        Nada,
        Advertencia,
        Error
    }
}
