/*
 * Shows a gate's active players and its inactive audio folders in one grouped list, lets the user
 * activate a folder as a player (optionally under a typed name) or deactivate a player, and lists
 * the tracks of the selected item. The controller pushes data in through Carpetas, Reproductores
 * and NombreGate, and each setter rebuilds the grouped list. Selecting an item recomputes the
 * selected folder and player, then loads that item's tracks from the controller asynchronously.
 * Button visibility and the busy state follow bindings rather than direct calls. SetController
 * must run before any click or selection handler, since they call the controller directly.
 */
using AoComponents.Controllers.ChannelPlayers;
using AoComponents.UI.Dialogs;
using TelveRel;
using TelveRel.Bindings;
using Evbeto.AIP.GateApiClient;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace AoComponents.Views.Pages.ChannelPlayers
{
    public partial class FolderPlayersPage : UserControlBase, IFolderPlayersView, IView
    {
        /// <summary>
        /// These values match the Name of the two groups set up in the designer. Inactive folders
        /// go in one group and players in the other, and the selection logic tells items apart by
        /// group alone.
        /// </summary>
        private const string GRUPO_CARPETAS = "carpetas_desactivadas";
        private const string GRUPO_REPRODUCTORES = "carpetas_activadas";
        /// <summary>
        /// Starts empty rather than null, so the list can be rebuilt when only one of the two
        /// arrays has been set.
        /// </summary>
        private AudioFolder[] _carpetas = new AudioFolder[] { };
        private AudioFolder _carpetaSeleccionada;
        private IFolderPlayersController _controller;
        /// <summary>
        /// Belongs to the track load in progress. Each new load cancels it first, so an older
        /// request that honours the token ends in the ignored OperationCanceledException instead of
        /// filling the list.
        /// </summary>
        private CancellationTokenSource _getPistasCarpetaCancelation;
        private bool _ocupado;
        private ChannelPlayer[] _reproductores = new ChannelPlayer[] { };
        private ChannelPlayer _reproductorSeleccionado;
        private string _nombreGate;
        private ListViewItem _itemCarpetaSeleccionado;

        public FolderPlayersPage()
        {
            InitializeComponent();
            // Each control is visible only while its bound property is non-null. Both activate
            // buttons need a selected folder, deactivate needs a selected player, and the
            // total-duration label needs a single selected item.
            _btActivar.AddBinding(nameof(_btActivar.Visible), this, nameof(CarpetaSeleccionada)).FormatAsNotNull();
            _btActivarComo.AddBinding(nameof(_btActivarComo.Visible), this, nameof(CarpetaSeleccionada)).FormatAsNotNull();
            _btDesactivar.AddBinding(nameof(_btDesactivar.Visible), this, nameof(ReproductorSeleccionado)).FormatAsNotNull();
            _lbDuracionTotal.AddBinding(nameof(_lbDuracionTotal.Visible), this, nameof(ItemCarpetaSeleccionado)).FormatAsNotNull();

            foreach (var c in new Control[] { _panelAcciones, _listaPistas, _listaCarpetas })
            {
                // Enabled is the inverse of Ocupado, so these controls accept input only while no
                // load is running.
                c.AddBinding(nameof(c.Enabled), this, nameof(Ocupado)).FormatAsIsFalse();
                c.AddBinding(nameof(c.UseWaitCursor), this, nameof(Ocupado));
            }
            // The page title follows NombreGate through a localized format string, so setting the
            // name retitles the page.
            this.AddBinding(nameof(Text), this, nameof(NombreGate))
                .FormatAs<string, string>(nombre => GetString("gatefolderplayers.text_x", nombre));
        }

        public IEnumerable<AudioFolder> Carpetas
        {
            set 
            {
                // The value is copied to an array, and the whole list is then rebuilt from both
                // arrays.
                _carpetas = value.ToArray();
                OnCarpetasDesactivadasChanged();
            }
            get { return _carpetas; }
        }

        /// <summary>
        /// Set only by ActualizarAccionesParaCarpetaSeleccionada, which raises the change
        /// notification the button bindings listen to.
        /// </summary>
        public AudioFolder CarpetaSeleccionada => _carpetaSeleccionada;

        /// <summary>
        /// Resolved from the service locator on every access.
        /// </summary>
        public ICommonDialogs CommonDialogs => ServiceLocator.Instancia().Resolve<ICommonDialogs>();

        public bool Ocupado
        {
            set { this.SetProperty(ref _ocupado, value); }
            get { return _ocupado; }
        }

        public IEnumerable<ChannelPlayer> Reproductores
        {
            set 
            {
                _reproductores = value.ToArray();
                OnCarpetasActivadasChanged();
            }
            get { return _reproductores; }
        }

        public string NombreGate
        {
            set { this.SetProperty(ref _nombreGate, value); }
            get { return _nombreGate; }
        }

        public ListViewItem ItemCarpetaSeleccionado
        {
            get { return _itemCarpetaSeleccionado; }
            private set { this.SetProperty(ref _itemCarpetaSeleccionado, value); }
        }

        public ChannelPlayer ReproductorSeleccionado => _reproductorSeleccionado;

        /// <summary>
        /// These explicit interface events forward to the control's own events, so the controller
        /// can subscribe through IView.
        /// </summary>
        event EventHandler IView.Load
        {
            add { this.Load += value; }
            remove { this.Load -= value; }
        }

        event EventHandler IView.Activated
        {
            add { base.Activated += value; }
            remove { base.Activated -= value; }
        }

        event EventHandler IView.Deactivate
        {
            add { base.Deactivate += value; }
            remove { base.Deactivate -= value; }
        }

        public void DisposeController()
        {
            _controller = null;
        }

        public void SetController(object controller)
        {
            _controller = (IFolderPlayersController)controller;
        }

        protected override void LoadCultureResources()
        {
            base.LoadCultureResources();
            this.Text = GetString("gatefolderplayers.text_x", NombreGate);
            _btActivar.Text = GetString("gatefolderplayers.activar.text");
            _btActivarComo.Text = GetString("gatefolderplayers.activarcomo.text");
            _btDesactivar.Text = GetString("gatefolderplayers.desactivar.text");
            // The groups are looked up by name, so renaming one in the designer makes this indexer
            // return null.
            _listaCarpetas.Groups[GRUPO_CARPETAS].Header = GetString("gatefolderplayers.grupocarpetas.header");
            _listaCarpetas.Groups[GRUPO_REPRODUCTORES].Header = GetString("gatefolderplayers.gruporeproductores.header");
            _colNombrePista.Text = GetString("common.nombre");
            _colDuracion.Text = GetString("common.duracion");
        }

        private void _btActivar_Click(object sender, EventArgs e)
        {
            _controller.ActivarReproductor(CarpetaSeleccionada);
        }

        private void _btActivarComo_Click(object sender,EventArgs e)
        {
            // The result is read right after Show, so Show must return only once the dialog has
            // closed. Only an explicit true result activates; cancelling leaves everything
            // unchanged.
            using (ITextInputDialog dialogo = CommonDialogs.GetTextInput())
            {
                dialogo.InputMaxLength = 30;
                dialogo.Title = GetString("gatefolderplayers.dialogo.activarcomo.title");
                dialogo.Caption = GetString("gatefolderplayers.dialogo.activarcomo.caption");
                dialogo.Data = CarpetaSeleccionada.Name;
                dialogo.Show();
                if (dialogo.DialogResult != true)
                    return;
                _controller.ActivarReproductor(CarpetaSeleccionada, dialogo.Data);
            }
        }

        private void _btDesactivar_Click(object sender, EventArgs e)
        {
            // The player is identified by its Source, the same value the selection handler uses as
            // the folder id for loading tracks.
            _controller.DesactivarReproductor(ReproductorSeleccionado.Source);
        }

        /// <summary>
        /// Because this is an async void handler, an exception rethrown by the load reaches the UI
        /// message loop rather than a caller.
        /// </summary>
        private async void _listaCarpetas_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With MultiSelect off, the count is 0 or 1, so clearing the selection yields null and
            // hides the duration label.
            ItemCarpetaSeleccionado = _listaCarpetas.SelectedItems.Count == 1 ? _listaCarpetas.SelectedItems[0] : null;
            ActualizarAccionesParaCarpetaSeleccionada();

            // For a folder this is its Id, and for a player its Source. With nothing selected both
            // are null, and null is still passed to the controller.
            string folderId = CarpetaSeleccionada?.Id ?? ReproductorSeleccionado?.Source;
            await CargarArchivosCarpetaAsync(folderId);
        }

        private void ActualizarAccionesParaCarpetaSeleccionada()
        {
            // A list item belongs to exactly one group, so at most one of the folder and the
            // player is non-null. The other becomes null, which hides its buttons.
            AudioFolder carpeta = _listaCarpetas.SelectedItems.Cast<ListViewItem>()
                .Where(it => it.Group == _listaCarpetas.Groups[GRUPO_CARPETAS])
                .Select(it => it.Tag as AudioFolder)
                .FirstOrDefault();
            // The property name is passed explicitly because the field backs a read-only property.
            this.SetProperty(ref _carpetaSeleccionada, carpeta, nameof(CarpetaSeleccionada));
            ChannelPlayer reproductor = _listaCarpetas.SelectedItems.Cast<ListViewItem>()
                .Where(it => it.Group == _listaCarpetas.Groups[GRUPO_REPRODUCTORES])
                .Select(it => it.Tag as ChannelPlayer)
                .FirstOrDefault();
            this.SetProperty(ref _reproductorSeleccionado, reproductor, nameof(ReproductorSeleccionado));
        }

        private async Task CargarArchivosCarpetaAsync(string carpetaId)
        {
            try
            {
                _getPistasCarpetaCancelation?.Cancel();
                _getPistasCarpetaCancelation = new CancellationTokenSource();
                // Ocupado disables the action panel and both lists and sets the wait cursor
                // through the bindings set up in the constructor. It is cleared on success or
                // failure, while a cancelled load leaves it true until the newer load finishes.
                Ocupado = true;
                AudioFile[] pistas = await _controller.GetArchivoAudiosDeCarpeta(carpetaId, _getPistasCarpetaCancelation.Token);
                // This is lazy. The items are built at ToArray, after the old rows are cleared.
                var items = pistas.Select(pista => CrearItemPista(pista));
                // Example: tracks of 1:30 and 2:45 sum to 255 seconds, which is 4:15 and shows as
                // "0:04:15" in the "g" format.
                TimeSpan duracionTotal = TimeSpan.FromSeconds(pistas.Sum(pista => pista.Duration.TotalSeconds));
                // The old tracks stay visible until the await completes, and are then replaced in
                // one step.
                _listaPistas.Items.Clear();
                _listaPistas.Items.AddRange(items.ToArray());
                _lbDuracionTotal.Text = GetString("gatefolderplayers.duraciontotal.text_x", duracionTotal.ToString("g"));
                Ocupado = false;
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception)
            {
                Ocupado = false;
                throw;
            }
        }

        private ListViewItem CrearItemPista(AudioFile pista)
        {
            // Each row shows the duration in the TimeSpan default format, for example "00:02:45",
            // which differs from the "g" format of the total.
            return new ListViewItem(pista.Name)
            {
                 SubItems = { pista.Duration.ToString() }
            };
        }

        /// <summary>
        /// Both setters rebuild the whole list, because players and folders share one ListView.
        /// </summary>
        private void OnCarpetasActivadasChanged()
        {
            RefrescarListaCarpetas();
        }

        private void OnCarpetasDesactivadasChanged()
        {
            RefrescarListaCarpetas();
        }

        private void RefrescarListaCarpetas()
        {
            // A player whose name differs from its current track's folder is shown as "Name
            // (Folder)", for example "Lobby (Music)". A player with no current track shows its name.
            IEnumerable<ListViewItem> itemsReproductores = _reproductores
                .Select(reproductor => new { reproductor, folderName = reproductor.CurrentTrack?.Folder ?? reproductor.Name })
                .Select(a => new ListViewItem 
                {
                    Text = a.reproductor.Name == a.folderName ? a.reproductor.Name : $"{a.reproductor.Name} ({a.folderName})",
                    Group = _listaCarpetas.Groups[GRUPO_REPRODUCTORES],
                    Tag = a.reproductor,
                    ImageKey = "player"
                });
            IEnumerable<ListViewItem> itemsCarpetas = _carpetas
                                                .Select(carpeta => new ListViewItem(carpeta.Name) 
                                                { 
                                                    Group = _listaCarpetas.Groups[GRUPO_CARPETAS],
                                                    Tag = carpeta,
                                                    ImageKey = "folder",
                                                });
            // Players are added before folders. The list is rebuilt from scratch, so the previous
            // items and their selection are discarded.
            _listaCarpetas.Items.Clear();
            _listaCarpetas.Items.AddRange(itemsReproductores.Concat(itemsCarpetas).ToArray());
        }
    }
}
