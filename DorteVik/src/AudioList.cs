/*
 * Shows the tracks and playlists of two observable collections as owner-drawn rows in one list
 * view, each row split into a title area and a right-aligned duration area. Collection and item
 * change notifications create, remove, reposition or repaint rows, and the control raises its own
 * insert, delete, move and selection events. Selected tracks can be dragged to a new row: DragOver
 * picks and marks the target row, DragDrop calls MoverPistas, which reorders the list rows and
 * raises PistasMovidas. While scrolling, a band over the list can show the text of the first fully
 * visible track.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Collections.Specialized;
using System.Drawing;
using System.ComponentModel;

namespace DorteVik
{
    public partial class AudioList : UserControl
    {
        private static readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// When true, the track and playlist change handlers that check it return without touching
        /// the list view; the constructor starts it as false.
        /// </summary>
        private bool _eventosColeccionesSuspendidos;
        public AudioList()
        {
            InitializeComponent();

            // The handlers below are attached to these two instances, so the rows follow changes
            // made to the collections created here.
            Tracks = new AudioListTrackCollection();
            Playlists = new AudioListPlaylistCollection();

            Tracks.CollectionChanged += Tracks_CollectionChanged;
            Playlists.CollectionChanged += Playlists_CollectionChanged;

            _eventosColeccionesSuspendidos = false;

            //Eventos
            _lista.Click += new EventHandler((o, e) => OnClick(e));
            // Forwards the list view's double-click straight to the base class, so it is raised as
            // this control's DoubleClick event.
            _lista.DoubleClick += (o, e) => base.OnDoubleClick(e);
            _lista.ItemSelectionChanged += (o, e) => OnPistasSeleccionadasCambio(e);
            // Any scroll event other than EndScroll marks the control as scrolling. This runs
            // alongside _lista_Scroll, which drives the overlay separately.
            _lista.Scroll += (s, e) =>
            {
                if (e.Type == ScrollEventType.EndScroll) IsScrolling = false;
                else IsScrolling = true;
            };

            // Both widths start at zero and are then measured from the list size. This must run
            // after InitializeComponent because it reads _lista and _colTexto.
            _widthTitulo = 0;
            _widthTiempo = 0;
            RefreshColumnsWidth();

            // -1 means there is no drop target, so no row draws a drop marker.
            _ddIndexTarget = -1;
            ClientSizeChanged += (o, e) => RefreshColumnsWidth();

            // The registered type AudioListTrack[] matches the payload that _lista_ItemDrag passes
            // to DoDragDrop; the bitmap is a 30x30 red circle on white.
            _ddHelper = new AoListViewDragHelper(_lista);
            var bitmapDummy = new Bitmap(30, 30);
            using (var graphics = Graphics.FromImage(bitmapDummy))
            {
                graphics.Clear(Color.White);
                graphics.FillEllipse(Brushes.Red, new Rectangle(0, 0, 30, 30));
            }
            _ddHelper.NuevoTipo(typeof(AudioListTrack[]), bitmapDummy);

            // Starting at EndScroll makes the first non-EndScroll event count as the start of a
            // scroll.
            _lastScrollType = ScrollEventType.EndScroll;
            _mostrarPistaDuranteScroll = false;

            _actualizandoItems = false;
        }

        /// <summary>
        /// The playing track's row gets a light blue background unless it is selected. The setter
        /// refreshes the list synchronously, and only when the value actually changes.
        /// </summary>
        public AudioListTrack PistaReproduciendose
        {
            get { return _pistaReproduciendose; }
            set
            {
                if (_pistaReproduciendose == value) return;
                _pistaReproduciendose = value;
                _lista.Refresh();
            }
        }

        public AudioListTrackCollection Tracks { get; set; }
        public AudioListPlaylistCollection Playlists { get; set; }
        /// <summary>
        /// Returns a new array each call, so later changes to Tracks do not alter a list already
        /// returned.
        /// </summary>
        public IList<AudioListTrack> Errores
        {
            get { return Tracks.Where(t => t.Error).ToArray(); }
        }


        public bool PermitirMover
        {
            get { return _lista.AllowDrop; }
            set { _lista.AllowDrop = value; }
        }

        /// <summary>
        /// Builds a new collection on every call from the selected rows, keeping only rows tagged
        /// exactly as AudioListTrack, so playlist header rows are left out. Changes to the returned
        /// collection do not reach the list, because no handler is attached to it.
        /// </summary>
        public AudioListTrackCollection Seleccionadas
        {
            get { return new AudioListTrackCollection(_lista.SelectedItems.Cast<ListViewItem>().Where(it => it.Tag.GetType() == typeof(AudioListTrack)).Select(it => it.Tag as AudioListTrack)); }
        }


        public event EventHandler PistasSeleccionadasCambio;
        protected void OnPistasSeleccionadasCambio(EventArgs e)
        {
            if (PistasSeleccionadasCambio != null) PistasSeleccionadasCambio(this, e);
        }
        /// <summary>
        /// PistasInsertadas and PistasBorradas fire once per Tracks notification and carry every
        /// track in that notification.
        /// </summary>
        public event AudioListPistasEventHandler PistasBorradas;
        protected void OnPistasInsertadas(AudioListPistasEventArgs e)
        {
            if (PistasInsertadas != null) PistasInsertadas(this, e);
        }
        public event AudioListPistasEventHandler PistasInsertadas;
        protected void OnPistasBorradas(AudioListPistasEventArgs e)
        {
            if (PistasBorradas != null) PistasBorradas(this, e);
        }
        public event AudioListPistasMovidasEventHandler PistasMovidas;
        protected void OnPistasMovidas(AudioListPistasMovidasEventArgs e)
        {
            if (PistasMovidas != null) PistasMovidas(this, e);
        }

        /// <summary>
        /// When on, each track title is prefixed with its 1-based row index padded to three
        /// characters, such as "  3- Title" on the third row. Playlist header rows are counted in
        /// that index.
        /// </summary>
        public bool MostrarPosicionPistas
        {
            get { return _mostrarPosicionPistas; }
            set
            {
                if (_mostrarPosicionPistas == value) return;
                _mostrarPosicionPistas = value;
                _lista.Invalidate();
            }
        }
        public bool IsScrolling
        {
            get;
            private set;
        }
        /// <summary>
        /// Turning this off also clears _scrolling, so the overlay is not drawn again until a new
        /// scroll starts.
        /// </summary>
        public bool MostrarPistaDuranteScroll
        {
            get { return _mostrarPistaDuranteScroll; }
            set
            {
                if (_mostrarPistaDuranteScroll == value) return;
                _mostrarPistaDuranteScroll = value;
                if (!_mostrarPistaDuranteScroll) _scrolling = false;
            }
        }

        /// <summary>
        /// Counts only track rows, so playlist headers do not advance the position. With rows
        /// [playlist, trackA, trackB], trackB gives 1. Returns -1 when the track has no row.
        /// </summary>
        public int GetPosicionPista(AudioListTrack track)
        {
            int i = 0;

            foreach (ListViewItem item in _lista.Items)
            {
                if (item.Tag.GetType() != typeof(AudioListTrack)) continue;
                if (item.Tag == track) return i;
                i++;
            }

            return -1;
        }

        public void AsegurarVisible(AudioListTrack track)
        {
            // A track without a row gives a null item, and IndexOf then returns -1, so the method
            // does nothing.
            if (track == null) return;
            int idx = _lista.Items.IndexOf(GetItemLista(track));
            if (idx < 0) return;
            _lista.EnsureVisible(idx);

        }
        public void AsegurarVisibleActual()
        {
            AsegurarVisible(PistaReproduciendose);
        }

        /// <summary>
        /// Added tracks are appended at the end of the list whatever their position in the
        /// collection, and removed tracks lose their row. Actions other than Add and Remove, such
        /// as Reset, Move or Replace, leave the rows untouched.
        /// </summary>
        private void Tracks_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (_eventosColeccionesSuspendidos) return;

            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    var pistasInsertadas = new List<AudioListTrack>();
                    foreach (AudioListTrack item in e.NewItems.Cast<AudioListTrack>())
                    {
                        item.PropertyChanged += TrackItem_PropertyChanged;
                        pistasInsertadas.Add(item);
                        CrearNuevoItem(item);
                    }
                    var eventArgsInsertadas = new AudioListPistasEventArgs(pistasInsertadas);
                    OnPistasInsertadas(eventArgsInsertadas);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    var pistasBorradas = new List<AudioListTrack>();
                    foreach (AudioListTrack item in e.OldItems.Cast<AudioListTrack>())
                    {
                        BorrarItem(item);
                        pistasBorradas.Add(item);
                    }
                    var eventArgsBorradas = new AudioListPistasEventArgs(pistasBorradas);
                    OnPistasBorradas(eventArgsBorradas);
                    break;
            }
        }
        /// <summary>
        /// A Playlist change repaints the whole list, because it changes the indentation of the
        /// title. An Error change repaints only that track's row. A Descripcion change updates the
        /// row tooltip.
        /// </summary>
        private void TrackItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (_eventosColeccionesSuspendidos) return;

            if (e.PropertyName == "Playlist") _lista.Invalidate();
            if (e.PropertyName == "Error")
            {
                var item = GetItemLista(sender as AudioListItem);
                if (item == null) return;
                var rect = _lista.GetItemRect(_lista.Items.IndexOf(item), ItemBoundsPortion.Entire);
                _lista.Invalidate(rect);
            }
            if (e.PropertyName == "Descripcion")
            {
                var pista = sender as AudioListTrack;
                var item = GetItemLista(pista);
                if (item != null) item.ToolTipText = pista.Descripcion;
            }
        }
        /// <summary>
        /// A new playlist's header row goes at the row of its earliest track, so it sits above its
        /// tracks; a playlist with no tracks is appended. Only Add is handled, and this handler
        /// does not check the suspension flag.
        /// </summary>
        private void Playlists_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    foreach (AudioListPlaylist item in e.NewItems.Cast<AudioListPlaylist>())
                    {
                        item.PropertyChanged += PlaylistItem_PropertyChanged;
                        item.Tracks.CollectionChanged += PlaylistItem_Tracks_CollectionChanged;
                        if (item.Tracks.Count > 0)
                        {
                            var idx = BuscarIndicePlaylist(item);
                            CrearNuevoItem(item, idx);
                        }
                        else CrearNuevoItem(item);
                    }
                    break;
            }
        }
        private void PlaylistItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (_eventosColeccionesSuspendidos) return;

            _lista.Invalidate();
        }
        /// <summary>
        /// Keeps the header above the playlist's first track after its track set changes. The
        /// playlist is found by the reference of its Tracks collection. The index is searched again
        /// after the removal because removing the header shifts the rows below it. Example: header
        /// at row 0 and first track at row 3; after the removal that track is at row 2, so the
        /// header goes back in at row 2.
        /// </summary>
        private void PlaylistItem_Tracks_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (_eventosColeccionesSuspendidos) return;

            var plist = Playlists.FirstOrDefault(p => ReferenceEquals(p.Tracks, sender));
            if (plist == null) return;
            var idx = BuscarIndicePlaylist(plist);
            var item = GetItemLista(plist);
            if (item.Index != idx)
            {
                _lista.BeginUpdate();
                _lista.Items.Remove(item);
                idx = BuscarIndicePlaylist(plist);
                _lista.Items.Insert(idx, item);
                _lista.EndUpdate();
                _lista.Invalidate();
            }
        }

        /// <summary>
        /// Linear scan comparing each row's Tag with the given item; returns null when there is no
        /// match.
        /// </summary>
        private ListViewItem GetItemLista(AudioListItem track)
        {
            foreach (ListViewItem item in _lista.Items)
            {
                if (track == (item.Tag as AudioListItem)) return item;
            }
            return null;
        }

        private void CrearNuevoItem(AudioListItem item)
        {
            CrearNuevoItem(item, -1);
        }
        /// <summary>
        /// Only items whose exact type is AudioListTrack get a tooltip. A negative idx appends the
        /// row; otherwise the row is inserted at idx.
        /// </summary>
        private void CrearNuevoItem(AudioListItem item, int idx)
        {
            var listItem = new ListViewItem();
            if (typeof(AudioListTrack) == item.GetType())
            {
                var track = item as AudioListTrack;
                listItem.ToolTipText = track.Descripcion;
            }
            listItem.Tag = item;

            _lista.BeginUpdate();
            if (idx >= 0) _lista.Items.Insert(idx, listItem);
            else _lista.Items.Add(listItem);
            _lista.EndUpdate();
        }
        /// <summary>
        /// Returns the smallest row index holding any of the playlist's tracks. For example, tracks
        /// at rows 4 and 7 give 4. When no row matches, it returns Items.Count, which is the append
        /// position.
        /// </summary>
        private int BuscarIndicePlaylist(AudioListPlaylist plist)
        {
            var idx = _lista.Items.Count;
            foreach (ListViewItem item in _lista.Items)
            {
                if (plist.Tracks.Contains(item.Tag as AudioListTrack)) idx = Math.Min(idx, item.Index);
            }
            return idx;
        }
        /// <summary>
        /// Only rows tagged with an AudioListTrack can match, so playlist headers are never removed
        /// here. Only the first matching row is removed.
        /// </summary>
        private void BorrarItem(AudioListItem item)
        {
            for (var i = 0; i < _lista.Items.Count; i++)
            {
                if (item == (_lista.Items[i].Tag as AudioListTrack))
                {
                    _lista.BeginUpdate();
                    _lista.Items.RemoveAt(i);
                    _lista.EndUpdate();
                    return;
                }
            }
        }

        /// <summary>
        /// While the flag is set, the draw handlers paint nothing. The flag is a plain bool rather
        /// than a counter, so the first EndUpdate ends nested calls. EndUpdate repaints the control
        /// and its children only if an update was pending.
        /// </summary>
        public void BeginUpdate()
        {
            _actualizandoItems = true;
        }
        public void EndUpdate()
        {
            if (_actualizandoItems)
            {
                _actualizandoItems = false;
                this.Invalidate(true);
            }
        }

        #region "DrawItems"
        /// <summary>
        /// Row under the cursor during a drag, or -1 for none.
        /// </summary>
        int _ddIndexTarget;
        /// <summary>
        /// Lowest row index of the dragged selection.
        /// </summary>
        int _ddIndexSource;
        /// <summary>
        /// The column width is split into a title part and a duration part, both measured in
        /// RefreshColumnsWidth.
        /// </summary>
        int _widthTitulo;
        int _widthTiempo;
        bool _mostrarPosicionPistas;
        bool _mostrarPistaDuranteScroll;
        bool _actualizandoItems;
        AoListViewDragHelper _ddHelper;

        AudioListTrack _pistaReproduciendose;

        /// <summary>
        /// The column fills the list width minus the vertical scrollbar width and 1. The duration
        /// part is sized to " 00:00:00" measured in bold, and the title gets the rest. Example: a
        /// 299-pixel list with a 17-pixel scrollbar gives 281; if the time text measures 60, the
        /// title gets 221. Nothing is recomputed when the width is negative or unchanged.
        /// </summary>
        private void RefreshColumnsWidth()
        {
            var width = _lista.Bounds.Width;
            width -= SystemInformation.VerticalScrollBarWidth + 1;
            _lista.SuspendLayout();
            if (width >= 0 && width != _colTexto.Width)
            {
                _colTexto.Width = width;
                using (var fontDummy = new Font(this.Font, FontStyle.Bold))
                {
                    using (var graphicsDummy = _lista.CreateGraphics())
                        _widthTiempo = Convert.ToInt32(graphicsDummy.MeasureString(" 00:00:00", fontDummy).Width);
                }

                _widthTitulo = width - _widthTiempo;
            }
            _lista.ResumeLayout(true);
        }

        private void _lista_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            // Default drawing is turned off in every case; while an update is in progress the row
            // is left unpainted.
            e.DrawDefault = false;
            if (_actualizandoItems) return;
            e.DrawBackground();
            e.DrawText();
            e.DrawFocusRectangle();
        }
        private void _lista_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
            e.DrawDefault = false;
            if (_actualizandoItems) return;
            var graphics = e.Graphics;

            // Steps run in a fixed order: background, then selection or playing colour, then title
            // and duration, then the drop marker, so the marker stays on top, and finally the
            // focus rectangle.
            e.DrawBackground();
            if ((e.ItemState & ListViewItemStates.Selected) != 0)
            {
                using (var brush = new SolidBrush(SystemColors.Highlight))
                    graphics.FillRectangle(brush, e.Bounds);
            }
            else if (_pistaReproduciendose == e.Item.Tag)
            {
                using (var brush = new SolidBrush(Color.LightBlue))
                    graphics.FillRectangle(brush, e.Bounds);
            }

            PintarTextoTitulo(e);
            PintarTextoDuracion(e);

            PintarMarcaDestinoDragDrop(e);

            e.DrawFocusRectangle(e.Bounds);
        }
        /// <summary>
        /// Playlist headers are drawn in bold. A track without Text shows its Source instead.
        /// Tracks that belong to a playlist are indented 10 pixels, and the title area shrinks by
        /// the same amount so it still ends at _widthTitulo.
        /// </summary>
        private void PintarTextoTitulo(DrawListViewSubItemEventArgs e)
        {
            var text = "";
            var originalBounds = e.Bounds;
            var bounds = new Rectangle(originalBounds.Location, new Size(_widthTitulo, originalBounds.Height));
            var fuente = this.Font.Clone() as Font;
            if (e.Item.Tag.GetType() == typeof(AudioListPlaylist))
            {
                text = (e.Item.Tag as AudioListPlaylist).Text;
                fuente = new Font(this.Font, FontStyle.Bold);
            }
            else
            {
                var track = e.Item.Tag as AudioListTrack;
                if (string.IsNullOrEmpty(track.Text)) text = track.Source;
                else text = track.Text;
                if (_mostrarPosicionPistas) text = string.Format("{0,3}- {1} ", e.ItemIndex + 1, text);

                if (track.Playlist != null)
                {
                    bounds.X += 10;
                    bounds.Width -= 10;
                }
            }

            var foreColor = (e.ItemState == ListViewItemStates.Selected) ? SystemColors.HighlightText : _lista.ForeColor;
            TextRenderer.DrawText(e.Graphics, text, fuente, Rectangle.Round(bounds), foreColor, TextFormatFlags.VerticalCenter | TextFormatFlags.WordEllipsis);

            fuente.Dispose();
        }
        /// <summary>
        /// Draws right-aligned in the strip that starts _widthTitulo pixels into the row. A track
        /// flagged with Error shows the word "Error" instead of its duration.
        /// </summary>
        private void PintarTextoDuracion(DrawListViewSubItemEventArgs e)
        {
            var originalBounds = e.Bounds;
            var bounds = new Rectangle(originalBounds.X + _widthTitulo, originalBounds.Y, _widthTiempo, originalBounds.Height);
            var text = "";
            var fuente = this.Font.Clone() as Font;
            if (e.Item.Tag.GetType() == typeof(AudioListPlaylist))
            {
                text = (e.Item.Tag as AudioListPlaylist).Duration.ToString();
                fuente = new Font(this.Font, FontStyle.Bold);
            }
            else
            {
                var track = e.Item.Tag as AudioListTrack;
                text = (track.Error) ? "Error" : track.Duration.ToString();
            }

            var foreColor = (e.ItemState == ListViewItemStates.Selected) ? SystemColors.HighlightText : _lista.ForeColor;
            TextRenderer.DrawText(e.Graphics, text, fuente, Rectangle.Round(bounds), foreColor, TextFormatFlags.Right | TextFormatFlags.VerticalCenter);

            fuente.Dispose();
        }
        /// <summary>
        /// When the dragged rows lie below the target (a drag upward), the line is drawn on the
        /// target's top edge; otherwise it goes on the bottom edge, at Bottom - 1 so it stays
        /// inside the row. The line is twice as thick on the first or last row.
        /// </summary>
        private void PintarMarcaDestinoDragDrop(DrawListViewSubItemEventArgs e)
        {
            var bounds = e.Bounds;
            if (_ddIndexTarget == e.ItemIndex)
            {
                PointF a, b;
                float penW = 1.5f;
                if (_ddIndexSource > _ddIndexTarget)
                {
                    a = new PointF(bounds.Left, bounds.Top);
                    b = new PointF(bounds.Right, bounds.Top);
                    if (e.ItemIndex == 0) penW *= 2;
                }
                else
                {
                    b = new PointF(bounds.Right, bounds.Bottom - 1);
                    a = new PointF(bounds.Left, bounds.Bottom - 1);
                    if (e.ItemIndex == _lista.Items.Count - 1) penW *= 2;

                }

                using (var pen = new Pen(Brushes.Blue, penW))
                    e.Graphics.DrawLine(pen, a, b);
            }
        }

        /// <summary>
        /// Playlist headers cannot be dragged, and a selection that holds any track belonging to a
        /// playlist cancels the drag. The payload is an array of the selected tracks.
        /// </summary>
        private void _lista_ItemDrag(object sender, ItemDragEventArgs e)
        {
            var item = (e.Item as ListViewItem);
            if (item.Tag.GetType() == typeof(AudioListPlaylist)) return;

            var playlistSelected = Seleccionadas.Where(s => s.Playlist != null).Count();
            if (playlistSelected > 0) return;

            // This is the lowest row of the selection. It is only used to decide which
            // edge of the target row gets the drop marker.
            _ddIndexSource = Seleccionadas.Min(t => _lista.Items.IndexOf(GetItemLista(t)));
            _lista.DoDragDrop((Seleccionadas.ToArray()), DragDropEffects.Move);
        }
        private void _lista_DragDrop(object sender, DragEventArgs e)
        {
            // Only a Move drop reorders the rows; the array payload is read through
            // IList<AudioListTrack>, which arrays implement.
            if (e.Effect == DragDropEffects.Move)
            {
                var movidas = e.Data.GetData(typeof(AudioListTrack[])) as IList<AudioListTrack>;
                MoverPistas(movidas, _ddIndexTarget);
                _ddIndexTarget = -1;
            }
        }
        /// <summary>
        /// Rejects a point with no row, a payload that is not an AudioListTrack array, a row that
        /// is itself being dragged, and a row that is a header or a playlist track. Each rejection
        /// clears the target.
        /// </summary>
        private void _lista_DragOver(object sender, DragEventArgs e)
        {
            var point = _lista.PointToClient(new Point(e.X, e.Y));
            var item = _lista.GetItemAt(point.X, point.Y);
            if (item == null)
            {
                e.Effect = DragDropEffects.None;
                _ddIndexTarget = -1;
                return;
            }

            var pistas = e.Data.GetData(typeof(AudioListTrack[])) as IList<AudioListTrack>;
            if (pistas == null)
            {
                e.Effect = DragDropEffects.None;
                _ddIndexTarget = -1;
                return;
            }
            var idx = item.Index;
            // The checks and the repaint of the marker run only when the cursor moves to a
            // different row.
            if (idx != _ddIndexTarget)
            {
                bool esIgual = false;
                foreach (ListViewItem it in _lista.Items)
                {
                    if (pistas.Contains(it.Tag as AudioListTrack) && it.Index == idx)
                    {
                        esIgual = true;
                        break;
                    }
                }
                if (esIgual)
                {
                    e.Effect = DragDropEffects.None;
                    _ddIndexTarget = -1;
                    return;
                }
                var pistaDestino = _lista.Items[idx].Tag as AudioListTrack;
                if (pistaDestino == null || pistaDestino.Playlist != null)
                {
                    e.Effect = DragDropEffects.None;
                    _ddIndexTarget = -1;
                    return;
                }

                _ddIndexTarget = idx;
                e.Effect = DragDropEffects.Move;
                _lista.Invalidate();
            }
            else
            {
                // Same row as the accepted target, so the effect set when it was accepted is kept.
                _ddIndexTarget = idx;
                if (_ddIndexTarget >= 0) e.Effect = DragDropEffects.Move;
                else e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Rows are processed in list order, so several moved tracks keep their relative order.
        /// Dragging down places them below the target, and dragging up places them above it,
        /// matching the marker. Example: rows [A,B,C,D,E] with B moved to target 3 gives
        /// finalArriba 4; after removing B, the index drops to 3, giving [A,C,D,B,E]. Moving D to
        /// target 1 gives [A,D,B,C,E]. Only the list rows move here; Tracks is not changed.
        /// </summary>
        private void MoverPistas(IList<AudioListTrack> movidas, int insertIndex)
        {
            var infoMovidas = new List<AudioListPistasMovidasEventArgs.PistaMovida>();
            var finalArriba = insertIndex;
            if (movidas.Min(t => _lista.Items.IndexOf(GetItemLista(t))) < insertIndex) finalArriba++;

            _lista.BeginUpdate();

            var itemsAMover = _lista.Items.Cast<ListViewItem>().Where(it => movidas.Contains(it.Tag as AudioListTrack)).ToArray();
            var idxsAMover = _lista.Items.Cast<ListViewItem>().Where(it => movidas.Contains(it.Tag as AudioListTrack)).Select(it => it.Index).ToArray();

            foreach (var item in itemsAMover)
            {
                var fromIdx = item.Index;
                var toIdx = finalArriba;
                _lista.Items.RemoveAt(fromIdx);
                if (toIdx > fromIdx)
                {
                    toIdx--;
                    finalArriba--;
                }
                _lista.Items.Insert(toIdx, item);

                finalArriba++;
            }

            // OldIndex is the row before the move; NewIndex is set to insertIndex for every moved
            // track.
            for (var i = 0; i < itemsAMover.Length; i++)
            {
                var info = new AudioListPistasMovidasEventArgs.PistaMovida();
                info.Pista = itemsAMover[i].Tag as AudioListTrack;
                info.OldIndex = idxsAMover[i];
                info.NewIndex = insertIndex;
                infoMovidas.Add(info);
            }
            _lista.EndUpdate();

            var eventArgs = new AudioListPistasMovidasEventArgs(infoMovidas);
            OnPistasMovidas(eventArgs);
        }

        /// <summary>
        /// _scrolling controls the overlay; _firstVisibleItem is the track whose text the overlay
        /// shows.
        /// </summary>
        bool _scrolling;
        ScrollEventType _lastScrollType;
        ListViewItem _firstVisibleItem;
        private void _lista_Scroll(object sender, ScrollEventArgs e)
        {
            // A scroll start is detected when the previous event was EndScroll. Ending a scroll
            // repaints the list to remove the overlay.
            if (e.Type == ScrollEventType.EndScroll) ScrollEnded();
            else if (_lastScrollType == ScrollEventType.EndScroll) ScrollStarted();
            _lastScrollType = e.Type;

            ScrollTick();
        }
        private void ScrollStarted()
        {
            _scrolling = true;
        }
        private void ScrollEnded()
        {
            _scrolling = false;
            _lista.Invalidate();
        }
        /// <summary>
        /// Picks the first track row whose rectangle lies wholly inside _lista.Bounds, skipping
        /// headers, and then repaints so the overlay shows it.
        /// </summary>
        private void ScrollTick()
        {
            _firstVisibleItem = null;
            foreach (ListViewItem item in _lista.Items)
            {
                if (item.Tag.GetType() != typeof(AudioListTrack)) continue;
                var itemRect = item.Bounds;
                if (Rectangle.Intersect(_lista.Bounds, itemRect) == itemRect)
                {
                    _firstVisibleItem = item;
                    break;
                }
            }
            _lista.Invalidate();
        }
        /// <summary>
        /// Draws only while this option is on and a scroll is running. The band covers the middle
        /// third of the height, inset 5 pixels at each side, and the text is centred in the whole
        /// client area in a font 3 units larger.
        /// </summary>
        private void _lista_Paint(object sender, PaintEventArgs e)
        {
            if (!_mostrarPistaDuranteScroll) return;
            if (_scrolling && _firstVisibleItem != null)
            {
                var track = _firstVisibleItem.Tag as AudioListTrack;
                var text = string.Format("{0}", track.Text);
                var bounds = _lista.ClientRectangle;
                using (var fonte = new Font(this.Font.FontFamily, this.Font.Size + 3))
                {
                    var rectBackground = new Rectangle(new Point(bounds.X + 5, bounds.Height / 3), new Size(bounds.Width - 10, bounds.Height / 3));
                    e.Graphics.FillRectangle(new SolidBrush(DalvaRel.FondoGrisClaro), rectBackground);
                    e.Graphics.DrawRectangle(Pens.Black, rectBackground);
                    TextRenderer.DrawText(e.Graphics, text, fonte, bounds, _lista.ForeColor, DalvaRel.FondoGrisClaro, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordEllipsis);
                }
            }
        }
        #endregion
    }
}
