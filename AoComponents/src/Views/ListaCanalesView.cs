/*
 * Lists the audio streams known to IAudioStreamControl in a details ListView, one row per stream
 * sorted by name. Each row shows the stream's source, its localized type and how many devices have
 * joined it. CargarCanales rebuilds the whole list when the locals checkbox toggles, when the
 * culture reloads, and when the stream control reports stream, join or leave changes. Those
 * reports may come from another thread and are then queued to the UI thread with BeginInvoke.
 * Activating a local stream's row publishes its AipStream through the event aggregator. The three
 * stream-control handlers are removed on FormClosed, so the control holds no handlers into a
 * closed form.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AoComponents.Services;
using AoComponents.UI.Legacy;
using Evbeto.AIP;
using TelveRel;

namespace AoComponents.Views
{
    /// <summary>
    /// The channels on the network (an MDI child): this server's and the other devices', with
    /// their source, type and listening devices; "Locales" shows this server's only. Opening a
    /// local channel publishes it, and the main window shows its player.
    /// </summary>
    public class ListaCanalesView : DialogBase, ICulturizable
    {
        private readonly IAudioStreamControl _audioStreamControl;
        private readonly IDeviceControl _deviceControl;
        private readonly IServer _server;
        /// <summary>
        /// Each row's Tag holds its AipStream, which _lista_ItemActivate casts back.
        /// </summary>
        private readonly ListView _lista = new ListView();
        private readonly CheckBox _chkLocales = new CheckBox();
        /// <summary>
        /// The headers are kept as fields so that every culture reload can set their texts again.
        /// </summary>
        private readonly ColumnHeader _colNombre = new ColumnHeader { Width = 160 };
        private readonly ColumnHeader _colOrigen = new ColumnHeader { Width = 120 };
        private readonly ColumnHeader _colTipo = new ColumnHeader { Width = 100 };
        private readonly ColumnHeader _colDispositivos = new ColumnHeader { Width = 80 };

        public ListaCanalesView(IAudioStreamControl audioStreamControl, IDeviceControl deviceControl, IServer server)
        {
            _audioStreamControl = audioStreamControl;
            _deviceControl = deviceControl;
            _server = server;

            Size = new Size(500, 250);
            ShowInTaskbar = false;
            _lista.Dock = DockStyle.Fill;
            _lista.View = View.Details;
            _lista.FullRowSelect = true;
            _lista.MultiSelect = false;
            _lista.Columns.AddRange(new[] { _colNombre, _colOrigen, _colTipo, _colDispositivos });
            // The list is added first and the checkbox last, so WinForms docks the checkbox to the
            // top first and the list fills the space left below it.
            _chkLocales.Dock = DockStyle.Top;
            Controls.Add(_lista);
            Controls.Add(_chkLocales);

            _lista.ItemActivate += _lista_ItemActivate;
            // Toggling the checkbox switches the source between LocalStreams and Streams.
            _chkLocales.CheckedChanged += (s, e) => CargarCanales();
            _audioStreamControl.StreamsChanged += _canales_Cambio;
            _audioStreamControl.DeviceJoinedStream += _canales_Cambio;
            _audioStreamControl.DeviceLeftStream += _canales_Cambio;
            FormClosed += (s, e) =>
            {
                _audioStreamControl.StreamsChanged -= _canales_Cambio;
                _audioStreamControl.DeviceJoinedStream -= _canales_Cambio;
                _audioStreamControl.DeviceLeftStream -= _canales_Cambio;
            };
        }

        /// <summary>
        /// The rows are rebuilt at the end because the type column and the "this server" source
        /// text come from the current culture's strings.
        /// </summary>
        protected override void LoadCultureResources()
        {
            base.LoadCultureResources();
            Text = GetString("mainfrm._accesorapidocanales.text");
            _chkLocales.Text = GetString("listacanalesfrm._opfiltrolocales.text");
            _colNombre.Text = GetString("common.nombre");
            _colOrigen.Text = GetString("listacanalesview.origen");
            _colTipo.Text = GetString("common.tipo");
            _colDispositivos.Text = GetString("common.dispositivos");
            CargarCanales();
        }

        void ICulturizable.CargarIdiomaActual()
        {
            LoadCultureResources();
        }

        /// <summary>
        /// One handler serves the stream, join and leave events, which may be raised off the UI
        /// thread.
        /// </summary>
        private void _canales_Cambio(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(CargarCanales));
            }
            else
            {
                CargarCanales();
            }
        }

        private void CargarCanales()
        {
            var canales = _chkLocales.Checked ? _audioStreamControl.LocalStreams : _audioStreamControl.Streams;
            // BeginUpdate and EndUpdate hold repainting while every row is cleared and added
            // again.
            _lista.BeginUpdate();
            _lista.Items.Clear();
            // The order comes only from this OrderBy; the view has no column sorting.
            foreach (var canal in canales.OrderBy(c => c.Name))
            {
                var item = new ListViewItem(canal.Name) { Tag = canal };
                item.SubItems.Add(NombreOrigen(canal));
                item.SubItems.Add(ResourceManager.GetStringEnum(canal.Type));
                // The joined devices are counted on each rebuild; three joined devices show "3".
                item.SubItems.Add(_audioStreamControl.GetDevicesJoinedToStream(canal.ID).Count().ToString());
                _lista.Items.Add(item);
            }
            _lista.EndUpdate();
        }

        /// <summary>
        /// This server's channels read "Este servidor"; another device's, its name, or its MAC
        /// while it isn't known.
        /// </summary>
        private string NombreOrigen(AipStream canal)
        {
            // A stream counts as this server's if it is flagged local or its source MAC equals the
            // server's own MAC.
            if (canal.IsLocalStream || canal.SourceMAC == _server.LocalMAC)
            {
                return GetString("listadispositivosfrm.esteservidor");
            }
            // An unknown MAC, for which DeviceByMac returns null, shows as the raw MAC.
            return _deviceControl.DeviceByMac(canal.SourceMAC)?.Name ?? canal.SourceMAC;
        }

        /// <summary>
        /// Only this server's channels have a player.
        /// </summary>
        private void _lista_ItemActivate(object sender, EventArgs e)
        {
            // MultiSelect is off, so at most one row is selected; with none, canal is null and
            // nothing happens.
            var canal = _lista.SelectedItems.Cast<ListViewItem>().Select(i => (AipStream)i.Tag).FirstOrDefault();
            if (canal != null && canal.IsLocalStream)
            {
                // The AipStream itself is the published message; a remote stream is ignored.
                ServiceLocator.Instancia().Resolve<IEventAggregator>().Publish(canal);
            }
        }
    }
}
