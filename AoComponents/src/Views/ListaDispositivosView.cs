/*
 * Shows the devices of RepositorioDispositivos.DataView in an owner-drawn details ListView of
 * DispositivoListViewItem rows. CargarDispositivos rebuilds the whole list, keeping the selection
 * by MAC, on repository changes, network-name changes and culture reloads. A column click changes
 * only the repository's OrderBy or OrdenAscendente. A selection change publishes the selected
 * devices and swaps the details panel's contents, disposing the previous details view. The context
 * menu enables each item from the selected device's connection and capabilities. Meter measure
 * events refresh the matching rows on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AoComponents.Comparadores;
using AoComponents.Controllers;
using AoComponents.Controllers.AsistenteGeneradorSip;
using AoComponents.Model;
using AoComponents.Model.Messages;
using AoComponents.Services;
using AoComponents.UI.Legacy;
using AoComponents.Views.ListaDispositivos;
using AoComponents.Views.ListaDispositivos.Details;
using AoComponents.Views.ListaDispositivos.Rendering;
using Evbeto.AIP;
using Evbeto.AIP.Configurators;
using Evbeto.AIP.Helpers;
using TelveRel;

namespace AoComponents.Views
{
    /// <summary>
    /// The device list (an MDI child): one row per device the repository shows, connected ones and
    /// the offline ones marked to be shown, with their live status. A column click sorts by it
    /// (again: the other way round). The selection is published as DispositivosSeleccionados; the
    /// context menu opens the windows of the selected device, and an I/O module's relays show
    /// beside the list. A row can be dragged onto a player.
    /// </summary>
    public class ListaDispositivosView : DialogBase, ICulturizable
    {
        /// <summary>
        /// Maps sortable column keys to sort fields; the addons and model-name columns are absent,
        /// so clicking them does nothing.
        /// </summary>
        private static readonly Dictionary<string, DispositivoComparer.CampoDispositivo> CamposOrden =
            new Dictionary<string, DispositivoComparer.CampoDispositivo>
            {
                { DispositivoListViewItem.DeviceNameColumnKey, DispositivoComparer.CampoDispositivo.Nombre },
                { DispositivoListViewItem.IpColumnKey, DispositivoComparer.CampoDispositivo.Ip },
                { DispositivoListViewItem.MacColumnKey, DispositivoComparer.CampoDispositivo.Mac },
                { DispositivoListViewItem.DeviceTypeColumnKey, DispositivoComparer.CampoDispositivo.Tipo },
                { DispositivoListViewItem.StreamNameColumnKey, DispositivoComparer.CampoDispositivo.NombreCanal },
                { DispositivoListViewItem.StreamTypeColumnKey, DispositivoComparer.CampoDispositivo.TipoCanal },
                { DispositivoListViewItem.StreamSourceColumnKey, DispositivoComparer.CampoDispositivo.FuenteCanal },
                { DispositivoListViewItem.VolumeColumnKey, DispositivoComparer.CampoDispositivo.Volumen },
            };

        /// <summary>
        /// Sets the column order; each key becomes the ColumnHeader.Name, which later picks the
        /// header text, the drawing routine and the sort field.
        /// </summary>
        private static readonly string[] Columnas =
        {
            DispositivoListViewItem.DeviceNameColumnKey, DispositivoListViewItem.AddonsColumnKey,
            DispositivoListViewItem.IpColumnKey, DispositivoListViewItem.MacColumnKey,
            DispositivoListViewItem.DeviceTypeColumnKey, DispositivoListViewItem.ModelNameColumnKey,
            DispositivoListViewItem.StreamNameColumnKey, DispositivoListViewItem.StreamTypeColumnKey,
            DispositivoListViewItem.StreamSourceColumnKey, DispositivoListViewItem.VolumeColumnKey,
        };

        private readonly IDeviceControl _deviceControl;
        private readonly IAudioStreamControl _audioStreamControl;
        private readonly ISPLDeviceRepository _splRepository;
        private readonly IServer _server;
        /// <summary>
        /// The locator's result must be a RepositorioDispositivos, or the cast throws
        /// InvalidCastException.
        /// </summary>
        private readonly RepositorioDispositivos _repositorio;
        private readonly DispositivosItemRenderer _renderer = new DispositivosItemRenderer();
        private readonly ListView _lista = new ListView();
        /// <summary>
        /// Docked to the right and hidden until a connected I/O module is selected.
        /// </summary>
        private readonly DetailsPanel _detalles = new DetailsPanel();
        private readonly ContextMenuStrip _menu = new ContextMenuStrip();
        /// <summary>
        /// CheckOnClick flips Checked before Click is raised, so the Click handler reads the new
        /// state.
        /// </summary>
        private readonly ToolStripMenuItem _opVerDesconectado = new ToolStripMenuItem { CheckOnClick = true };
        private readonly ToolStripMenuItem _opConfiguracion = new ToolStripMenuItem();
        private readonly ToolStripMenuItem _opArchivos = new ToolStripMenuItem();
        private readonly ToolStripMenuItem _opBotones = new ToolStripMenuItem();
        private readonly ToolStripMenuItem _opReceptorSonometro = new ToolStripMenuItem();
        private readonly ToolStripMenuItem _opGatePlayers = new ToolStripMenuItem();
        private readonly ToolStripMenuItem _opMensajes = new ToolStripMenuItem();
        private readonly ToolStripMenuItem _opEventos = new ToolStripMenuItem();
        private readonly ToolStripMenuItem _opProgramaciones = new ToolStripMenuItem();
        private readonly ToolStripMenuItem _opAsistenteSip = new ToolStripMenuItem();
        private readonly ToolStripMenuItem _opServicioSip = new ToolStripMenuItem();

        public ListaDispositivosView(IDeviceControl deviceControl, IAudioStreamControl audioStreamControl,
                                     ISPLDeviceRepository splRepository, IServer server)
        {
            _deviceControl = deviceControl;
            _audioStreamControl = audioStreamControl;
            _splRepository = splRepository;
            _server = server;
            // The repository is resolved once and kept for the window's lifetime.
            _repositorio = (RepositorioDispositivos)ServiceLocator.Instancia().Resolve<IRepositorioDispositivos>();

            Size = new Size(640, 300);
            ShowInTaskbar = false;
            _lista.Dock = DockStyle.Fill;
            _lista.View = View.Details;
            _lista.FullRowSelect = true;
            // The selection stays highlighted while focus is in the menu or the details panel.
            _lista.HideSelection = false;
            // Owner drawing needs both draw events handled; only the name and addons cells get
            // custom drawing.
            _lista.OwnerDraw = true;
            _lista.ContextMenuStrip = _menu;
            foreach (var columna in Columnas)
            {
                // The name column is 140 pixels wide and every other column 80.
                _lista.Columns.Add(new ColumnHeader { Name = columna, Width = columna == DispositivoListViewItem.DeviceNameColumnKey ? 140 : 80 });
            }
            // The list is added first and the panel last, so the panel takes the right edge and
            // the list fills the rest.
            _detalles.Dock = DockStyle.Right;
            _detalles.Visible = false;
            Controls.Add(_lista);
            Controls.Add(_detalles);

            _menu.Items.AddRange(new ToolStripItem[] {
                _opConfiguracion, _opArchivos, _opBotones, _opReceptorSonometro, _opGatePlayers,
                _opMensajes, _opEventos, _opProgramaciones, _opAsistenteSip, _opServicioSip, new ToolStripSeparator(), _opVerDesconectado });

            // An owner-drawn ListView leaves headers blank unless DrawDefault is set.
            _lista.DrawColumnHeader += (s, e) => e.DrawDefault = true;
            _lista.DrawSubItem += _lista_DrawSubItem;
            _lista.ColumnClick += _lista_ColumnClick;
            _lista.SelectedIndexChanged += _lista_SelectedIndexChanged;
            _lista.ItemDrag += _lista_ItemDrag;
            _menu.Opening += _menu_Opening;
            // These handlers use Seleccionado without a null check; _menu_Opening cancels the menu
            // when nothing is selected.
            _opVerDesconectado.Click += (s, e) => _repositorio.SetMostrarOffline(Seleccionado.MAC, _opVerDesconectado.Checked);
            _opConfiguracion.Click += (s, e) => MostrarDialogo(DialogNavigator.EditarConfiguracionDispositivo(Seleccionado.MAC));
            _opArchivos.Click += (s, e) => MostrarDialogo(DialogNavigator.GestorArchivosRemotos(Seleccionado));
            _opBotones.Click += (s, e) => MostrarDialogo(DialogNavigator.EditarBotonesAip1020(Seleccionado));
            _opReceptorSonometro.Click += _opReceptorSonometro_Click;
            // Not wrapped in MostrarDialogo: the navigator activates the gate player itself.
            _opGatePlayers.Click += (s, e) => DialogNavigator.ActivarGatePlayer(Seleccionado);
            _opMensajes.Click += (s, e) => MostrarDialogo(DialogNavigator.ListaMensajesProgramados(Seleccionado.MAC));
            _opEventos.Click += (s, e) => MostrarDialogo(DialogNavigator.ListaEventos(Seleccionado.MAC));
            _opProgramaciones.Click += (s, e) => MostrarDialogo(DialogNavigator.ListaProgramaciones(Seleccionado.MAC));
            // Both SIP items fetch the selected device's web server configurator at click time and
            // show it as a modal.
            _opAsistenteSip.Click += (s, e) => MostrarModal(new AsistenteGeneradorSipController(_deviceControl, _deviceControl.GetWebserverConfigurator(Seleccionado.MAC)));
            _opServicioSip.Click += (s, e) => MostrarModal(new ConfiguracionServicioSipController(_deviceControl.GetWebserverConfigurator(Seleccionado.MAC).SipServer, _deviceControl));
            _repositorio.CollectionChanged += _repositorio_CollectionChanged;
            // A renamed server is shown at once as the source of this server's channels.
            EventHandler renombrado = (s, e) => _repositorio_CollectionChanged(s, null);
            _audioStreamControl.NetworkNameChanged += renombrado;
            FormClosed += (s, e) => { _repositorio.CollectionChanged -= _repositorio_CollectionChanged; _audioStreamControl.NetworkNameChanged -= renombrado; };
            // Subscribes the meters already known; those connecting later are subscribed by the
            // SPLDeviceConnected handler below, looked up by MAC.
            foreach (var sonometro in _splRepository.Devices)
            {
                sonometro.MeasureChanged += Sonometro_MeasureChanged;
            }
            _splRepository.SPLDeviceConnected += (s, e) => _splRepository.DeviceByMac(e.Device.MAC).MeasureChanged += Sonometro_MeasureChanged;

            // Fills the list once at construction, before any change event arrives.
            CargarDispositivos();
        }

        /// <summary>
        /// A row dragged onto a player joins its device to the channel: the drag holds the device as
        /// an IDevice, as the players take it. Only a connected device that plays audio is dragged,
        /// as the players' own device editor offers only those.
        /// </summary>
        private void _lista_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // Every row is a DispositivoListViewItem, since CargarDispositivos adds only those.
            var dispositivo = ((DispositivoListViewItem)e.Item).Device;
            if (dispositivo.CanPlayAudio() && dispositivo.IsConnected)
            {
                // The data format is the full name of IDevice, and the drop is offered as a link
                // only.
                _lista.DoDragDrop(new DataObject(typeof(IDevice).FullName, dispositivo), DragDropEffects.Link);
            }
        }

        /// <summary>
        /// The first selected device, or null when no row is selected.
        /// </summary>
        private Dispositivo Seleccionado
        {
            get { return _lista.SelectedItems.Cast<DispositivoListViewItem>().Select(i => i.Device).FirstOrDefault(); }
        }

        protected override void LoadCultureResources()
        {
            base.LoadCultureResources();
            Text = GetString("mainfrm._accesorapidodispositivos.text");
            foreach (ColumnHeader columna in _lista.Columns)
            {
                // The header text key is built from the column's Name, for example
                // "listadispositivosview." plus the IP column key.
                columna.Text = GetString("listadispositivosview." + columna.Name);
            }
            _detalles.Text = GetString("common.detalles");
            _opConfiguracion.Text = GetString("common.configuracion");
            _opArchivos.Text = GetString("listadispositivosview.archivosremotos");
            _opBotones.Text = GetString("listadispositivosview.botonesaip1020");
            _opReceptorSonometro.Text = GetString("listadispositivosview.receptorsonometro");
            _opGatePlayers.Text = GetString("listadispositivosview.gateplayers");
            _opMensajes.Text = GetString("mainfrm._menuopcionmensajesprogramados.text");
            _opEventos.Text = GetString("common.eventos");
            _opProgramaciones.Text = GetString("mainfrm._accesoprogramacionacciones.text");
            _opVerDesconectado.Text = GetString("listadispositivosview.verdesconectado");
            _opAsistenteSip.Text = GetString("listadispositivosview.asistentesip");
            _opServicioSip.Text = GetString("configuracionserviciosip.title");
        }

        /// <summary>
        /// A language change also rebuilds the rows, because each item is built with the string
        /// resources current at that time.
        /// </summary>
        void ICulturizable.CargarIdiomaActual()
        {
            LoadCultureResources();
            CargarDispositivos();
        }

        /// <summary>
        /// Rebuilds the rows from the repository's view, keeping the selected devices selected.
        /// </summary>
        private void CargarDispositivos()
        {
            // The selected MACs are taken before clearing; if devices A and B were selected, the
            // new rows for A and B are selected again, and a device that has gone simply drops
            // out.
            var seleccionadas = new HashSet<string>(_lista.SelectedItems.Cast<DispositivoListViewItem>().Select(i => i.MAC));
            // One resource manager is read once and handed to every new row.
            var strings = ResourceManager;
            _lista.BeginUpdate();
            // The old items are disposed before the list lets go of them.
            foreach (DispositivoListViewItem item in _lista.Items)
            {
                item.Dispose();
            }
            _lista.Items.Clear();
            foreach (var dispositivo in _repositorio.DataView)
            {
                // The device goes in once the row is in the list, whose colour it reads.
                var item = new DispositivoListViewItem(_repositorio, _deviceControl, _server, strings);
                _lista.Items.Add(item);
                item.Device = dispositivo;
                // Aligns the item's subitems with the list's column order.
                item.SetColumnOrder(_lista.Columns);
                // Mono starts a row's drag on its first column only over the base item's text.
                ((ListViewItem)item).Text = item.DeviceName;
                item.Selected = seleccionadas.Contains(item.MAC);
            }
            _lista.EndUpdate();
        }

        /// <summary>
        /// Repository changes may arrive off the UI thread; then the rebuild is queued with
        /// BeginInvoke.
        /// </summary>
        private void _repositorio_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(CargarDispositivos));
            }
            else
            {
                CargarDispositivos();
            }
        }

        /// <summary>
        /// A meter's new level shows in its row.
        /// </summary>
        private void Sonometro_MeasureChanged(object sender, EventArgs e)
        {
            // The MAC is read on the raising thread, before the work is queued.
            string mac = ((ISPLDevice)sender).MAC;
            // BeginInvoke throws without a window handle, so measures arriving before the handle
            // exists or after it is destroyed are dropped.
            if (IsHandleCreated)
            {
                BeginInvoke(new Action(() =>
                {
                    foreach (DispositivoListViewItem item in _lista.Items.Cast<DispositivoListViewItem>().Where(i => i.MAC == mac))
                    {
                        // Assigning the row's own device runs the item's Device setter again for
                        // that device.
                        item.Device = item.Device;
                    }
                    // The owner-drawn list is repainted so the new values show.
                    _lista.Invalidate();
                }));
            }
        }

        private void _lista_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
            // The column's Name, not its index, picks the drawing routine.
            var columna = _lista.Columns[e.ColumnIndex].Name;
            if (columna == DispositivoListViewItem.DeviceNameColumnKey)
            {
                _renderer.DibujaSubItemNombre(e);
            }
            else if (columna == DispositivoListViewItem.AddonsColumnKey)
            {
                _renderer.DibujaSubItemAddons(e);
            }
            else
            {
                e.DrawDefault = true;
            }
        }

        private void _lista_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            DispositivoComparer.CampoDispositivo campo;
            // Columns outside CamposOrden are not sortable and are ignored.
            if (!CamposOrden.TryGetValue(_lista.Columns[e.Column].Name, out campo))
            {
                return;
            }
            // Clicking the current sort column flips the direction; clicking IP then IP again
            // first sets OrderBy to Ip, then reverses it. A different column changes the field and
            // keeps the current direction.
            if (_repositorio.OrderBy == campo)
            {
                _repositorio.OrdenAscendente = !_repositorio.OrdenAscendente;
            }
            else
            {
                _repositorio.OrderBy = campo;
            }
        }

        private void _lista_SelectedIndexChanged(object sender, EventArgs e)
        {
            // All selected rows are published, tagged with this form's Name, even though the
            // details show only the first.
            IDevice[] dispositivos = _lista.SelectedItems.Cast<DispositivoListViewItem>().Select(i => (IDevice)i.Device).ToArray();
            ServiceLocator.Instancia().Resolve<IEventAggregator>().Publish(new DispositivosSeleccionados(Name, dispositivos));
            // Seleccionado is null when the selection is empty, which hides the panel.
            MostrarDetalles(Seleccionado);
        }

        /// <summary>
        /// The relays of a connected I/O module, beside the list, the closed ones from the start;
        /// nothing for other devices.
        /// </summary>
        private void MostrarDetalles(Dispositivo dispositivo)
        {
            // The panel is detached from the old view before that view is disposed.
            var anterior = _detalles.Details;
            _detalles.Details = null;
            anterior?.Dispose();
            // Visible only for a connected device of type InputOutput.
            _detalles.Visible = dispositivo != null && dispositivo.IsConnected && dispositivo.Type == DeviceType.InputOutput;
            if (_detalles.Visible)
            {
                var sensores = _deviceControl.GetSensorServiceForDevice(dispositivo.MAC);
                var detalles = new InputOutputDetailsView(sensores);
                // Only DigitalOutput sensors count as relays; each is added with its current value
                // description.
                foreach (var rele in sensores.Sensors.Where(s => s.Type == Evbeto.AIP.IO.Sensors.SensorType.DigitalOutput))
                {
                    detalles.AddOrReplaceRelayReason(rele.Name, rele.ValueDescription);
                }
                _detalles.Details = detalles;
            }
        }

        /// <summary>
        /// Offers only what the selected device can do; the device windows need it connected.
        /// </summary>
        private void _menu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            var dispositivo = Seleccionado;
            if (dispositivo == null)
            {
                // With nothing selected the menu is cancelled, which keeps every item handler from
                // getting a null Seleccionado.
                e.Cancel = true;
                return;
            }
            bool conectado = dispositivo.IsConnected;
            // Six items depend on this: they are enabled only for a connected WebServer device.
            bool esGate = dispositivo.Type == DeviceType.WebServer;
            _opConfiguracion.Enabled = conectado && dispositivo.CanBeConfigured();
            _opArchivos.Enabled = conectado && dispositivo.HasFilesystem();
            _opBotones.Enabled = conectado && dispositivo.HasConfigurableButtons();
            _opReceptorSonometro.Enabled = conectado && dispositivo.CanHaveSplLink();
            _opGatePlayers.Enabled = conectado && esGate;
            _opMensajes.Enabled = conectado && esGate;
            _opEventos.Enabled = conectado && esGate;
            _opProgramaciones.Enabled = conectado && esGate;
            _opAsistenteSip.Enabled = conectado && esGate;
            _opServicioSip.Enabled = conectado && esGate;
            // The check mirrors the device's VerOffline, so a click toggles from the device's real
            // state.
            _opVerDesconectado.Checked = dispositivo.VerOffline;
        }

        /// <summary>
        /// The player's SPL link as the device has it; accepted, the dialog's link (none without a
        /// meter) goes to the device, as the audio page applies it.
        /// </summary>
        private void _opReceptorSonometro_Click(object sender, EventArgs e)
        {
            // This item is enabled only for devices with CanHaveSplLink; any other configurator
            // type makes the cast throw.
            var configurador = (IGenericPlayerConfigurator)_deviceControl.GetConfiguratorForDevice(Seleccionado.MAC);
            var dialogo = (ConfigurarReceptorSonometroDialog)DialogNavigator.ConfigurarReceptorSonometro(Seleccionado);
            // The closed dialog has let its controller go, so the link is read from the controller.
            var controlador = dialogo.Controller;
            // The controller is primed with the device's current SPL link before the dialog is
            // shown.
            controlador.CanChangeSplDevice = true;
            controlador.PlayerSplLink = configurador.AutoVolumeParameters;
            using (dialogo)
            {
                // Only OK writes the link back; Cancel leaves the device unchanged.
                if (dialogo.ShowDialog(this) == DialogResult.OK)
                    configurador.SetAutoVolumeParameters(controlador.PlayerSplLink);
            }
        }

        /// <summary>
        /// The window from InflateModal is disposed as soon as Show returns.
        /// </summary>
        private void MostrarModal(object controller)
        {
            using (var ventana = DialogNavigator.InflateModal(controller))
            {
                ventana.Show();
            }
        }

        private void MostrarDialogo(Form dialogo)
        {
            // A null dialog from the navigator is skipped.
            if (dialogo == null)
            {
                return;
            }
            using (dialogo)
            {
                // Shown modally with this list as its owner, and disposed when it closes.
                dialogo.ShowDialog(this);
            }
        }
    }
}
