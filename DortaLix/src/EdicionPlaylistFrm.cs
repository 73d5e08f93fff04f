#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using AoComponents.UI.Legacy;
using DorteVik;
using ZenteTo;
using Evbeto.AIP;
using Evbeto.AIP.Services.Player;

#endregion

namespace DortaLix
{
    /// <summary>
    /// Formulario para la edición de las listas de reproducción del PlaylistPlayer
    /// </summary>
    public class EdicionPlaylistFrm : Form, ICulturizable
    {
        #region Controles

        private Label _lbNombre;
        private Label _lbDuracion;
        private TextBox _txNombre;
        private ExplorerTreeView _explorer;
        private ListView _archivos;
        private ColumnHeader _colNombrePistaDirectorio;
        private ColumnHeader _colDuracionPistaDirectorio;
        private ListView _playlist;
        private ColumnHeader _colNombrePistaPlaylist;
        private ColumnHeader _colDuracionPistaPlaylist;
        private Button _btCancelar;
        private Button _btAceptar;
        private Label _lbPlaylist;
        private Label _lbArchivos;
        private Button _btTop;
        private Button _btUp;
        private Button _btDown;
        private Button _btBottom;
        private Button _btIncluir;
        private Button _btBorrar;
        private Button _btDuplicar;
        private Button _btBorrarTodo;
        private Button _btIncluirTodo;
        private Panel panel1;
        private Label _lbPreviewTitulo;
        private Button _btPlay;
        private Button _btStop;
        private ErrorProvider _errores;
        private ToolTip _tooltip;
        private IContainer components;

        #endregion

        #region Campos

        /// <summary>
        /// Lista interna de las pistas de la lista
        /// </summary>
        private List<Guid> _pistas;

        /// <summary>
        /// Lista de pistas que no existen en disco de la playlist actual, esto nunca tiene que ocurrir porque las
        /// listas de reproducción deberían integrar las canciones a su carpeta y se deberían controlar si hay
        /// cambios en los archivos en disco para reflejarlos en las listas, pero en fin, este programa peta por todos lados
        /// </summary>
        private Dictionary<Guid, MediaInfo> _pistasNoExisten;

        /// <summary>
        /// Directorio acutal que se está mostrando en la lista de material disponible en disco
        /// </summary>
        private string _directorioActual;

        /// <summary>
        /// Componente que permite hacer DragAndDrop de un elemento ListView a otro
        /// </summary>
        private AoListViewDragHelper _ddHelper;

        /// <summary>
        /// Player para previsionar el audio de los archivos del directorio
        /// </summary>
        private SimplePlayer _previewDirectorio;

        /// <summary>
        /// Player para previsionar el audio de la playlist
        /// </summary>
        private SimplePlayer _previewPlaylist;

        /// <summary>
        /// Animación de espera para indicar mientras se carga el directorio
        /// </summary>
        private AoWaitComponent _animacionEspera;

        /// <summary>
        /// Panel transparente usado para indicar la animación de espera
        /// </summary>
        private Label _panelEspera;

        /// <summary>
        /// Indica si se debe cancelar la carga del directorio, mientras se está haciendo en segundo plano
        /// </summary>
        private bool _cancelarAsyncCargarDirectorio;

        /// <summary>
        /// Hilo aciclo que lista el contenido del directorio en segundo plano
        /// </summary>
        private Thread _hiloCargaDirectorio;

        /// <summary>
        /// índice del item de la playlist sobre el que se está haciendo el arrastre del elemento actual
        /// </summary>
        private int _itIndexDragDestinoActual;

        /// <summary>
        /// Item actualmente seleccionado en la playlist o en el navegador externo
        /// </summary>
        private ListViewItem _itSeleccionado;

        /// <summary>
        /// Hay algo sonando actualmente?
        /// </summary>
        private bool _sonandoAlgo;

        #endregion

        #region Eventos

        /// <summary>
        /// Para la validación del nombre de la playlist
        /// </summary>
        public event CancelEventHandler ValidandoNombre;

        #endregion

        #region Constructores

        /// <summary>
        /// Modo edición de listas de reproducción
        /// </summary>
        /// <param name="nombre">Nombre de la lista</param>
        /// <param name="pistas">Información de las pistas de la lista</param>
        public EdicionPlaylistFrm(string nombre, MediaInfo[] pistas)
        {
            // If any step throws, the finally disposes the half-built form before the exception
            // propagates.
            var tempError = true;
            try
            {
                InitializeComponent();

                _txNombre.Text = nombre;
                NombreListaOriginal = nombre;

                // Init must run before InicializarPistas because it creates _pistas,
                // _pistasNoExisten and _previewPlaylist.
                Init();
                InicializarPistas(pistas);

                RefrescarPlaylist();
                PintarDuracionLista();

                tempError = false;
            }
            finally
            {
                if (tempError) base.Dispose(true);
            }
        }

        /// <summary>
        /// Modo nueva lista
        /// </summary>
        public EdicionPlaylistFrm()
        {
            var tempError = true;
            try
            {
                InitializeComponent();

                NombreListaOriginal = "";
                // In new-list mode the explorer shows only folders.
                _explorer.SoloCarpetas = true;

                Init();

                tempError = false;
            }
            finally
            {
                if (tempError) base.Dispose(true);
            }
        }

        #endregion

        #region Código personalizado

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        #endregion

        #region Código generado por el diseñador

        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(EdicionPlaylistFrm));
            this._lbNombre = new Label();
            this._lbDuracion = new Label();
            this._txNombre = new TextBox();
            this._explorer = new ExplorerTreeView();
            this._archivos = new ListView();
            this._colNombrePistaDirectorio = new ColumnHeader();
            this._colDuracionPistaDirectorio = new ColumnHeader();
            this._playlist = new ListView();
            this._colNombrePistaPlaylist = new ColumnHeader();
            this._colDuracionPistaPlaylist = new ColumnHeader();
            this._btCancelar = new Button();
            this._btAceptar = new Button();
            this._lbPlaylist = new Label();
            this._lbArchivos = new Label();
            this._btTop = new Button();
            this._btUp = new Button();
            this._btDown = new Button();
            this._btBottom = new Button();
            this._btIncluir = new Button();
            this._btBorrar = new Button();
            this._btDuplicar = new Button();
            this._btBorrarTodo = new Button();
            this._btIncluirTodo = new Button();
            this.panel1 = new Panel();
            this._btStop = new Button();
            this._lbPreviewTitulo = new Label();
            this._btPlay = new Button();
            this._errores = new ErrorProvider(this.components);
            this._tooltip = new ToolTip(this.components);
            this.panel1.SuspendLayout();
            ((ISupportInitialize)(this._errores)).BeginInit();
            this.SuspendLayout();
            // 
            // _lbNombre
            // 
            this._lbNombre.AutoSize = true;
            this._lbNombre.Location = new Point(12, 9);
            this._lbNombre.Name = "_lbNombre";
            this._lbNombre.Size = new Size(66, 13);
            this._lbNombre.TabIndex = 0;
            this._lbNombre.Text = "_NOMBRE_";
            // 
            // _lbDuracion
            // 
            this._lbDuracion.AutoSize = true;
            this._lbDuracion.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this._lbDuracion.Location = new Point(199, 23);
            this._lbDuracion.Name = "_lbDuracion";
            this._lbDuracion.Size = new Size(57, 20);
            this._lbDuracion.TabIndex = 1;
            this._lbDuracion.Text = "label2";
            // 
            // _txNombre
            // 
            this._txNombre.Location = new Point(12, 25);
            this._txNombre.Name = "_txNombre";
            this._txNombre.Size = new Size(157, 20);
            this._txNombre.TabIndex = 2;
            // 
            // _explorer
            // 
            this._explorer.Location = new Point(457, 75);
            this._explorer.Name = "_explorer";
            this._explorer.Size = new Size(372, 177);
            this._explorer.SoloCarpetas = false;
            this._explorer.TabIndex = 3;
            // 
            // _archivos
            // 
            this._archivos.Columns.AddRange(new ColumnHeader[] {
            this._colNombrePistaDirectorio,
            this._colDuracionPistaDirectorio});
            this._archivos.FullRowSelect = true;
            this._archivos.Location = new Point(457, 283);
            this._archivos.Name = "_archivos";
            this._archivos.ShowItemToolTips = true;
            this._archivos.Size = new Size(374, 207);
            this._archivos.TabIndex = 4;
            this._archivos.UseCompatibleStateImageBehavior = false;
            this._archivos.View = View.Details;
            // 
            // _colNombrePistaDirectorio
            // 
            this._colNombrePistaDirectorio.Text = "_NOMBRE_";
            this._colNombrePistaDirectorio.Width = 257;
            // 
            // _colDuracionPistaDirectorio
            // 
            this._colDuracionPistaDirectorio.Text = "_DURACION_";
            this._colDuracionPistaDirectorio.Width = 93;
            // 
            // _playlist
            // 
            this._playlist.Columns.AddRange(new ColumnHeader[] {
            this._colNombrePistaPlaylist,
            this._colDuracionPistaPlaylist});
            this._playlist.FullRowSelect = true;
            this._playlist.Location = new Point(11, 75);
            this._playlist.Name = "_playlist";
            this._playlist.ShowItemToolTips = true;
            this._playlist.Size = new Size(374, 415);
            this._playlist.TabIndex = 5;
            this._playlist.UseCompatibleStateImageBehavior = false;
            this._playlist.View = View.Details;
            // 
            // _colNombrePistaPlaylist
            // 
            this._colNombrePistaPlaylist.Text = "_NOMBRE_";
            this._colNombrePistaPlaylist.Width = 271;
            // 
            // _colDuracionPistaPlaylist
            // 
            this._colDuracionPistaPlaylist.Text = "_DURACION_";
            this._colDuracionPistaPlaylist.Width = 91;
            // 
            // _btCancelar
            // 
            this._btCancelar.Location = new Point(758, 510);
            this._btCancelar.Name = "_btCancelar";
            this._btCancelar.Size = new Size(75, 23);
            this._btCancelar.TabIndex = 6;
            this._btCancelar.Text = "_CANCELAR_";
            this._btCancelar.UseVisualStyleBackColor = true;
            // 
            // _btAceptar
            // 
            this._btAceptar.Location = new Point(677, 510);
            this._btAceptar.Name = "_btAceptar";
            this._btAceptar.Size = new Size(75, 23);
            this._btAceptar.TabIndex = 7;
            this._btAceptar.Text = "_ACEPT_";
            this._btAceptar.UseVisualStyleBackColor = true;
            // 
            // _lbPlaylist
            // 
            this._lbPlaylist.AutoSize = true;
            this._lbPlaylist.Location = new Point(12, 56);
            this._lbPlaylist.Name = "_lbPlaylist";
            this._lbPlaylist.Size = new Size(130, 13);
            this._lbPlaylist.TabIndex = 9;
            this._lbPlaylist.Text = "_ARCHIVOS_PLAYLIST_";
            // 
            // _lbArchivos
            // 
            this._lbArchivos.AutoSize = true;
            this._lbArchivos.Location = new Point(454, 267);
            this._lbArchivos.Name = "_lbArchivos";
            this._lbArchivos.Size = new Size(74, 13);
            this._lbArchivos.TabIndex = 10;
            this._lbArchivos.Text = "_ARCHIVOS_";
            // 
            // _btTop
            // 
            this._btTop.BackgroundImage = ((Image)(resources.GetObject("_btTop.BackgroundImage")));
            this._btTop.BackgroundImageLayout = ImageLayout.Zoom;
            this._btTop.FlatAppearance.BorderSize = 0;
            this._btTop.FlatStyle = FlatStyle.Flat;
            this._btTop.Location = new Point(391, 75);
            this._btTop.Name = "_btTop";
            this._btTop.Size = new Size(42, 37);
            this._btTop.TabIndex = 11;
            this._btTop.Text = "_^_";
            this._btTop.UseVisualStyleBackColor = true;
            // 
            // _btUp
            // 
            this._btUp.BackgroundImage = ((Image)(resources.GetObject("_btUp.BackgroundImage")));
            this._btUp.BackgroundImageLayout = ImageLayout.Zoom;
            this._btUp.FlatAppearance.BorderSize = 0;
            this._btUp.FlatStyle = FlatStyle.Flat;
            this._btUp.Location = new Point(391, 118);
            this._btUp.Name = "_btUp";
            this._btUp.Size = new Size(42, 37);
            this._btUp.TabIndex = 12;
            this._btUp.Text = "_+_";
            this._btUp.UseVisualStyleBackColor = true;
            // 
            // _btDown
            // 
            this._btDown.BackgroundImage = ((Image)(resources.GetObject("_btDown.BackgroundImage")));
            this._btDown.BackgroundImageLayout = ImageLayout.Zoom;
            this._btDown.FlatAppearance.BorderSize = 0;
            this._btDown.FlatStyle = FlatStyle.Flat;
            this._btDown.Location = new Point(391, 161);
            this._btDown.Name = "_btDown";
            this._btDown.Size = new Size(42, 37);
            this._btDown.TabIndex = 13;
            this._btDown.Text = "_-_";
            this._btDown.UseVisualStyleBackColor = true;
            // 
            // _btBottom
            // 
            this._btBottom.BackgroundImage = ((Image)(resources.GetObject("_btBottom.BackgroundImage")));
            this._btBottom.BackgroundImageLayout = ImageLayout.Zoom;
            this._btBottom.FlatAppearance.BorderSize = 0;
            this._btBottom.FlatStyle = FlatStyle.Flat;
            this._btBottom.Location = new Point(391, 204);
            this._btBottom.Name = "_btBottom";
            this._btBottom.Size = new Size(42, 37);
            this._btBottom.TabIndex = 14;
            this._btBottom.Text = "_v_";
            this._btBottom.UseVisualStyleBackColor = true;
            // 
            // _btIncluir
            // 
            this._btIncluir.BackgroundImage = ((Image)(resources.GetObject("_btIncluir.BackgroundImage")));
            this._btIncluir.BackgroundImageLayout = ImageLayout.Zoom;
            this._btIncluir.FlatAppearance.BorderSize = 0;
            this._btIncluir.FlatStyle = FlatStyle.Flat;
            this._btIncluir.Location = new Point(391, 386);
            this._btIncluir.Name = "_btIncluir";
            this._btIncluir.Size = new Size(60, 37);
            this._btIncluir.TabIndex = 15;
            this._btIncluir.Text = "_<_";
            this._btIncluir.UseVisualStyleBackColor = true;
            // 
            // _btBorrar
            // 
            this._btBorrar.BackgroundImage = ((Image)(resources.GetObject("_btBorrar.BackgroundImage")));
            this._btBorrar.BackgroundImageLayout = ImageLayout.Zoom;
            this._btBorrar.FlatAppearance.BorderSize = 0;
            this._btBorrar.FlatStyle = FlatStyle.Flat;
            this._btBorrar.Location = new Point(259, 496);
            this._btBorrar.Name = "_btBorrar";
            this._btBorrar.Size = new Size(60, 35);
            this._btBorrar.TabIndex = 18;
            this._btBorrar.Text = "_BORRAR_";
            this._btBorrar.UseVisualStyleBackColor = true;
            // 
            // _btDuplicar
            // 
            this._btDuplicar.BackgroundImage = ((Image)(resources.GetObject("_btDuplicar.BackgroundImage")));
            this._btDuplicar.BackgroundImageLayout = ImageLayout.Zoom;
            this._btDuplicar.FlatAppearance.BorderSize = 0;
            this._btDuplicar.FlatStyle = FlatStyle.Flat;
            this._btDuplicar.Location = new Point(11, 496);
            this._btDuplicar.Name = "_btDuplicar";
            this._btDuplicar.Size = new Size(60, 35);
            this._btDuplicar.TabIndex = 17;
            this._btDuplicar.Text = "_DUPLICAR_";
            this._btDuplicar.UseVisualStyleBackColor = true;
            // 
            // _btBorrarTodo
            // 
            this._btBorrarTodo.BackgroundImage = ((Image)(resources.GetObject("_btBorrarTodo.BackgroundImage")));
            this._btBorrarTodo.BackgroundImageLayout = ImageLayout.Zoom;
            this._btBorrarTodo.FlatAppearance.BorderSize = 0;
            this._btBorrarTodo.FlatStyle = FlatStyle.Flat;
            this._btBorrarTodo.Location = new Point(325, 496);
            this._btBorrarTodo.Name = "_btBorrarTodo";
            this._btBorrarTodo.Size = new Size(60, 35);
            this._btBorrarTodo.TabIndex = 19;
            this._btBorrarTodo.Text = "_B_TODO_";
            this._btBorrarTodo.UseVisualStyleBackColor = true;
            // 
            // _btIncluirTodo
            // 
            this._btIncluirTodo.BackgroundImage = ((Image)(resources.GetObject("_btIncluirTodo.BackgroundImage")));
            this._btIncluirTodo.BackgroundImageLayout = ImageLayout.Zoom;
            this._btIncluirTodo.FlatAppearance.BorderSize = 0;
            this._btIncluirTodo.FlatStyle = FlatStyle.Flat;
            this._btIncluirTodo.Location = new Point(391, 429);
            this._btIncluirTodo.Name = "_btIncluirTodo";
            this._btIncluirTodo.Size = new Size(60, 37);
            this._btIncluirTodo.TabIndex = 20;
            this._btIncluirTodo.Text = "_<<_";
            this._btIncluirTodo.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this._btStop);
            this.panel1.Controls.Add(this._lbPreviewTitulo);
            this.panel1.Controls.Add(this._btPlay);
            this.panel1.Location = new Point(457, 12);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(372, 46);
            this.panel1.TabIndex = 21;
            // 
            // _btStop
            // 
            this._btStop.BackgroundImage = ((Image)(resources.GetObject("_btStop.BackgroundImage")));
            this._btStop.BackgroundImageLayout = ImageLayout.Zoom;
            this._btStop.FlatAppearance.BorderSize = 0;
            this._btStop.FlatStyle = FlatStyle.Flat;
            this._btStop.Location = new Point(46, 9);
            this._btStop.Name = "_btStop";
            this._btStop.Size = new Size(28, 28);
            this._btStop.TabIndex = 17;
            this._btStop.Text = "#";
            this._btStop.UseVisualStyleBackColor = true;
            // 
            // _lbPreviewTitulo
            // 
            this._lbPreviewTitulo.AutoEllipsis = true;
            this._lbPreviewTitulo.Location = new Point(91, 19);
            this._lbPreviewTitulo.Name = "_lbPreviewTitulo";
            this._lbPreviewTitulo.Size = new Size(278, 13);
            this._lbPreviewTitulo.TabIndex = 16;
            this._lbPreviewTitulo.Text = "<TITULO>";
            // 
            // _btPlay
            // 
            this._btPlay.BackgroundImage = ((Image)(resources.GetObject("_btPlay.BackgroundImage")));
            this._btPlay.BackgroundImageLayout = ImageLayout.Zoom;
            this._btPlay.FlatAppearance.BorderSize = 0;
            this._btPlay.FlatStyle = FlatStyle.Flat;
            this._btPlay.Location = new Point(12, 9);
            this._btPlay.Name = "_btPlay";
            this._btPlay.Size = new Size(28, 28);
            this._btPlay.TabIndex = 15;
            this._btPlay.Text = ">";
            this._btPlay.UseVisualStyleBackColor = true;
            // 
            // _errores
            // 
            this._errores.ContainerControl = this;
            // 
            // EdicionPlaylistFrm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(845, 545);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this._btIncluirTodo);
            this.Controls.Add(this._btBorrarTodo);
            this.Controls.Add(this._btBorrar);
            this.Controls.Add(this._btDuplicar);
            this.Controls.Add(this._btIncluir);
            this.Controls.Add(this._btBottom);
            this.Controls.Add(this._btDown);
            this.Controls.Add(this._btUp);
            this.Controls.Add(this._btTop);
            this.Controls.Add(this._lbArchivos);
            this.Controls.Add(this._lbPlaylist);
            this.Controls.Add(this._btAceptar);
            this.Controls.Add(this._btCancelar);
            this.Controls.Add(this._playlist);
            this.Controls.Add(this._archivos);
            this.Controls.Add(this._explorer);
            this.Controls.Add(this._txNombre);
            this.Controls.Add(this._lbDuracion);
            this.Controls.Add(this._lbNombre);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EdicionPlaylistFrm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "EdicionPlaylistFrm";
            this.panel1.ResumeLayout(false);
            ((ISupportInitialize)(this._errores)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region Propiedades

        /// <summary>
        /// Indica si ha habido algún cambio en las pistas durante la edición
        /// </summary>
        public bool HayCambiosPistas { get; set; }

        /// <summary>
        /// Nombre original lista
        /// </summary>
        public string NombreListaOriginal { get; set; }

        /// <summary>
        /// Array de información de las pistas de la playlist en este momento
        /// </summary>
        public MediaInfo[] Pistas
        {
            get
            {
                List<MediaInfo> l = new List<MediaInfo>();

                for (int c = 0; c < _pistas.Count; c++)
                {
                    Guid id = _pistas[c];

                    // Missing tracks are returned with their original MediaInfo so saving the list
                    // does not drop them.
                    if (_pistasNoExisten.ContainsKey(id) == true)
                        l.Add(_pistasNoExisten[id]);
                    else
                        l.Add(_previewPlaylist.MediaInfoByID(id));
                }
                return l.ToArray();
            }
        }

        /// <summary>
        /// Nombre actual de la lista
        /// </summary>
        public string NombreLista
        {
            get { return _txNombre.Text; }
        }

        #endregion

        #region Métodos

        /// <summary>
        /// Inicialización del formulario
        /// </summary>
        private void Init()
        {
            _lbDuracion.Text = "";
            _directorioActual = string.Empty;
            _pistas = new List<Guid>();
            _pistasNoExisten = new Dictionary<Guid, MediaInfo>();

            _animacionEspera = new AoWaitComponent();
            // The label covers exactly the file list area and is brought to the front so the wait
            // animation is drawn over it while loading.
            Controls.Add(_panelEspera = new Label());
            _panelEspera.AutoSize = false;
            _panelEspera.BringToFront();
            _panelEspera.Visible = false;
            _panelEspera.Location = _archivos.Location;
            _panelEspera.Size = _archivos.Size;

            _previewDirectorio = new SimplePlayer();
            _previewDirectorio.Playing += _previewPlayers_Playing;
            _previewDirectorio.Stopped += _previewPlayers_Stopped;

            _previewPlaylist = new SimplePlayer();
            _previewPlaylist.Playing += _previewPlayers_Playing;
            _previewPlaylist.Stopped += _previewPlayers_Stopped;

            _ddHelper = new AoListViewDragHelper(_playlist);
            _ddHelper.NuevoTipo(typeof (ListViewItem), Interop.GetShell32Icon(40).ToBitmap());

            _btAceptar.Click += _btAceptar_Click;
            _btCancelar.Click += _btCancelar_Click;
            _btBorrarTodo.Click += _btBorrarTodo_Click;
            _btIncluirTodo.Click += _btIncluirTodo_Click;
            _btIncluir.Click += _btIncluir_Click;
            _btUp.Click += _btUp_Click;
            _btDown.Click += _btDown_Click;
            _btBottom.Click += _btBottom_Click;
            _btTop.Click += _btTop_Click;
            _btBorrar.Click += _btBorrar_Click;
            _btDuplicar.Click += _btDuplicar_Click;

            _archivos.SelectedIndexChanged += _archivos_SelectedIndexChanged;
            _playlist.SelectedIndexChanged += _playlist_SelectedIndexChanged;

            _explorer.NodeMouseClick += _explorer_NodeMouseClick;

            _playlist.DragOver += _playlist_DragOver;
            _playlist.DragDrop += _playlist_DragDrop;

            _btPlay.Click += _btPlay_Click;
            _btStop.Click += _btStop_Click;

            // Closing by any path other than Accept reports Cancel.
            DialogResult = DialogResult.Cancel;

            _itIndexDragDestinoActual = -1;
            _itSeleccionado = null;

            HayCambiosPistas = false;

            // Result is discarded; with _pistas just created the total is zero.
            CalcularDuracionTotal();

            CargarIdiomaActual();

            CargarDirectorio();
        }

        /// <summary>
        /// Mostrar los archivos en el directorio seleccionado en el árbol
        /// </summary>
        private void CargarDirectorio()
        {
            if (_explorer.DirectorioSeleccionado != null)
            {
                string actual = _explorer.DirectorioSeleccionado.GetPathCompleto();

                // Clicking the folder already shown does not reload it.
                if (actual != _directorioActual)
                {
                    _directorioActual = actual;

                    // A running load is told to stop and joined on the UI thread before the next
                    // starts, so two threads never fill _previewDirectorio at once; the join
                    // blocks the UI until the current file finishes.
                    if (_hiloCargaDirectorio != null && _hiloCargaDirectorio.IsAlive)
                    {
                        _cancelarAsyncCargarDirectorio = true;
                        _hiloCargaDirectorio.Join();
                    }

                    _archivos.Items.Clear();
                    _btIncluir.Enabled = false;
                    _btIncluirTodo.Enabled = false;

                    _panelEspera.Visible = true;
                    _animacionEspera.SetWaiting(_panelEspera, true);

                    _cancelarAsyncCargarDirectorio = false;
                    _hiloCargaDirectorio = new Thread(AsyncCargarDirectorio);
                    _hiloCargaDirectorio.Start(actual);
                }
            }
        }

        /// <summary>
        /// Rutina asíncrona que mira el directorio y agrega los ficheros que sean de audio en la lista de archivos
        /// Usa hilos en segundo plano y BeginInvoke para acceder a los componentes de interfaz de usuario en el
        /// hilo primario. De esta forma se pueden cancelar las cargas del directorio mientras se realizan y se
        /// puede mostrar animación de cargando o esperando
        /// </summary>
        private void AsyncCargarDirectorio(object state)
        {
            string workingPath = (string) state;
            List<ListViewItem> itemList = new List<ListViewItem>();

            string[] fileList;
            try
            {
                fileList = Directory.GetFiles(workingPath);
            }
            catch (UnauthorizedAccessException)
            {
                fileList = new string[0];
            }

            // The directory player is cleared on the worker thread before the new files are added,
            // so ids from the previous folder stop being valid.
            _previewDirectorio.Clear();

            // The cancel flag is checked per file, so a cancelled load stops after at most one
            // more file.
            for (int x = 0; !_cancelarAsyncCargarDirectorio && x < fileList.Length; x++)
            {
                if (Utiles.EsAudio(fileList[x]))
                {
                    try
                    {
                        var id = _previewDirectorio.AddFromPath(fileList[x]);
                        var nfo = _previewDirectorio.MediaInfoByID(id);

                        ListViewItem item = new ListViewItem();
                        item.Text = nfo.Titulo;
                        item.Tag = id;
                        item.ToolTipText = string.Format("{0} - {1}\n{2}", nfo.Titulo, nfo.Autor, nfo.Ruta);
                        item.SubItems.Add(FormatearDuracionPista(nfo.Duracion));

                        itemList.Add(item);
                    }
                    catch (FileLoadException)
                    {
                        // Es posible que no sea un formato de audio reconocido o no tenga permisos para
                        // abrirlo, si ocurre simplemente no se mostrará.
                    }
                }
            }

            // The cancel state is captured here; a cancelled load never touches the list, leaving
            // the wait panel to the load that replaced it.
            object[] n = {_cancelarAsyncCargarDirectorio, itemList.ToArray()};
            OnAsyncCargarDirectorioTermino(n);
        }

        /// <summary>
        /// Aquí se llega cuando AsyncCargarDirectorio te termina de buscar contenido en el directorio pertinente
        /// si es que todavía no se ha cancelado, cargando los archivos encontrados en la lista. Gestiona
        /// el BeginInvoke para que se haga desde el hilo de la interfaz de usuario. Se complica un poco porque
        /// pasamos parámetros
        /// </summary>
        private void OnAsyncCargarDirectorioTermino(object state)
        {
            object[] p = (object[]) state;
            bool cancelado = (bool) p[0];

            if (!cancelado)
            {
                if (_archivos.InvokeRequired)
                {
                    Action<object> func = OnAsyncCargarDirectorioTermino;
                    // Re-enters this method on the UI thread with the same packed arguments; only
                    // that path touches the controls.
                    _archivos.BeginInvoke(func, new object[] { state });
                }
                else
                {
                    ListViewItem[] items = (ListViewItem[])p[1];
                    
                    _animacionEspera.SetWaiting(_panelEspera, false);
                    _panelEspera.Visible = false;
                    
                    _archivos.Items.Clear();
                    if (items.Length > 0) _archivos.Items.AddRange(items);

                    // Adding everything is possible only when the folder had at least one readable
                    // audio file.
                    _btIncluirTodo.Enabled = items.Length > 0 ? true : false;
                    // A fresh file list has no selection, so single include stays off until the
                    // user selects.
                    _btIncluir.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Calcula el tiempo total de la playlist
        /// </summary>
        /// <returns>Tiempo total</returns>
        private TimeSpan CalcularDuracionTotal()
        {
            int n = 0;
            for (int c = 0; c < _pistas.Count; c++)
            {
                Guid id = _pistas[c];
                // Ids kept only in _pistasNoExisten take their duration from the stored MediaInfo.
                // Each track is rounded to whole seconds before summing, e.g. 61.4 s + 59.6 s
                // gives 61 + 60 = 121 s.
                MediaInfo nfo = _pistasNoExisten.ContainsKey(id) ? _pistasNoExisten[id] : _previewPlaylist.MediaInfoByID(id);
                n += Convert.ToInt32(nfo.Duracion.TotalSeconds);
            }
            return TimeSpan.FromSeconds(n);
        }

        /// <summary>
        /// Añade un nuevo archivo a la lista y pinta
        /// </summary>
        /// <param name="nfo">archivo nuevo</param>
        private void IncluirNuevoArchivo(MediaInfo nfo)
        {
            try
            {
                var id = _previewPlaylist.AddFromPath(nfo.Ruta);
                _pistas.Add(id);
                OnCambioPistas();
            }
            catch (FileLoadException)
            {
                // Es posible que no sea un formato de audio reconocido o no tenga permisos para
                // abrirlo, si ocurre simplemente no se mostrará.
            }
        }

        /// <summary>
        /// Lanzado siempre que las pistas de la lista hayan cambiado, a.k.a refresca los cambios a la interfaz
        /// </summary>
        private void OnCambioPistas()
        {
            HayCambiosPistas = true;
            RefrescarPlaylist();
            PintarDuracionLista();
        }

        /// <summary>
        /// Pinta la duración total de la lista
        /// </summary>
        private void PintarDuracionLista()
        {
            AppResourceManager rm = new AppResourceManager();

            TimeSpan duracion = CalcularDuracionTotal();
            // The hh format shows only the hours part, so a total of 25 hours is shown as
            // 01:00:00.
            _lbDuracion.Text = string.Format("{1}: {0:hh\\:mm\\:ss}", duracion, rm.GetString("common.duracion"));
        }

        /// <summary>
        /// Refrescar único y exclusivamente la playlist de canciones, sin calcular la duración resultado ni nada
        /// más que la lista. Usado ante cambios en el idioma y ante el refresco de la duración y cambios de pistas
        /// </summary>
        private void RefrescarPlaylist()
        {
            AppResourceManager rm = new AppResourceManager();

            _playlist.Items.Clear();

            string errorPack = rm.GetString("edicionplaylistfrm._playlist.item.tooltip_error");

            _playlist.BeginUpdate();

            for (int c = 0; c < _pistas.Count; c++)
            {
                Guid id = _pistas[c];

                ListViewItem item = new ListViewItem();

                MediaInfo nfo;
                if (_pistasNoExisten.ContainsKey(id))
                {
                    nfo = _pistasNoExisten[id];
                    Color RojoMuyPasilloAmarionado = Color.LightYellow;
                    item.BackColor = RojoMuyPasilloAmarionado;
                    item.ToolTipText = errorPack;
                }
                else
                {
                    nfo = _previewPlaylist.MediaInfoByID(id);
                    item.ToolTipText = nfo.Ruta;
                }

                item.Text = nfo.Titulo;
                item.Tag = nfo.ID;

                item.SubItems.Add(string.Format("{0:hh\\:mm\\:ss}", nfo.Duracion));

                _playlist.Items.Add(item);
            }

            _playlist.EndUpdate();
        }

        /// <summary>
        /// Busca el índice de la pista en la lista de pistas a partir del identificador. Sólo puede haber una vez
        /// la misma pista en la lista de reproducción, no pueden existir duplicadas por lo que la función es correcta
        /// </summary>
        /// <param name="id">Identificador de la pista a buscar</param>
        /// <returns>Índice en la lista de la playlist, si no lo encuentra el valor devuelto no es válido. Sólo llamar
        /// cuando estés seguro de que la pista existe en la lista, si no, la integridad de los datos de la lista se
        /// puede ver comprometida
        /// </returns>
        private int PistaIndexPorID(Guid id)
        {
            // Searches from the end and returns the last index holding the id. When the id is
            // absent the loop ends with c at -1, so the result is 1, a valid-looking index;
            // callers must pass an id known to be in _pistas.
            int c;
            for (c = _pistas.Count - 1; c >= 0; c--)
            {
                if (_pistas[c] == id) return c;
            }

            return -c;
        }

        /// <summary>
        /// Aquí se gestiona todo lo que sucede cuando cambia la selección de la lista
        /// </summary>
        private void OnPistaPlaylistSeleccionadaCambio()
        {
            int itemsSeleccionados = _playlist.SelectedItems.Count;

            // With several rows selected only the first selected index decides whether the move
            // buttons are enabled.
            bool esPrimero = itemsSeleccionados == 0 ||
                             _playlist.SelectedIndices[0] == 0;
            bool esUltimo = itemsSeleccionados == 0 ||
                            _playlist.SelectedIndices[0] == _playlist.Items.Count-1;

            _btBorrar.Enabled = itemsSeleccionados > 0;
            _btDuplicar.Enabled = itemsSeleccionados == 1;

            _btUp.Enabled = !esPrimero;
            _btDown.Enabled = !esUltimo;
            _btTop.Enabled = !esPrimero;
            _btBottom.Enabled = !esUltimo;
        }

        /// <summary>
        /// Formato de la duración de la pista presentada en la lista de archivos de las pistas
        /// </summary>
        /// <param name="tiempo">Tiempo</param>
        /// <returns>Cadena con el formateo del tiempo</returns>
        private string FormatearDuracionPista(TimeSpan tiempo)
        {
            return string.Format("{0:hh\\:mm\\:ss}", tiempo);
        }

        /// <summary>
        /// Ante pérdida del foco de la ventana de archivos, deshabilitar el botón de incluir
        /// </summary>
        private void OnArchivosPierdeFoco()
        {
            _btIncluir.Enabled = false;
        }

        /// <summary>
        /// Ante la pérdida del foco de la ventana de playlist, eliminar cualquier indicativo de que se está
        /// editando esa lista
        /// </summary>
        private void OnPlaylistPierdeFoco()
        {
            _btUp.Enabled = false;
            _btDown.Enabled = false;
            _btTop.Enabled = false;
            _btBottom.Enabled = false;
            _btBorrar.Enabled = false;
            _btDuplicar.Enabled = false;
        }

        /// <summary>
        /// Gestiona lo que ocurre cuando en la playlist, se ha soltado un ListViewItem que se estaba
        /// haciendo dragndrop. En esta fase ahora mismo sólo se admite un reordenamiento: intercambiar
        /// los elementos origen y destino.
        /// </summary>
        private void OnItemListaDragDrop(DragEventArgs e)
        {
            ListViewItem itemData;

            try
            {
                itemData = (ListViewItem) e.Data.GetData(typeof (ListViewItem));

                // No aceptar los arrastres de ListView que no sean de la playlist
                if (itemData.ListView != _playlist) itemData = null;

                Point point = new Point(e.X, e.Y);
                Point clientarea = _playlist.PointToClient(point);
                ListViewItem itemDestino = _playlist.GetItemAt(clientarea.X, clientarea.Y);
            }
            catch (InvalidCastException)
            {
                itemData = null;
            }

            if (itemData != null)
            {
                if (e.Effect == DragDropEffects.Move)
                {
                    // The destination comes from the last DragOver, not from the drop point; -1
                    // (cursor over no row) makes the drop do nothing.
                    int c = _itIndexDragDestinoActual;
                    if (c >= 0)
                    {
                        ListViewItem auxBorrar = _playlist.Items[c];
                        int indexOrigen = _playlist.Items.IndexOf(itemData);

                        // Swaps origin and destination in _pistas only; the ListView is rebuilt
                        // from _pistas by OnCambioPistas, so the rows follow the new order.
                        Guid temp;
                        temp = _pistas[_itIndexDragDestinoActual];
                        _pistas[_itIndexDragDestinoActual] = _pistas[indexOrigen];
                        _pistas[indexOrigen] = temp;

                        _itIndexDragDestinoActual = -1;
                        OnCambioPistas();
                    }
                }
            }
        }

        /// <summary>
        /// Añade y recupera los ID de las pistas que hay para llenar la lista interna de pistas de las que consta
        /// la lista de reproducción. Las pistas cuyo archivo no existe se guardan aparte para mantenerlas en la lista
        /// </summary>
        private void InicializarPistas(MediaInfo[] pistas)
        {
            _playlist.BeginUpdate();
            _playlist.Items.Clear();

            for (int c = 0; c < pistas.Length; c++)
            {
                MediaInfo nfo = pistas[c];

                // Tracks whose file is missing keep their stored ID and MediaInfo in
                // _pistasNoExisten, since the preview player cannot load them; every lookup must
                // check that dictionary before asking _previewPlaylist.
                Guid id = new Guid();
                if (File.Exists(nfo.Ruta))
                    id = _previewPlaylist.AddFromPath(nfo.Ruta);
                else
                {
                    id = nfo.ID;
                    // Dictionary.Add throws on a repeated key, so a stored list with the same
                    // missing track twice aborts the constructor, which then disposes the form.
                    _pistasNoExisten.Add(id, nfo);
                }

                _pistas.Add(id);
            }

            _playlist.EndUpdate();
        }

        #endregion

        #region Eventos de la interfaz

        /// <summary>
        /// Se pide al usuario confirmación de vaciar la lista y, si acepta, se vacía.
        /// </summary>
        private void _btBorrarTodo_Click(object sender, EventArgs e)
        {
            AppResourceManager rm = new AppResourceManager();

            if (MessageBox.Show(rm.GetString("EdicionPlaylistFrm.MessageBox.limpiarlista.text"), Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                _pistas.Clear();
                OnCambioPistas();
            }
        }

        /// <summary>
        /// Al incluir todos los temas al directorio añadimos todos. Sin preguntar ea.
        /// </summary>
        private void _btIncluirTodo_Click(object sender, EventArgs e)
        {
            var it = _archivos.Items.GetEnumerator();
            if (it.MoveNext())
            {
                do
                {
                    Guid id = (Guid)((ListViewItem)it.Current).Tag;
                    var nfo = _previewDirectorio.MediaInfoByID(id);

                    IncluirNuevoArchivo(nfo);
                } while (it.MoveNext());
            }
        }

        /// <summary>
        /// Validación de la salida del formulario, si va bien se cierra indicando aceptado, sumandoanda, con información
        /// que procesar, si va mal se resalta el problema pintando el error
        /// </summary>
        private void _btAceptar_Click(object sender, EventArgs e)
        {
            bool puedesalir;
            // Por defecto, puedes
            CancelEventArgs valnombre = new CancelEventArgs(false);
            AppResourceManager rm = new AppResourceManager();

            if (ValidandoNombre != null)
                ValidandoNombre(this, valnombre);

            // The event handler decides validity; with no subscriber the name is always accepted.
            if (valnombre.Cancel)
                _errores.SetError(_txNombre, rm.GetString("EdicionPlaylistFrm.error.VacioNoValido.Text"));

            puedesalir = !valnombre.Cancel;

            if (puedesalir)
            {
                // An empty list needs explicit confirmation; answering No keeps the dialog open.
                if (_pistas.Count == 0)
                    puedesalir = MessageBox.Show(rm.GetString("EdicionPlaylistFrm.MessageBox.crearVacia.Text"), Text, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes;
                
                if (puedesalir)
                {
                    DialogResult = DialogResult.OK;
                    Close();
                }
            }
        }

        /// <summary>
        /// Cancelar la edición. El formulario se cierra con el resultado de cancelación fijado al iniciarse
        /// </summary>
        private void _btCancelar_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Se borran de la playlist las pistas que están seleccionadas en la lista.
        /// </summary>
        private void _btBorrar_Click(object sender, EventArgs e)
        {
            // Each selected row is removed by id rather than by row index, so earlier removals do
            // not shift the targets of later ones.
            var en = _playlist.SelectedItems.GetEnumerator();
            if (en.MoveNext())
            {
                do
                {
                    Guid id = (Guid)((ListViewItem)en.Current).Tag;

                    // The index is taken before RemoveMediaByID so it still points at the entry
                    // being deleted; if the player refuses the removal, _pistas is left unchanged.
                    int index = PistaIndexPorID(id);

                    if (_pistasNoExisten.Remove(id) || _previewPlaylist.RemoveMediaByID(id))
                        _pistas.RemoveAt(index);
                } while (en.MoveNext());
            }
            OnCambioPistas();
        }

        /// <summary>
        /// Se duplica la pista de la playlist que está seleccionada en la lista
        /// </summary>
        private void _btDuplicar_Click(object sender, EventArgs e)
        {
            if (_playlist.SelectedItems.Count != 0)
            {
                Guid id = (Guid)_playlist.SelectedItems[0].Tag;
                // A track missing on disk is not in the preview player, so it cannot be duplicated.
                if (_pistasNoExisten.ContainsKey(id)) return;
                int index = PistaIndexPorID(id);

                Guid newId = _previewPlaylist.DuplicateByID(id);
                var jornada = _previewPlaylist.MediaInfoByID(newId);

                // Inserting at the original index puts the copy before the original; the new id
                // comes from DuplicateByID, so both entries keep distinct ids.
                _pistas.Insert(index, newId);

                OnCambioPistas();
            }
        }

        /// <summary>
        /// Se pulsa el botón de enviar arriba y se envía
        /// </summary>
        private void _btTop_Click(object sender, EventArgs e)
        {
            if (_playlist.SelectedItems.Count != 0)
            {
                Guid id = (Guid)_playlist.SelectedItems[0].Tag;
                int index = PistaIndexPorID(id);

                // Remove then insert at 0 keeps every other track in its relative order, e.g.
                // [A,B,C] with C selected becomes [C,A,B].
                _pistas.RemoveAt(index);
                _pistas.Insert(0, id);

                OnCambioPistas();
            }
        }

        /// <summary>
        /// Se pulsa el botón de enviar abajo y se envía al fondo
        /// </summary>
        private void _btBottom_Click(object sender, EventArgs e)
        {
            if (_playlist.SelectedItems.Count != 0)
            {
                Guid id = (Guid)_playlist.SelectedItems[0].Tag;
                int index = PistaIndexPorID(id);

                _pistas.RemoveAt(index);
                _pistas.Add(id);

                OnCambioPistas();
            }
        }

        /// <summary>
        /// Se pulsa el botón de subir y se sube 1
        /// </summary>
        private void _btUp_Click(object sender, EventArgs e)
        {
            if (_playlist.SelectedItems.Count != 0)
            {
                Guid id = (Guid)_playlist.SelectedItems[0].Tag;
                int index = PistaIndexPorID(id);
                // Index 0 is already the top; swapping with index-1 would go out of range.
                if (index != 0)
                {
                    int indexAnterior = index - 1;
                    Guid temp = _pistas[indexAnterior];
                    _pistas[indexAnterior] = id;
                    _pistas[index] = temp;
                    OnCambioPistas();
                }
            }
        }

        /// <summary>
        /// Se pulsa el botón de bajar, y se baja 1
        /// </summary>
        private void _btDown_Click(object sender, EventArgs e)
        {
            if (_playlist.SelectedItems.Count != 0)
            {
                Guid id = (Guid)_playlist.SelectedItems[0].Tag;
                int index = PistaIndexPorID(id);
                // The last element has no successor to swap with.
                if (index != (_pistas.Count - 1))
                {
                    int indexSiguiente = index + 1;
                    Guid temp = _pistas[indexSiguiente];
                    _pistas[indexSiguiente] = id;
                    _pistas[index] = temp;
                    OnCambioPistas();
                }
            }
        }

        /// <summary>
        /// Se incluye el elemento seleccionado en el navegador externo en la lista.
        /// </summary>
        private void _btIncluir_Click(object sender, EventArgs e)
        {
            var en = _archivos.SelectedItems.GetEnumerator();
            if (en.MoveNext())
            {
                do
                {
                    Guid id = (Guid)((ListViewItem)en.Current).Tag;
                    var nfo = _previewDirectorio.MediaInfoByID(id);

                    IncluirNuevoArchivo(nfo);
                } while (en.MoveNext());
            }
        }

        /// <summary>
        /// Seleccionado nuevo elemento en la lista de pistas de playlist
        /// </summary>
        private void _playlist_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_playlist.SelectedItems.Count > 0)
                _itSeleccionado = _playlist.SelectedItems[0];

            OnPistaPlaylistSeleccionadaCambio();
        }

        /// <summary>
        /// Cambio del elemento seleccionado en el navegador externo.
        /// Gestiona el botón de incluir
        /// </summary>
        private void _archivos_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_archivos.SelectedItems.Count != 0)
            {
                _btIncluir.Enabled = true;
                _itSeleccionado = _archivos.SelectedItems[0];
            }
            else
                _btIncluir.Enabled = false;
        }

        /// <summary>
        /// Pérdida del foco de la playlist
        /// </summary>
        private void _playlist_LostFocus(object sender, EventArgs e)
        {
            OnPlaylistPierdeFoco();
        }

        /// <summary>
        /// Pérdida del foco de la lista de archivos
        /// </summary>
        private void _archivos_LostFocus(object sender, EventArgs e)
        {
            OnArchivosPierdeFoco();
        }

        /// <summary>
        /// Ante el evento de DragOver en la playlist, es decir, mientras se está haciendo el dragndrop sobre la lista, gestionamos las cosillas relevantes para que el
        /// usuario interactúe con el elemento y después el programa
        /// </summary>
        private void _playlist_DragOver(object sender, DragEventArgs e)
        {
            // Get the point where DragOver occurred
            Point point = new Point(e.X, e.Y);

            // convert screen coordinates to client area coordinates
            Point clientarea = _playlist.PointToClient(point);

            // get the destination item where the item was sent
            ListViewItem itemDestino = _playlist.GetItemAt(clientarea.X, clientarea.Y);

            if (e.Data.GetDataPresent(typeof (ListViewItem)))
            {
                // get the source item being dragged
                var itemData = (ListViewItem) e.Data.GetData(typeof (ListViewItem));

                if (itemData != null)
                {
                    if (itemDestino != itemData)
                    {
                        e.Effect = DragDropEffects.Move;
                    }
                    else
                        e.Effect = DragDropEffects.None;

                    // Runs only when the hovered row changes or the cursor leaves all rows, so the
                    // highlight is repainted once per row change and not on every DragOver tick.
                    if (itemDestino == null || (_itIndexDragDestinoActual != itemDestino.Index))
                    {
                        // Borrar cualquier viejo
                        int c = _itIndexDragDestinoActual;
                        // Restores the previous highlighted row to the list background before
                        // painting the new one; -1 means no row is highlighted.
                        if (c >= 0)
                        {
                            ListViewItem tempListView = _playlist.Items[c];
                            tempListView.BackColor = _playlist.BackColor;

                            Rectangle r = _playlist.GetItemRect(_itIndexDragDestinoActual);
                            _playlist.Invalidate(r);
                        }

                        // Pintar el destino
                        if (itemDestino != null)
                        {
                            Color VioletaBanderaEspañola = Color.BlanchedAlmond;

                            itemDestino.BackColor = VioletaBanderaEspañola;
                            Rectangle r = _playlist.GetItemRect(itemDestino.Index);

                            _playlist.Invalidate(r);

                            // OnItemListaDragDrop reads this index as the swap destination, so it
                            // must hold the row under the cursor at the moment of the drop.
                            _itIndexDragDestinoActual = itemDestino.Index;
                        }
                        else
                            _itIndexDragDestinoActual = -1;
                    }
                }
            }
        }

        /// <summary>
        /// Al soltar algo sobre la lista se gestiona la recepción del objeto dragndrop en este método
        /// </summary>
        private void _playlist_DragDrop(object sender, DragEventArgs e)
        {
            Point point = new Point(e.X, e.Y);
            Point clientarea = _playlist.PointToClient(point);
            ListViewItem selectedItemAux = _playlist.GetItemAt(clientarea.X, clientarea.Y);
            
            if (e.Data.GetDataPresent(typeof(ListViewItem)))
            {
                OnItemListaDragDrop(e);
            }
            else
                e.Effect = DragDropEffects.None;
        }

        /// <summary>
        /// Seleccionado nuevo elemento en el árbol de directorios, se cargan los ficheros del nuevo directorio
        /// </summary>
        private void _explorer_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            CargarDirectorio();
        }

        /// <summary>
        /// Aquí se recibe la notificación de que el player en preview ha empezado a emitir algo
        /// </summary>
        private void _previewPlayers_Playing(object sender, EventArgs e)
        {
            SimplePlayer origen = (SimplePlayer) sender;

            MediaInfo nfo;
            if (origen == _previewDirectorio)
                nfo = _previewDirectorio.Current;
            else
                nfo = _previewPlaylist.Current;

            string texto = string.Empty;
            if (nfo != null)
            {
                texto = nfo.Titulo;
                _sonandoAlgo = true;
            }
            _lbPreviewTitulo.Text = texto;
        }

        /// <summary>
        /// Aquí se recibe la notificación de que uno de los players ha dejado de reproducir, sea porque se haya terminado la pista,
        /// porque lo hayamos parado nosotros o cualquier otra cosa
        /// </summary>
        private void _previewPlayers_Stopped(object sender, EventArgs e)
        {
            SimplePlayer origen = (SimplePlayer) sender;

            _lbPreviewTitulo.Text = string.Empty;
            _sonandoAlgo = false;
        }

        /// <summary>
        /// Play de pista, tanto en la lista como en el explorador
        /// </summary>
        private void _btPlay_Click(object sender, EventArgs e)
        {
            // Reproducir el item actual
            var item = _itSeleccionado;
            if (item != null && item.ListView != null)
            {
                Guid id = (Guid) item.Tag;

                // Solo si la pista existe en disco
                if (_pistasNoExisten.ContainsKey(id) == false)
                {
                    // Both players are stopped first so only one preview sounds at a time.
                    _previewDirectorio.Stop();
                    _previewPlaylist.Stop();

                    _sonandoAlgo = false;

                    // The selected row's list decides which player owns its id, since each player
                    // assigns its own ids.
                    if (_itSeleccionado.ListView == _playlist)
                        _previewPlaylist.Play(id);
                    else
                        _previewDirectorio.Play(id);
                }
            }
        }

        /// <summary>
        /// Stop a cualquier pista de las playlist y de los listados
        /// </summary>
        private void _btStop_Click(object sender, EventArgs e)
        {
            _previewPlaylist.Stop();
            _previewDirectorio.Stop();
            _sonandoAlgo = false;
        }

        #endregion

        #region Internacionalización

        /// <summary>
        /// Carga y aplica a los controles el texto del idioma elegido por el usuario
        /// </summary>
        public virtual void CargarIdiomaActual()
        {
            AppResourceManager rm = new AppResourceManager();

            rm.BeginPrefix("EdicionPlaylistFrm");

            if (string.IsNullOrEmpty(NombreListaOriginal) == true)
                Text = rm.GetString("text_nueva");
            else
                Text = rm.GetString("text_editar", NombreListaOriginal);

            _lbPlaylist.Text = rm.GetString("_lbPlaylist.Text");

            _tooltip.SetToolTip(_btTop, rm.GetString("_btTop.ToolTip"));
            _tooltip.SetToolTip(_btUp, rm.GetString("_btUp.ToolTip"));
            _tooltip.SetToolTip(_btDown, rm.GetString("_btDown.ToolTip"));
            _tooltip.SetToolTip(_btBottom, rm.GetString("_btBottom.ToolTip"));
            _tooltip.SetToolTip(_btIncluir, rm.GetString("_btIncluir.ToolTip"));
            _tooltip.SetToolTip(_btIncluirTodo, rm.GetString("_btIncluirTodo.ToolTip"));
            _tooltip.SetToolTip(_btBorrar, rm.GetString("_btBorrar.ToolTip"));
            _tooltip.SetToolTip(_btBorrarTodo, rm.GetString("_btBorrarTodo.ToolTip"));
            _tooltip.SetToolTip(_btDuplicar, rm.GetString("_btDuplicar.ToolTip"));

            rm.EndPrefix();

            rm.BeginPrefix("common");

            _lbNombre.Text = rm.GetString("nombre");
            _colNombrePistaDirectorio.Text = rm.GetString("pista");
            _colNombrePistaPlaylist.Text = rm.GetString("pista");
            _colDuracionPistaDirectorio.Text = rm.GetString("duracion");
            _colDuracionPistaPlaylist.Text = rm.GetString("duracion");
            _btAceptar.Text = rm.GetString("aceptar");
            _btCancelar.Text = rm.GetString("cancelar");

            _lbArchivos.Text = rm.GetString("archivos");

            rm.EndPrefix();

            _btDown.Text = "";
            _btUp.Text = "";
            _btTop.Text = "";
            _btBottom.Text = "";
            _btDuplicar.Text = "";
            _btBorrar.Text = "";
            _btIncluir.Text = "";
            _btIncluirTodo.Text = "";
            _btBorrarTodo.Text = "";
            _btPlay.Text = "";
            _btStop.Text = "";
            _lbPreviewTitulo.Text = "";
        }

        #endregion

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);

            if (e.Cancel == false)
            {
                // Preview playback is stopped only if closing was not cancelled by base handlers.
                if (_sonandoAlgo)
                {
                    _previewDirectorio.Stop();
                    _previewPlaylist.Stop();
                }
            }
        }
    }
}
