using System;
using System.Collections;
using System.Windows.Forms;

namespace DortaLix
{
    /// <summary>
    /// Implements the manual sorting of items by columns.
    /// </summary>
    public class ListViewColumnSorter : IComparer
    {
        private int _columnToSort;
        public SortOrder OrderOfSort;
        private CaseInsensitiveComparer ObjectCompare;

        /// <summary>
        /// Clicking a new column always sorts ascending; clicking the same column again switches
        /// between ascending and descending.
        /// </summary>
        public int ColumnToSort { get { return _columnToSort; } set
        {
            if ( value != _columnToSort ) // Clicando en una columna el orden se pone a ascendente siempre
            {
                _columnToSort = value;
                OrderOfSort = SortOrder.Ascending;
            }
            else if ( OrderOfSort != SortOrder.Ascending )
            {
                OrderOfSort = SortOrder.Ascending;
            }
            else
            {
                OrderOfSort = SortOrder.Descending;
            }
        } }


        /// <summary>
        /// Class constructor.  Initializes various elements
        /// </summary>
        public ListViewColumnSorter( ListView lista )
        {
            // Initialize the column to '0'
            _columnToSort = 0;
            // With SortOrder.None, Compare returns 0 for every pair, so nothing is reordered until
            // a column is clicked.
            OrderOfSort = SortOrder.None;
            ObjectCompare = new CaseInsensitiveComparer();

            // Inicializar la lista para que use ListViewColumnSorter como criterio de ordenación
            lista.ListViewItemSorter = this;
            lista.ColumnClick += new ColumnClickEventHandler( _lista_ColumnClick );
        }
        /// <summary>
        /// This constructor does not attach to any ListView; the caller must set ListViewItemSorter
        /// and handle the column clicks.
        /// </summary>
        public ListViewColumnSorter()
        {
            // Initialize the column to '0'
            _columnToSort = 0;
            OrderOfSort = SortOrder.None;
            ObjectCompare = new CaseInsensitiveComparer();
        }

        /// <summary>
        /// This method is inherited from the IComparer interface.  It compares the two objects passed using a case insensitive comparison.
        /// </summary>
        /// <param name="x">First object to be compared</param>
        /// <param name="y">Second object to be compared</param>
        /// <returns>The result of the comparison. "0" if equal, negative if 'x' is less than 'y' and positive if 'x' is greater than 'y'</returns>
        public virtual int Compare( Object x, Object y )
        {
            int compareResult;
            ListViewItem listviewX, listviewY;
            // Cast the objects to be compared to ListViewItem objects
            listviewX = (ListViewItem)x;
            listviewY = (ListViewItem)y;

            // Comparar los subitems correspondientes
            if ( _columnToSort < listviewX.SubItems.Count && _columnToSort < listviewY.SubItems.Count )
            {
                int columnIndex = _columnToSort;
                String itemX = listviewX.SubItems[columnIndex].Text, itemString = listviewY.SubItems[columnIndex].Text;
                compareResult = ObjectCompare.Compare( itemX, itemString );
            }
            else
            {
                // An item that has the column sorts after one that does not, and two items that
                // both lack it compare as equal.
                compareResult = ( _columnToSort < listviewX.SubItems.Count ? 1 : 0 ) - ( _columnToSort < listviewY.SubItems.Count ? 1 : 0 );
            }

            // Calculate correct return value based on object comparison
            switch ( OrderOfSort )
            {
                case SortOrder.Ascending:
                    // Ascending sort is selected, return normal result of compare operation
                    return compareResult;
                case SortOrder.Descending:
                    // Descending sort is selected, return negative result of compare operation
                    return ( -compareResult );
                default:
                    // Return '0' to indicate they are equal
                    return 0;
            }
        }

        //Eventos
        private void _lista_ColumnClick( object sender, ColumnClickEventArgs e )
        {
            ListView lista = (ListView)sender;

            // Determine if clicked column is already the column that is being sorted.
            ColumnToSort = e.Column;

            // Perform the sort with these new sort options.
            lista.Sort();
        }
    }
}
