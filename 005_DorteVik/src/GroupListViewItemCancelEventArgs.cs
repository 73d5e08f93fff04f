namespace DorteVik
{
    /// <summary>
    /// Handler signature for events carrying GroupListViewItemCancelEventArgs and their sender.
    /// </summary>
    public delegate void GroupListViewItemCancelEventHandler(object sender, GroupListViewItemCancelEventArgs e);
}
