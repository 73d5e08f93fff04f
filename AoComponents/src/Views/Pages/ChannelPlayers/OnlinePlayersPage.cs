/*
 * Shows a gate's online players in a single-selection list and forwards the two actions to
 * IOnlinePlayersController: activation goes through the controller's own dialog, and deactivation
 * passes the selected player's name. The controller is attached by SetController and pushes data
 * back through Reproductores and Ocupado. Reloading the list clears the selection, so the stop
 * button stays disabled until the user picks a row again.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using AoComponents.Controllers.ChannelPlayers;
using Evbeto.AIP.GateApiClient;

namespace AoComponents.Views.Pages.ChannelPlayers
{
    /// <summary>
    /// The gate's players fed from a URL: the list, and the buttons to start one from a URL
    /// and to stop the selected one.
    /// </summary>
    public class OnlinePlayersPage : UserControlBase, IOnlinePlayersView
    {
        private readonly ListView _listaReproductores = new ListView
        {
            Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HideSelection = false, MultiSelect = false
        };
        private readonly ColumnHeader _colNombre = new ColumnHeader { Width = 160 };
        private readonly ColumnHeader _colUrl = new ColumnHeader { Width = 260 };
        private readonly FlowLayoutPanel _panelAcciones = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };
        private readonly Button _btActivar = new Button { AutoSize = true };
        /// <summary>
        /// Starts disabled and is enabled only while exactly one row is selected, so the click
        /// handler can read SelectedItems[0].
        /// </summary>
        private readonly Button _btDesactivar = new Button { AutoSize = true, Enabled = false };
        private IOnlinePlayersController _controller;

        public OnlinePlayersPage()
        {
            _listaReproductores.Columns.AddRange(new[] { _colNombre, _colUrl });
            _panelAcciones.Controls.AddRange(new Control[] { _btActivar, _btDesactivar });
            Controls.Add(_listaReproductores);
            Controls.Add(_panelAcciones);
            Size = new System.Drawing.Size(460, 360);

            _btActivar.Click += (s, e) => _controller.ActivarReproductorPorDialogo();
            // An item's Text is its first column, the player Name.
            _btDesactivar.Click += (s, e) => _controller.DesactivarReproductor(_listaReproductores.SelectedItems[0].Text);
            _listaReproductores.SelectedIndexChanged += (s, e) => _btDesactivar.Enabled = _listaReproductores.SelectedItems.Count == 1;
        }

        public bool Ocupado
        {
            set
            {
                _listaReproductores.Enabled = !value;
                _panelAcciones.Enabled = !value;
                UseWaitCursor = value;
            }
        }

        public IEnumerable<ChannelPlayer> Reproductores
        {
            set
            {
                _listaReproductores.BeginUpdate();
                _listaReproductores.Items.Clear();
                // A null value leaves the list empty.
                foreach (var reproductor in value ?? Enumerable.Empty<ChannelPlayer>())
                    _listaReproductores.Items.Add(new ListViewItem(new[] { reproductor.Name, reproductor.Source }) { Tag = reproductor });
                _listaReproductores.EndUpdate();
                // Disabled explicitly after a reload, since the rebuilt list has no selected row.
                _btDesactivar.Enabled = false;
            }
        }

        public void DisposeController()
        {
            _controller = null;
        }

        public void SetController(object controller)
        {
            // An object of another type throws InvalidCastException; null is accepted and clears
            // the controller.
            _controller = (IOnlinePlayersController)controller;
        }

        protected override void LoadCultureResources()
        {
            base.LoadCultureResources();
            _colNombre.Text = GetString("common.nombre");
            _colUrl.Text = GetString("seleccionurlfrm._lburl.text");
            _btActivar.Text = GetString("gatefolderplayers.activar.text");
            _btDesactivar.Text = GetString("gatefolderplayers.desactivar.text");
        }
    }
}
