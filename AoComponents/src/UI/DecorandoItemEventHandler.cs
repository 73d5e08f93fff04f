namespace AoComponents.UI
{
    /// <summary>
    /// Asks the handler how to mark an item of a list.
    /// </summary>
    public delegate void DecorandoItemEventHandler<T>(object sender, DecorandoItemEventArgs<T> e);
}
