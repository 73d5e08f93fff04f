/*
 * Lists the relay reasons of one I/O board under a localized module title, rebuilding the list box
 * from a relay-index dictionary on every change.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using AoComponents.UI;

namespace AoComponents.Views.ListaDispositivos.Details
{
    public partial class InputOutputModuloView : UserControlBase
    {
        /// <summary>
        /// Starting at -1 makes the first assignment, such as the designer's 1, refresh the title.
        /// </summary>
        private int _moduloIndex = -1;
        public InputOutputModuloView()
        {
            InitializeComponent();
        }

        public int ModuloIndex
        {
            get => _moduloIndex;
            set
            {
                if (_moduloIndex == value) return;
                _moduloIndex = value;
                OnModuloIndexChanged();
            }
        }

        private readonly Dictionary<int, string> _relayReasons
            = new Dictionary<int, string>();

        public void AddOrReplaceRelay(int index, string reason)
        {
            _relayReasons.Add(index, reason);
            OnRelayReasonsChanged();
        }

        public void ClearRelays()
        {
            _relayReasons.Clear();
            OnRelayReasonsChanged();
        }

        /// <summary>
        /// Relay indexes display one-based: index 0 with reason "x" becomes "1 - x".
        /// </summary>
        private void OnRelayReasonsChanged()
        {
            _listReasons.Items.Clear();
            var strings = _relayReasons.Keys
                .Select(relayIndex => $"{relayIndex + 1} - {_relayReasons[relayIndex]}");
            _listReasons.Items.AddRange(strings.ToArray());
        }

        /// <summary>
        /// Title uses the index as given; the parent's designer sets 1 to 4, so it is already
        /// one-based.
        /// </summary>
        private void OnModuloIndexChanged()
        {
            _lbModulo.Text = GetString(
                "inputoutputmoduloview.moduloname_idx.text",
                this.ModuloIndex);
        }
    }
}
