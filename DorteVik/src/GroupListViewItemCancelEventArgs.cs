using System.ComponentModel;

namespace DorteVik
{
    /// <summary>
    /// Handler signature for events carrying GroupListViewItemCancelEventArgs and their sender.
    /// </summary>
    public delegate void GroupListViewItemCancelEventHandler(object sender, GroupListViewItemCancelEventArgs e);

    /// <summary>
    /// An item about to be shown in the list; setting Cancel hides it.
    /// </summary>
    public class GroupListViewItemCancelEventArgs : CancelEventArgs
    {
        public GroupListViewItemCancelEventArgs(GroupListViewItem item)
        {
            Item = item;
        }

        public GroupListViewItem Item { get; }
    }
}
