using System.Collections;
using System.Windows.Forms;


namespace AoComponents.UI
{
    /// <summary>
    /// This class is an implementation of the 'IComparer' interface.
    /// </summary>
    public class ListViewColumnSorter : IComparer
    {
        /// <summary>
        /// Case insensitive comparer object
        /// </summary>
        private CaseInsensitiveComparer objectCompare;

        private int _columnToSort;

        /// <summary>
        /// Specifies the column to be sorted
        /// </summary>
        public int ColumnToSort
        {
            get { return _columnToSort; }
            set
            {
                if (value != _columnToSort)
                {
                    _columnToSort = value;
                    // Picking a new column always restarts at Ascending.
                    OrderOfSort = SortOrder.Ascending;
                }
                else
                {
                    // Clicking the same column again toggles the order. From None, the first click
                    // gives Descending, because only Ascending flips to Descending and anything
                    // else becomes Ascending.
                    if (OrderOfSort != SortOrder.Ascending)
                    {
                        OrderOfSort = SortOrder.Ascending;
                    }
                    else
                    {
                        OrderOfSort = SortOrder.Descending;
                    }
                }
            }
        }
        
        /// <summary>
        /// Specifies the order in which to sort (i.e. 'Ascending').
        /// </summary>
        public SortOrder OrderOfSort
        {
            get;
            set;
        }

        /// <summary>
        /// Class constructor.  Initializes various elements
        /// </summary>
        public ListViewColumnSorter()
        {
            // Initialize the column to '0'
            _columnToSort = 0;

            // Initialize the sort order to 'none'
            OrderOfSort = SortOrder.None;

            // Initialize the CaseInsensitiveComparer object
            objectCompare = new CaseInsensitiveComparer();
        }

        /// <summary>
        /// Class constructor. Initializes various elements
        /// </summary>
        /// <param name="lista">Listview to set as column sotter</param>
        public ListViewColumnSorter(ListView lista)
        {
            // Initialize the column to '0'
            _columnToSort = 0;

            // Initialize the sort order to 'none'
            OrderOfSort = SortOrder.None;

            // Initialize the CaseInsensitiveComparer object
            objectCompare = new CaseInsensitiveComparer();

            // The list view keeps a reference to this sorter and calls Compare while sorting.
            lista.ListViewItemSorter = this;

            // The handler is attached here and never detached, so the list holds this sorter for
            // as long as it lives.
            lista.ColumnClick += _lista_ColumnClick;
        }

        /// <summary>
        /// This method is inherited from the IComparer interface.  It compares the two objects passed using a case insensitive comparison.
        /// </summary>
        /// <param name="x">First object to be compared</param>
        /// <param name="y">Second object to be compared</param>
        /// <returns>The result of the comparison. "0" if equal, negative if 'x' is less than 'y' and positive if 'x' is greater than 'y'</returns>
        public int Compare(object x, object y)
        {
            int compareResult;
            ListViewItem listviewX, listviewY;

            // Cast the objects to be compared to ListViewItem objects
            listviewX = (ListViewItem)x;
            listviewY = (ListViewItem)y;

            // An item may have fewer subitems than the sorted column. Such items are checked here,
            // before indexing, to avoid an out-of-range exception.
            bool cX = ColumnToSort < listviewX.SubItems.Count;
            bool cY = ColumnToSort < listviewY.SubItems.Count;

            // Compare the two items
            if (cX && cY)
            {
                string t1 = listviewX.SubItems[ColumnToSort].Text;
                string t2 = listviewY.SubItems[ColumnToSort].Text;
                compareResult = objectCompare.Compare(t1, t2);
            }
            else if (!cX)
            {
                // An item missing the column sorts before one that has it. Two items both missing
                // it compare equal, so the order stays consistent for the sort.
                compareResult = cY ? -1 : 0;
            }
            else
            {
                compareResult = 1;
            }

            // Calculate correct return value based on object comparison
            if (OrderOfSort == SortOrder.Ascending)
            {
                // Ascending sort is selected, return normal result of compare operation
                return compareResult;
            }

            // Descending is done by negating the ascending result, so items missing the column
            // move to the end.
            if (OrderOfSort == SortOrder.Descending)
            {
                // Descending sort is selected, return negative result of compare operation
                return -compareResult;
            }

            // Return '0' to indicate they are equal
            return 0;
        }

        private void _lista_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            ListView lista = (ListView)sender;
            // Setting ColumnToSort also updates OrderOfSort, so this assignment decides both the
            // column and the direction before Sort runs.
            ColumnToSort = e.Column;
            // Perform the sort with these new sort options.
            lista.Sort();
        }
    }
}
