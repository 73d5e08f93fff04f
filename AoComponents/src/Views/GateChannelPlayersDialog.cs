/*
 * Shows a gate's channel players as tabs fed from the controller's page controllers, with one
 * Close button. The tabs are rebuilt whenever the controller changes, and the gate name is kept so
 * the title can be formatted again when the culture is reloaded.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AoComponents.Controllers;

namespace AoComponents.Views
{
    /// <summary>
    /// The channel players of a gate: one tab per kind of player (from a folder, from a URL).
    /// </summary>
    public class GateChannelPlayersDialog : DialogBase, IGateChannelPlayersView
    {
        private readonly TelveRel.Winforms.TabControl _tabPaginas = new TelveRel.Winforms.TabControl { Dock = DockStyle.Fill };
        /// <summary>
        /// With DialogResult Cancel and CancelButton set, the button and the Escape key close the
        /// dialog without a click handler.
        /// </summary>
        private readonly Button _btCerrar = new Button { AutoSize = true, DialogResult = DialogResult.Cancel };
        private string _nombreGate;

        public GateChannelPlayersDialog()
        {
            var botones = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            botones.Controls.Add(_btCerrar);
            Controls.Add(_tabPaginas);
            Controls.Add(botones);
            Padding = new Padding(8);
            ClientSize = new Size(640, 480);
            ShowIcon = false;
            ShowInTaskbar = false;
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            CancelButton = _btCerrar;
        }

        public IGateChannelPlayersController Controller => InnerController as IGateChannelPlayersController;

        public string NombreGate
        {
            set
            {
                // Kept because LoadCultureResources formats the title again from it.
                _nombreGate = value;
                Text = GetString("gatefolderplayers.text_x", value);
            }
        }

        protected override void OnInnerControllerChanged()
        {
            base.OnInnerControllerChanged();
            // Without a controller the tabs get a null source; otherwise they get an array copied
            // now, so later changes to PageControllers do not reach them.
            _tabPaginas.DataSource = Controller?.PageControllers.ToArray();
        }

        protected override void LoadCultureResources()
        {
            base.LoadCultureResources();
            // The title is rebuilt from the stored gate name, since the text set by NombreGate was
            // in the previous culture.
            Text = GetString("gatefolderplayers.text_x", _nombreGate);
            _btCerrar.Text = GetString("common.cerrar");
        }
    }
}
