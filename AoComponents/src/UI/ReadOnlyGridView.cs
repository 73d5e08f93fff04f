using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

namespace AoComponents.UI
{
    /// <summary>
    /// A readonly grid control
    /// </summary>
    public class ReadonlyGridView : SimpleGridView
    {
        /// <summary>
        /// Ctor.
        /// </summary>
        public ReadonlyGridView()
        {
            // Set in the constructor so the grid starts read-only. Code may still set ReadOnly to
            // false afterwards.
            ReadOnly = true;
        }

    }
}
