/*
 * Drives a borderless, skinned window that controls one online audio channel: it shows the current
 * track, plays, pauses, stops and steps through the channel's resources, and lists the devices
 * joined to the channel. Construction runs Init, which builds the options popup and the two
 * collapsible containers, restores the window position and hooks UI and core events; the Load
 * handler then fills both lists. Later events from the stream player, stream control and device
 * control trigger the refreshes, and the window shape switches among four background images by
 * lock state and by how many containers are expanded. Positions are kept per channel in a static
 * dictionary and, for permanent channels, written back through the permanent-channel manager. Core
 * subscriptions are removed on closing or on the finalizer dispose path.
 */
#region Imports

using AoComponents;
using AoComponents.Model;
using AoComponents.Services;
using AoComponents.Services.Auth;
using AoComponents.UI.Legacy;
using AoComponents.Views;
using DorteVik;
using TelveRel;
using Evbeto.AIP;
using log4net;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

#endregion

namespace DortaLix
{
    /// <summary>
    /// Shape, background and size are set by the CambiarModoVista* methods. Mouse events move the
    /// window by hand because it has no border. IPlayerView is satisfied by Resaltar,
    /// CargarIdiomaActual and Show.
    /// </summary>
    public class PlayerOnlineFrm : SecureForm, ICulturizable, IPlayerView
    {
        /// <summary>
        /// A single log4net logger, shared by all instances and named after the declaring class.
        /// </summary>
        private static ILog _logger = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        #region Miembros

        /// <summary>
        /// Source of the channel identity, current resource, resource list and play state; all
        /// playback buttons act on it.
        /// </summary>
        private IOnlineStreamPlayer _streamPlayer;

        /// <summary>
        /// Joins devices to the channel and releases them, and raises the join/leave events that
        /// refresh the device list.
        /// </summary>
        private IAudioStreamControl _streamControl;

        private IDeviceControl _deviceControl;

        /// <summary>
        /// Flipped by _lbInfoDuracion_Click; nothing else in this class reads it.
        /// </summary>
        private bool _modoTiempoRestante;

        private bool _fuenteAudioIniciada;

        private bool _playlistTerminada;

        /// <summary>
        /// Guard that keeps EngancharEventosAoCore and DesengancharEventosAoCore idempotent, so
        /// core handlers are added once and removed once.
        /// </summary>
        private bool _eventosEnganchados;

        private List<Panel> _ordenPaneles;

        private AoListViewDragHelper _ayudanteDragPlaylist;

        private AoListViewDragHelper _ayudanteDragDispositivos;

        /// <summary>
        /// Drives the wait animation on _panelEspera; ModoEsperaListaReproduccion switches it on
        /// and off.
        /// </summary>
        private AoWaitComponent _animacionEspera;

        /// <summary>
        /// Collapsible container holding the playlist; its expanded state counts toward the view
        /// mode chosen by AjustarRegionControlesDesplegados.
        /// </summary>
        private ActionContainer _acPlaylist;
        /// <summary>
        /// Collapsible container holding the device list; expanding or collapsing it changes the
        /// view mode just like _acPlaylist.
        /// </summary>
        private ActionContainer _acDispositivos;

        /// <summary>
        /// Window shapes are static and shared by every window of this type; CargarRegionesPintado
        /// fills each one only while it is still null.
        /// </summary>
        private static Region _regionCompacta;
        private static Region _regionNormal;
        private static Region _regionMediaInfo;
        private static Region _regionTodaInfo;

        /// <summary>
        /// Background bitmaps that go with the four regions; AjustarDimensionesImagenFondo sizes
        /// the form to whichever one is current.
        /// </summary>
        private static Bitmap _imgBgCompacta;
        private static Bitmap _imgBgNormal;
        private static Bitmap _imgBgMediaInfo;
        private static Bitmap _imgBgTodaInfo;

        /// <summary>
        /// Static, so loading a language in any window replaces the monitor images for all of them.
        /// </summary>
        private static Bitmap _imgMonitorizar;
        private static Bitmap _imgMonitorizando;

        /// <summary>
        /// Current view: 0 compact, 1 normal, 2 one container expanded, 3 both expanded. It starts
        /// at -1 so the first CambiarModoVista* call always applies.
        /// </summary>
        private sbyte _modoVista;

        private bool _autoiniciado;

        /// <summary>
        /// Mouse point captured on MouseDown, relative to the control that was pressed; MouseMove
        /// measures its drag offset from here.
        /// </summary>
        private System.Drawing.Point _ultimoPuntoMovido;
        /// <summary>
        /// True from MouseDown until MouseUp; MouseUp only saves a position while this is set.
        /// </summary>
        private bool _moviendo;

        private ImageList _listaImagenes;

        /// <summary>
        /// Initialised to -1 in Init.
        /// </summary>
        private int _itIndexDragDestinoActual;
        private ListViewItem _itemReproduciendose;

        /// <summary>
        /// Volatile because the thread-pool shake worker writes these while the UI thread reads
        /// them in VibracionInvoke and Resaltar.
        /// </summary>
        private volatile bool _vibracionActiva;
        /// <summary>
        /// Location captured by Resaltar before a shake; every shake offset is applied relative to
        /// this point.
        /// </summary>
        private Point _vibraBaseLocation;
        private volatile int _diffVibracion;

        /// <summary>
        /// Overlay label placed inside the playlist while tracks load; its visibility is what
        /// EsperandoPistas reports.
        /// </summary>
        private Label _panelEspera;

        /// <summary>
        /// Options popup built in code rather than by the designer, so it lives outside components
        /// and gr disposes it separately.
        /// </summary>
        private ToolStripDropDown _popupOpcionesPermanate;
        /// <summary>
        /// Set by CambioConfiguracion; when the popup closes it decides whether the
        /// permanent-channel manager is updated.
        /// </summary>
        private bool _hayCambioOpcionesPermanentes;
        private OpcionesPermanente _opcionesPermanenteComponent;
        private Label _lbInfoTitulo;
        private Label _lbNombreCanal;
        private Button _btUnlock;
        private Button _btLock;
        private Button _btCerrar;
        private ListView _listaDispositivos;
        private ColumnHeader _colMAC;
        private Button _btDescartarCanal;
        private Panel _panelPlaylist;
        private Panel _panelDispositivos;
        private FlowLayoutPanel _flowListas;
        private AudioList _listaReproduccion;
        private Panel _panelControles;
        private Button _btAleatorio;
        private Button _btMonitorizar;
        private Button _btOpciones;
        private Button _btStop;
        private Button _btSiguiente;
        private Button _btPlayPausa;
        private Button _btPrevio;

        private IContainer components;

        /// <summary>
        /// Static map from channel ID to last window location, shared by all windows. A reopened
        /// window for the same channel returns to where it was last dropped.
        /// </summary>
        private static Dictionary<Guid, Point> _dicEstadoPosiciones;
        #endregion

        /// <summary>
        /// Builds the form, then starts compact with both containers collapsed when inicioCompacto
        /// is set, otherwise in normal view.
        /// </summary>
        public PlayerOnlineFrm(IOnlineStreamPlayer streamPlayer, IAudioStreamControl streamControl,
            IDeviceControl deviceControl, bool inicioCompacto)
            : base(false)
        {
            // Stays false until the whole body has run; if anything throws, the finally block
            // disposes the half-built form and the exception still propagates.
            var isOk = false;
            try
            {
                InitializeComponent();

                _streamPlayer = streamPlayer;
                _streamControl = streamControl;
                _deviceControl = deviceControl;

                // -1 matches no view mode, so the Cambiar call below is never skipped by its
                // guard.
                _modoVista = -1;
                Init();

                if (inicioCompacto)
                {
                    // Both containers are collapsed before the switch so the compact view does not
                    // start with a list open.
                    _acPlaylist.Desplegado = false;
                    _acDispositivos.Desplegado = false;

                    CambiarModoVistaCompacta();
                }
                else
                {
                    CambiarModoVistaNormal();
                }

                ContextMenu = new ContextMenu();
                isOk = true;
            }
            finally
            {
                if (!isOk)
                {
                    // Calls base.Dispose directly, which skips gr; the popup that gr disposes may
                    // not exist yet when construction fails.
                    base.Dispose(true);
                }
            }
        }

        /// <summary>
        /// Constructor. Inicializa todos los componentes.
        /// </summary>
        public PlayerOnlineFrm(IOnlineStreamPlayer streamPlayer, IAudioStreamControl streamControl,
            IDeviceControl deviceControl)
            : base(false)
        {
            // Same failure guard as the other constructor: partial construction is disposed and
            // the exception rethrown.
            var isOk = false;
            try
            {
                InitializeComponent();

                _streamPlayer = streamPlayer;
                _streamControl = streamControl;
                _deviceControl = deviceControl;

                // -1 forces CambiarModoVistaNormal to apply its shape on this first call.
                _modoVista = -1;
                Init();

                // Ajustar forma por defecto.
                CambiarModoVistaNormal();

                ContextMenu = new ContextMenu();
                isOk = true;
            }
            finally
            {
                if (!isOk)
                {
                    base.Dispose(true);
                }
            }
        }

        /// <summary>
        /// Gets the identifier of the channel played by this window.
        /// </summary>
        public virtual Guid IDCanal
        {
            // The channel ID keys both _dicEstadoPosiciones and the permanent-channel manager, so
            // it must stay stable for the life of the window.
            get { return _streamPlayer.Stream.ID; }
        }

        /// <summary>
        /// Gets or sets whether the playlist is loading tracks.
        /// </summary>
        public bool EsperandoPistas
        {
            // Reports whether the wait overlay is visible; the setter goes through
            // ModoEsperaListaReproduccion, which does nothing when the value is unchanged.
            get { return _panelEspera.Visible; }

            set { ModoEsperaListaReproduccion(value); }
        }

        #region Designer

        /// <summary>
        /// Managed dispose path: releases the designer container and the options popup, which is
        /// built outside it. Core events are unhooked when the form closes.
        /// </summary>
        private void gr()
        {
            if (components != null)
            {
                components.Dispose();
            }
            // Not created through components, so this call is the only place the popup is
            // released.
            _popupOpcionesPermanate.Dispose();
        }

        /// <summary>
        /// Finalizer dispose path: removes core event subscriptions first, then releases the
        /// designer container.
        /// </summary>
        private void gs()
        {
            // Unhooks the stream player, stream control, device control and auth events so these
            // sources no longer call into this form.
            DesengancharEventosAoCore();
            if (components != null)
            {
                components.Dispose();
            }
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PlayerOnlineFrm));
            _listaImagenes = new ImageList(components);
            _lbInfoTitulo = new Label();
            _lbNombreCanal = new Label();
            _btUnlock = new Button();
            _btLock = new Button();
            _btCerrar = new Button();
            _listaDispositivos = new ListView();
            _colMAC = new ColumnHeader();
            _btDescartarCanal = new Button();
            _panelPlaylist = new Panel();
            _panelDispositivos = new Panel();
            _flowListas = new FlowLayoutPanel();
            _listaReproduccion = new AudioList();
            _panelControles = new Panel();
            _btAleatorio = new Button();
            _btMonitorizar = new Button();
            _btOpciones = new Button();
            _btStop = new Button();
            _btSiguiente = new Button();
            _btPlayPausa = new Button();
            _btPrevio = new Button();
            _panelDispositivos.SuspendLayout();
            _flowListas.SuspendLayout();
            _panelControles.SuspendLayout();
            SuspendLayout();

            // 
            // _listaImagenes
            // 
            _listaImagenes.ImageStream = ((ImageListStreamer)(resources.GetObject("_listaImagenes.ImageStream")));
            _listaImagenes.TransparentColor = Color.Transparent;
            _listaImagenes.Images.SetKeyName(0, "siguiente");
            _listaImagenes.Images.SetKeyName(1, "previo");
            _listaImagenes.Images.SetKeyName(2, "opciones");
            _listaImagenes.Images.SetKeyName(3, "stop");
            _listaImagenes.Images.SetKeyName(4, "pausa");
            _listaImagenes.Images.SetKeyName(5, "play");
            _listaImagenes.Images.SetKeyName(6, "bucle_off");
            _listaImagenes.Images.SetKeyName(7, "signo_mas");
            _listaImagenes.Images.SetKeyName(8, "signo_menos");
            _listaImagenes.Images.SetKeyName(9, "monitorizar");
            _listaImagenes.Images.SetKeyName(10, "monitorizando");
            _listaImagenes.Images.SetKeyName(11, "bucle_on");
            _listaImagenes.Images.SetKeyName(12, "dispositivos");
            // 
            // _lbInfoTitulo
            // 
            _lbInfoTitulo.BackColor = Color.Transparent;
            _lbInfoTitulo.Location = new Point(9, 37);
            _lbInfoTitulo.Name = "_lbInfoTitulo";
            _lbInfoTitulo.Size = new Size(264, 14);
            _lbInfoTitulo.TabIndex = 0;
            _lbInfoTitulo.Text = "label1";
            // 
            // _lbNombreCanal
            // 
            _lbNombreCanal.BackColor = Color.Transparent;
            _lbNombreCanal.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, (Byte)(0));
            _lbNombreCanal.ForeColor = Color.White;
            _lbNombreCanal.Location = new Point(11, 13);
            _lbNombreCanal.Name = "_lbNombreCanal";
            _lbNombreCanal.Size = new Size(183, 17);
            _lbNombreCanal.TabIndex = 27;
            _lbNombreCanal.Text = "_NOMBRE_DEL_CANAL_";
            _lbNombreCanal.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // _btUnlock
            // 
            _btUnlock.BackColor = Color.Transparent;
            _btUnlock.BackgroundImage = ((Image)(resources.GetObject("_btUnlock.BackgroundImage")));
            _btUnlock.BackgroundImageLayout = ImageLayout.Center;
            _btUnlock.FlatStyle = FlatStyle.Flat;
            _btUnlock.Location = new Point(80, 75);
            _btUnlock.Name = "_btUnlock";
            _btUnlock.Size = new Size(120, 22);
            _btUnlock.TabIndex = 30;
            _btUnlock.Text = "button3";
            _btUnlock.UseVisualStyleBackColor = false;
            // 
            // _btLock
            // 
            _btLock.BackColor = Color.Transparent;
            _btLock.BackgroundImageLayout = ImageLayout.Zoom;
            _btLock.FlatAppearance.BorderSize = 0;
            _btLock.FlatStyle = FlatStyle.Flat;
            _btLock.Image = ((Image)(resources.GetObject("_btLock.Image")));
            _btLock.ImageAlign = ContentAlignment.BottomCenter;
            _btLock.Location = new Point(232, 12);
            _btLock.Name = "_btLock";
            _btLock.Size = new Size(16, 15);
            _btLock.TabIndex = 31;
            _btLock.UseVisualStyleBackColor = false;
            // 
            // _btCerrar
            // 
            _btCerrar.BackColor = Color.Transparent;
            _btCerrar.BackgroundImage = ((Image)(resources.GetObject("_btCerrar.BackgroundImage")));
            _btCerrar.BackgroundImageLayout = ImageLayout.Center;
            _btCerrar.FlatAppearance.BorderSize = 0;
            _btCerrar.FlatStyle = FlatStyle.Flat;
            _btCerrar.Location = new Point(200, 13);
            _btCerrar.Name = "_btCerrar";
            _btCerrar.Size = new Size(26, 17);
            _btCerrar.TabIndex = 32;
            _btCerrar.UseVisualStyleBackColor = false;
            // 
            // _listaDispositivos
            // 
            _listaDispositivos.AllowDrop = true;
            _listaDispositivos.BorderStyle = BorderStyle.FixedSingle;
            _listaDispositivos.Columns.AddRange(new[] {
            _colMAC});
            _listaDispositivos.FullRowSelect = true;
            _listaDispositivos.HeaderStyle = ColumnHeaderStyle.None;
            _listaDispositivos.HideSelection = false;
            _listaDispositivos.Location = new Point(0, 0);
            _listaDispositivos.Name = "_listaDispositivos";
            _listaDispositivos.Size = new Size(267, 151);
            _listaDispositivos.TabIndex = 36;
            _listaDispositivos.UseCompatibleStateImageBehavior = false;
            _listaDispositivos.View = View.Details;
            // 
            // _colMAC
            // 
            _colMAC.Text = "MAC";
            _colMAC.Width = 175;
            // 
            // _btDescartarCanal
            // 
            _btDescartarCanal.BackColor = Color.Transparent;
            _btDescartarCanal.BackgroundImage = ((Image)(resources.GetObject("_btDescartarCanal.BackgroundImage")));
            _btDescartarCanal.BackgroundImageLayout = ImageLayout.Zoom;
            _btDescartarCanal.FlatAppearance.BorderSize = 0;
            _btDescartarCanal.FlatStyle = FlatStyle.Flat;
            _btDescartarCanal.ImageKey = "descartar";
            _btDescartarCanal.ImageList = _listaImagenes;
            _btDescartarCanal.Location = new Point(257, 14);
            _btDescartarCanal.Name = "_btDescartarCanal";
            _btDescartarCanal.Size = new Size(16, 16);
            _btDescartarCanal.TabIndex = 40;
            _btDescartarCanal.TextImageRelation = TextImageRelation.ImageAboveText;
            _btDescartarCanal.UseVisualStyleBackColor = false;
            // 
            // _panelPlaylist
            // 
            _panelPlaylist.AutoSize = true;
            _panelPlaylist.Location = new Point(3, 3);
            _panelPlaylist.Name = "_panelPlaylist";
            _panelPlaylist.Size = new Size(0, 0);
            _panelPlaylist.TabIndex = 41;
            // 
            // _panelDispositivos
            // 
            _panelDispositivos.AutoSize = true;
            _panelDispositivos.Controls.Add(_listaDispositivos);
            _panelDispositivos.Location = new Point(3, 139);
            _panelDispositivos.Name = "_panelDispositivos";
            _panelDispositivos.Size = new Size(270, 154);
            _panelDispositivos.TabIndex = 42;
            // 
            // _flowListas
            // 
            _flowListas.AutoSize = true;
            _flowListas.BackColor = Color.Transparent;
            _flowListas.Controls.Add(_panelPlaylist);
            _flowListas.Controls.Add(_listaReproduccion);
            _flowListas.Controls.Add(_panelDispositivos);
            _flowListas.FlowDirection = FlowDirection.TopDown;
            _flowListas.Location = new Point(5, 136);
            _flowListas.Name = "_flowListas";
            _flowListas.Size = new Size(276, 297);
            _flowListas.TabIndex = 43;
            _flowListas.WrapContents = false;
            // 
            // _listaReproduccion
            // 
            _listaReproduccion.Location = new Point(3, 9);
            _listaReproduccion.MostrarPistaDuranteScroll = false;
            _listaReproduccion.MostrarPosicionPistas = true;
            _listaReproduccion.Name = "_listaReproduccion";
            _listaReproduccion.PermitirMover = false;
            _listaReproduccion.PistaReproduciendose = null;
            _listaReproduccion.Size = new Size(267, 124);
            _listaReproduccion.TabIndex = 43;
            // 
            // _panelControles
            // 
            _panelControles.BackColor = Color.Transparent;
            _panelControles.Controls.Add(_btAleatorio);
            _panelControles.Controls.Add(_btMonitorizar);
            _panelControles.Controls.Add(_btOpciones);
            _panelControles.Controls.Add(_btStop);
            _panelControles.Controls.Add(_btSiguiente);
            _panelControles.Controls.Add(_btPlayPausa);
            _panelControles.Controls.Add(_btPrevio);
            _panelControles.Location = new Point(9, 53);
            _panelControles.Name = "_panelControles";
            _panelControles.Size = new Size(270, 80);
            _panelControles.TabIndex = 44;
            // 
            // _btAleatorio
            // 
            _btAleatorio.BackColor = Color.Transparent;
            _btAleatorio.BackgroundImageLayout = ImageLayout.Zoom;
            _btAleatorio.FlatAppearance.BorderSize = 0;
            _btAleatorio.FlatStyle = FlatStyle.Flat;
            _btAleatorio.Location = new Point(192, 4);
            _btAleatorio.Name = "_btAleatorio";
            _btAleatorio.Size = new Size(33, 33);
            _btAleatorio.TabIndex = 36;
            _btAleatorio.Text = "button2";
            _btAleatorio.UseVisualStyleBackColor = false;
            _btAleatorio.Visible = false;
            // 
            // _btMonitorizar
            // 
            _btMonitorizar.BackColor = Color.Transparent;
            _btMonitorizar.BackgroundImageLayout = ImageLayout.Zoom;
            _btMonitorizar.FlatAppearance.BorderSize = 0;
            _btMonitorizar.FlatStyle = FlatStyle.Flat;
            _btMonitorizar.ImageKey = "(none)";
            _btMonitorizar.Location = new Point(1, 43);
            _btMonitorizar.Name = "_btMonitorizar";
            _btMonitorizar.Size = new Size(110, 33);
            _btMonitorizar.TabIndex = 35;
            _btMonitorizar.TextImageRelation = TextImageRelation.ImageAboveText;
            _btMonitorizar.UseVisualStyleBackColor = false;
            _btMonitorizar.Visible = false;
            // 
            // _btOpciones
            // 
            _btOpciones.BackColor = Color.Transparent;
            _btOpciones.BackgroundImageLayout = ImageLayout.Zoom;
            _btOpciones.FlatAppearance.BorderSize = 0;
            _btOpciones.FlatStyle = FlatStyle.Flat;
            _btOpciones.ImageKey = "opciones";
            _btOpciones.ImageList = _listaImagenes;
            _btOpciones.Location = new Point(231, 4);
            _btOpciones.Name = "_btOpciones";
            _btOpciones.Size = new Size(33, 33);
            _btOpciones.TabIndex = 34;
            _btOpciones.TextImageRelation = TextImageRelation.ImageAboveText;
            _btOpciones.UseVisualStyleBackColor = false;
            // 
            // _btStop
            // 
            _btStop.BackColor = Color.Transparent;
            _btStop.BackgroundImageLayout = ImageLayout.Zoom;
            _btStop.FlatAppearance.BorderSize = 0;
            _btStop.FlatStyle = FlatStyle.Flat;
            _btStop.ImageKey = "stop";
            _btStop.ImageList = _listaImagenes;
            _btStop.Location = new Point(117, 4);
            _btStop.Name = "_btStop";
            _btStop.Size = new Size(33, 33);
            _btStop.TabIndex = 33;
            _btStop.TextImageRelation = TextImageRelation.ImageAboveText;
            _btStop.UseVisualStyleBackColor = false;
            // 
            // _btSiguiente
            // 
            _btSiguiente.BackColor = Color.Transparent;
            _btSiguiente.BackgroundImageLayout = ImageLayout.Zoom;
            _btSiguiente.FlatAppearance.BorderSize = 0;
            _btSiguiente.FlatStyle = FlatStyle.Flat;
            _btSiguiente.ImageKey = "siguiente";
            _btSiguiente.ImageList = _listaImagenes;
            _btSiguiente.Location = new Point(78, 4);
            _btSiguiente.Name = "_btSiguiente";
            _btSiguiente.Size = new Size(33, 33);
            _btSiguiente.TabIndex = 32;
            _btSiguiente.TextImageRelation = TextImageRelation.ImageAboveText;
            _btSiguiente.UseVisualStyleBackColor = false;
            // 
            // _btPlayPausa
            // 
            _btPlayPausa.BackColor = Color.Transparent;
            _btPlayPausa.BackgroundImageLayout = ImageLayout.Zoom;
            _btPlayPausa.FlatAppearance.BorderSize = 0;
            _btPlayPausa.FlatStyle = FlatStyle.Flat;
            _btPlayPausa.ImageKey = "play";
            _btPlayPausa.ImageList = _listaImagenes;
            _btPlayPausa.Location = new Point(40, 4);
            _btPlayPausa.Name = "_btPlayPausa";
            _btPlayPausa.Size = new Size(33, 33);
            _btPlayPausa.TabIndex = 31;
            _btPlayPausa.TextImageRelation = TextImageRelation.ImageAboveText;
            _btPlayPausa.UseVisualStyleBackColor = false;
            // 
            // _btPrevio
            // 
            _btPrevio.BackColor = Color.Transparent;
            _btPrevio.BackgroundImageLayout = ImageLayout.Zoom;
            _btPrevio.FlatAppearance.BorderSize = 0;
            _btPrevio.FlatStyle = FlatStyle.Flat;
            _btPrevio.ImageKey = "previo";
            _btPrevio.ImageList = _listaImagenes;
            _btPrevio.Location = new Point(1, 4);
            _btPrevio.Name = "_btPrevio";
            _btPrevio.Size = new Size(33, 33);
            _btPrevio.TabIndex = 30;
            _btPrevio.TextImageRelation = TextImageRelation.ImageAboveText;
            _btPrevio.UseVisualStyleBackColor = false;
            // 
            // PlayerOnlineFrm
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = Type.GetType("Mono.Runtime") != null ? System.Windows.Forms.AutoScaleMode.None : AutoScaleMode.Font;
            BackgroundImage = ((Image)(resources.GetObject("$this.BackgroundImage")));
            ClientSize = new Size(286, 537);
            Controls.Add(_btUnlock);
            Controls.Add(_btDescartarCanal);
            Controls.Add(_btCerrar);
            Controls.Add(_btLock);
            Controls.Add(_lbNombreCanal);
            Controls.Add(_lbInfoTitulo);
            Controls.Add(_flowListas);
            Controls.Add(_panelControles);
            FormBorderStyle = FormBorderStyle.None;
            Name = "PlayerOnlineFrm";
            StartPosition = FormStartPosition.Manual;
            Text = "PlayerOnlineFrm";
            _panelDispositivos.ResumeLayout(false);
            _flowListas.ResumeLayout(false);
            _flowListas.PerformLayout();
            _panelControles.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion

        #region Métodos Protegidos

        /// <summary>
        /// Shared setup for both constructors. The dialog-position entry in _dicEstadoPosiciones is
        /// resolved here, so the form is placed before it is first shown.
        /// </summary>
        private void Init()
        {
            EsModoEstricto = false;

            // The dictionary is created lazily by the first window and kept afterwards for the
            // life of the process.
            if (_dicEstadoPosiciones == null)
            {
                _dicEstadoPosiciones = new Dictionary<Guid, Point>();
            }

            // Window title and header label both show the channel name.
            Text = _streamPlayer.Stream.Name;
            _lbNombreCanal.Text = Text;

            DoubleBuffered = true;
            AllowDrop = true;
            _playlistTerminada = true;

            // Must run before any CambiarModoVista* call, because those clone the static regions
            // and assign the static bitmaps.
            CargarRegionesPintado();

            _btAleatorio.Text = string.Empty;
            _btLock.Text = string.Empty;
            _btUnlock.Text = string.Empty;

            // On the first window _imgMonitorizar may still be null here; CargarIdiomaActual,
            // called at the end of Init, assigns the button image again.
            _btMonitorizar.Image = _imgMonitorizar;

            _moviendo = false;
            _ultimoPuntoMovido = Location;

            _itIndexDragDestinoActual = -1;

            _ayudanteDragDispositivos = new AoListViewDragHelper(_listaDispositivos);

            // Registers ListViewItem as a draggable type for the device list, using an icon from
            // the shell icon set.
            _ayudanteDragDispositivos.NuevoTipo(typeof(ListViewItem),
                Interop.GetShell32Icon(229).ToBitmap());

            _animacionEspera = new AoWaitComponent(components);

            // A local with the same name as the field is created and then stored in the field; the
            // lines after this one configure that same label.
            Label _panelEspera = new Label();
            this._panelEspera = _panelEspera;

            _panelEspera.AutoSize = false;
            _panelEspera.Text = string.Empty;
            _listaReproduccion.Controls.Add(_panelEspera);
            // The overlay takes the playlist's bounds and is brought in front so that it covers
            // the tracks while loading.
            _panelEspera.Bounds = _listaReproduccion.Bounds;
            _panelEspera.Visible = false;
            _panelEspera.BringToFront();

            // Zero margin and padding on the drop-down and on its host let the options control
            // fill the popup edge to edge.
            _popupOpcionesPermanate = new ToolStripDropDown();
            _popupOpcionesPermanate.Margin = Padding.Empty;
            _popupOpcionesPermanate.Padding = Padding.Empty;
            OpcionesPermanente opcionesContainer = new OpcionesPermanente();
            _opcionesPermanenteComponent = opcionesContainer;

            ToolStripControlHost tsContainer = new ToolStripControlHost(opcionesContainer);
            tsContainer.Margin = Padding.Empty;
            tsContainer.Padding = Padding.Empty;
            _popupOpcionesPermanate.Items.Add(tsContainer);

            // Opening loads the checkboxes from the permanent-channel manager; Closed writes them
            // back if anything changed.
            _popupOpcionesPermanate.Closed += _popupOpcionesPermanate_Closed;
            _popupOpcionesPermanate.Opening += _popupOpcionesPermanate_Opening;

            _opcionesPermanenteComponent.PermanenteChanging += _opcionesPermanenteComponent_PermanenteChanging;
            _opcionesPermanenteComponent.CambioConfiguracion += _opcionesPermanenteComponent_CambioConfiguracion;

            new AppResourceManager();

            // Layout is suspended while both containers are added and sized, then resumed once the
            // position has been restored.
            SuspendLayout();
            _flowListas.SuspendLayout();

            Font titleFont = new Font(Font.FontFamily, 14);
            ActionContainer _acPlaylist = new ActionContainer();
            this._acPlaylist = _acPlaylist;
            _flowListas.Controls.Add(_acPlaylist);
            // Each container is 5 pixels narrower than the flow panel's client area.
            _acPlaylist.Width = _flowListas.ClientSize.Width - 5;
            _acPlaylist.ControlesContenidos.Add(_listaReproduccion);
            _listaReproduccion.Dock = DockStyle.Fill;
            _acPlaylist.Titulo = "Pistas";
            _acPlaylist.AccionDesplegar = ActionContainerDespliegue.Abajo;
            _acPlaylist.TituloFuente = titleFont;
            _acPlaylist.TituloColor = Color.WhiteSmoke;
            _acPlaylist.TituloCustomBackground = true;
            // The playlist starts collapsed; the constructor may then switch to compact mode.
            _acPlaylist.Desplegado = false;
            _acPlaylist.BotonDerechoVisible = false;
            _acPlaylist.BotonIzquierdoVisible = false;

            ActionContainer _acDispositivos = new ActionContainer();
            this._acDispositivos = _acDispositivos;
            _flowListas.Controls.Add(_acDispositivos);
            _acDispositivos.Width = _flowListas.ClientSize.Width - 5;
            _acDispositivos.ControlesContenidos.Add(_listaDispositivos);
            _listaDispositivos.Dock = DockStyle.Fill;
            _acDispositivos.Titulo = "Dispositivos";
            _acDispositivos.AccionDesplegar = ActionContainerDespliegue.Abajo;
            _acDispositivos.TituloFuente = titleFont;
            _acDispositivos.TituloCustomBackground = true;
            _acDispositivos.TituloColor = Color.WhiteSmoke;
            _acDispositivos.Desplegado = false;

            // The devices container shows a left button with the "dispositivos" image; clicking it
            // opens the device editor dialog.
            _acDispositivos.ImagenBotonIzquierdo = _listaImagenes.Images["dispositivos"];
            _acDispositivos.BotonIzquierdoColorFondo = Color.FromArgb(147, 146, 146);
            _acDispositivos.BotonDerechoVisible = false;

            // Both containers share the gradient header painter and the expand handler that
            // recomputes the view mode.
            _acPlaylist.PintarFondoCabecera += ActionContainer_PintaFondoCabecera;
            _acPlaylist.DesplegadoCambio += ActionContainer_DesplegadoCambio;
            _acDispositivos.PintarFondoCabecera += ActionContainer_PintaFondoCabecera;
            _acDispositivos.DesplegadoCambio += ActionContainer_DesplegadoCambio;
            _acDispositivos.AccionIzquierdaClick += _acDispositivos_AccionIzquierdaClick;

            // First window for this channel in the process: a saved position from the
            // permanent-channel record is used if there is one, otherwise the current Location.
            // Either way it is remembered for later windows.
            if (!_dicEstadoPosiciones.ContainsKey(IDCanal))
            {
                IGestorCanalesPermanentes gestorPermanentes = ServiceLocator.Instancia().GestorCanalesPermanentes;
                CanalPermanente canalPermanente = gestorPermanentes[IDCanal];
                Point loc = Location;
                if (canalPermanente != null)
                {
                    loc = canalPermanente.PosicionFormulario;
                    Location = loc;
                }
                _dicEstadoPosiciones.Add(IDCanal, loc);
            }
            else
            {
                // A window was opened for this channel before, so it reappears where it was last
                // dropped.
                Point loc = _dicEstadoPosiciones[IDCanal];
                Location = loc;
            }

            _flowListas.ResumeLayout();
            ResumeLayout();

            // Handlers are hooked only after the containers and popup exist, since several
            // handlers touch them.
            EngancharManejadores();
            CargarIdiomaActual();
            _lbInfoTitulo.Text = "";
        }

        /// <summary>
        /// Wires the UI and core events. The core part is delegated to EngancharEventosAoCore so it
        /// can be undone on closing.
        /// </summary>
        private void EngancharManejadores()
        {
            FormClosing += this_FormClosing;
            MouseDown += this_MouseDown;
            MouseMove += this_MouseMove;
            MouseUp += this_MouseUp;

            // The labels forward the same mouse handlers so a drag that starts on the title text
            // also moves the borderless window.
            _lbNombreCanal.MouseDown += this_MouseDown;
            _lbNombreCanal.MouseMove += this_MouseMove;
            _lbNombreCanal.MouseUp += this_MouseUp;

            _lbInfoTitulo.MouseDown += this_MouseDown;
            _lbInfoTitulo.MouseMove += this_MouseMove;
            _lbInfoTitulo.MouseUp += this_MouseUp;

            DragEnter += this_DragEnter;

            Load += this_Load;

            // Subscribed here rather than in EngancharEventosAoCore, but removed in
            // DesengancharEventosAoCore while the guard flag is set.
            ServiceLocator.Instancia().Resolve<IAuthService>().SuperChanged += authService_SuperChanged;

            _btPlayPausa.Click += _btPlayPausa_Click;
            _btPrevio.Click += _btPrevio_Click;
            _btSiguiente.Click += _btSiguiente_Click;
            _btStop.Click += _btStop_Click;

            _btLock.Click += _btLock_Click;
            _btUnlock.Click += _btUnlock_Click;
            _btOpciones.Click += _btOpciones_Click;
            _btDescartarCanal.Click += _btDescartarCanal_Click;
            _btCerrar.Click += _btCerrar_Click;

            _listaReproduccion.Click += _listaReproduccion_ItemSelectionChanged;
            _listaReproduccion.DoubleClick += _listaReproduccion_DoubleClick;

            _listaDispositivos.ItemSelectionChanged += _listaDispositivos_ItemSelectionChanged;
            _listaDispositivos.DragDrop += _listaDispositivos_DragDrop;
            _listaDispositivos.DragOver += _listaDispositivos_DragOver;

            EngancharEventosAoCore();
        }

        /// <summary>
        /// Engancha el PlayerForm a los eventos relevantes del DortaLix.Core.
        /// </summary>
        private void EngancharEventosAoCore()
        {
            if (!_eventosEnganchados)
            {
                _streamPlayer.CurrentChanged += _streamPlayer_CurrentChanged;
                _streamPlayer.MonitorEnabledChanged += _streamPlayer_MonitorEnabledChanged;
                _streamPlayer.EnabledChanged += _streamPlayer_EnabledChanged;
                _streamPlayer.Destroyed += _streamPlayer_Destroyed;
                _streamPlayer.ResourcesChanged += _streamPlayer_ResourcesChanged;

                // Join and leave go to one handler, which tells the cases apart by the device's
                // current stream.
                _streamControl.DeviceJoinedStream += _dorteVik_DispositivoAsignado;
                _streamControl.DeviceLeftStream += _dorteVik_DispositivoAsignado;
                _deviceControl.DeviceDisconnected += _dorteVik_DispositivoDesconectado;
                _eventosEnganchados = true;
            }
        }

        /// <summary>
        /// Carga las regiones y las imágenes de fondo.
        /// </summary>
        private void CargarRegionesPintado()
        {
            // Loads each static region and bitmap the first time any window needs it; later
            // windows reuse them.
            Assembly miAssembly = Assembly.GetExecutingAssembly();
            string nombreClase = GetType().Name;

            if (_regionCompacta == null)
            {
                _imgBgCompacta = new Bitmap(miAssembly.GetManifestResourceStream("r_colapsado.png"));
                // The top-left pixel colour of each background and the value 50 go to
                // Utiles.getRegion to build that view's window shape.
                var color = _imgBgCompacta.GetPixel(0, 0);
                _regionCompacta = Utiles.getRegion(_imgBgCompacta, color, 50);
            }

            if (_regionNormal == null)
            {
                _imgBgNormal = new Bitmap(miAssembly.GetManifestResourceStream("r_online_normal.png"));
                var color = _imgBgNormal.GetPixel(0, 0);
                _regionNormal = Utiles.getRegion(_imgBgNormal, color, 50);
            }

            if (_regionMediaInfo == null)
            {
                _imgBgMediaInfo = new Bitmap(miAssembly.GetManifestResourceStream("r_online_desplegado_1.png"));
                var color = _imgBgMediaInfo.GetPixel(0, 0);
                _regionMediaInfo = Utiles.getRegion(_imgBgMediaInfo, color, 50);
            }

            if (_regionTodaInfo == null)
            {
                _imgBgTodaInfo = new Bitmap(miAssembly.GetManifestResourceStream("r_online_desplegado_2.png"));
                var color = _imgBgTodaInfo.GetPixel(0, 0);
                _regionTodaInfo = Utiles.getRegion(_imgBgTodaInfo, color, 50);
            }
        }

        /// <summary>
        /// Shows the current resource's name and highlights its track; with no current resource the
        /// title is cleared.
        /// </summary>
        private void RefrescarReproduccionRecurso()
        {
            OnlineResource res = _streamPlayer.Current;
            if (res == null)
            {
                _lbInfoTitulo.Text = "";
            }
            else
            {
                _lbInfoTitulo.Text = res.Name;
                // Tracks are named by the resource ID string (see InsertarDatosPista), so lookup
                // goes by ID, not display name.
                AudioListTrack desencriptadaBuscada = _listaReproduccion.Tracks.FindByName(res.ID.ToString());
                // If no track matches, the previous highlight is left as it was.
                if (desencriptadaBuscada != null)
                {
                    _listaReproduccion.PistaReproduciendose = desencriptadaBuscada;
                }
            }
        }

        private void OnCerrar()
        {
            Close();
        }

        /// <summary>
        /// Decides the effect for a file drop: Copy if at least one path is an existing file with a
        /// matching extension or an existing directory, otherwise None.
        /// </summary>
        private void OnFileDropDrag(DragEventArgs e)
        {
            string[] carpetasArchivos = (string[])e.Data.GetData(DataFormats.FileDrop);
            bool existeArchivoValido = false;
            for (int i = 0; i < carpetasArchivos.Length; i++)
            {
                // Paths are lowercased before matching, so "Song.MP3" counts. The pattern is
                // anchored only at the start, so a name such as "a.mp3.bak" matches as well.
                existeArchivoValido = existeArchivoValido ||
                    (File.Exists(carpetasArchivos[i]) &&
                        new Regex(@"^.+\.(mp3|wma|ogg|m3u)").Match(carpetasArchivos[i].ToLower()).Success) ||
                    Directory.Exists(carpetasArchivos[i]);
            }

            if (existeArchivoValido)
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Opens the device picker preselected with the devices joined now; on OK it joins and
        /// releases devices from the before/after MAC difference.
        /// </summary>
        private void EditarDispositivosPorDialogo()
        {
            IEditorDispositivosDestinoView selectorDispositivos =
                ServiceLocator.Instancia().Resolve<IDialogNavigator>().EditorDispositivosDestino();

            // The picker is limited to connected player devices and titled with the channel name.
            selectorDispositivos.SoloConectados = true;
            selectorDispositivos.SoloReproductores = true;
            selectorDispositivos.Titulo = _lbNombreCanal.Text;

            List<string> macsSeleccionadas = new List<string>();

            // The original selection is kept in macsSeleccionadas so it can be compared with the
            // dialog's result after it closes.
            foreach (IDeviceStatus device in _streamControl.GetDevicesJoinedToStream(IDCanal))
            {
                macsSeleccionadas.Add(device.MAC);
            }

            selectorDispositivos.MacsSeleccionadas = macsSeleccionadas.ToArray();

            DialogResult dr = selectorDispositivos.ShowDialog();
            // A cancelled dialog changes nothing and leaves the devices container as it was.
            if (DialogResult.OK == dr)
            {
                //Añadir Nuevos
                foreach (string addedDevice in Utiles.ItemsAdded(macsSeleccionadas, selectorDispositivos.MacsSeleccionadas))
                {
                    _streamControl.JoinToAudioStream(addedDevice, IDCanal);
                }

                //Eliminar Ya existentes
                foreach (string removedDevice in Utiles.ItemsRemoved(macsSeleccionadas, selectorDispositivos.MacsSeleccionadas))
                {
                    _streamControl.ReleaseFromAudioStream(removedDevice);
                }

                // Expands the device list so the result of the edit is visible; the rows
                // themselves refresh through the join/leave events.
                _acDispositivos.Desplegado = true;
            }
        }

        /// <summary>
        /// Releases only the first selected row's device; the MAC comes from the row Tag set in
        /// RefrescarListaDispositivos.
        /// </summary>
        private void LiberarDispositivosSeleccionados()
        {
            if (_listaDispositivos.SelectedItems.Count > 0)
            {
                string mac = (string)_listaDispositivos.SelectedItems[0].Tag;
                try
                {
                    _streamControl.ReleaseFromAudioStream(mac);
                }
                catch (DeviceNotFoundException)
                {
                    MessageBox.Show(new AppResourceManager().GetString("PlayerFrm.MessageBox.errorDispositivoNoLiberado.text"), _lbNombreCanal.Text,
                        MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
            }
        }

        /// <summary>
        /// Copies the stored permanent-channel settings into the options control. When the channel
        /// is not permanent only the Permanente flag is cleared and the restore flags keep their
        /// previous values.
        /// </summary>
        private void ActualizarComponenteCanalPermanente()
        {
            IGestorCanalesPermanentes gestorPermanentes = ServiceLocator.Instancia().GestorCanalesPermanentes;
            CanalPermanente canalPermanente = gestorPermanentes[IDCanal];
            if (canalPermanente != null)
            {
                _opcionesPermanenteComponent.Permanente = true;
                _opcionesPermanenteComponent.ResturarDispositivos = canalPermanente.RestaurarDispositivos;
                _opcionesPermanenteComponent.ResturarReproduccion = canalPermanente.RestaurarReproduccion;
            }
            else
            {
                _opcionesPermanenteComponent.Permanente = false;
            }
        }

        /// <summary>
        /// Button states first, then title and highlight; both read the current stream player
        /// state.
        /// </summary>
        private void RefrescarEstadoReproduccion()
        {
            RefrescarControlesReproduccion();
            RefrescarReproduccionRecurso();
        }

        private void _btStop_Click(Object sender, EventArgs e)
        {
            OnStopClick();
        }

        private void _btPlayPausa_Click(Object sender, EventArgs e)
        {
            OnPlayPausaClick();
        }

        private void _btPrevio_Click(Object sender, EventArgs e)
        {
            OnPrevioClick();
        }

        private void _btSiguiente_Click(Object sender, EventArgs e)
        {
            OnSiguienteClick();
        }

        private void _lbInfoDuracion_Click(Object sender, EventArgs e)
        {
            bool true1 = true;
            // XOR with true flips the flag: false becomes true and true becomes false.
            _modoTiempoRestante = _modoTiempoRestante ^ true1;
        }

        private void _btOpciones_Click(Object sender, EventArgs e)
        {
            OnOpcionesClick();
        }

        private void _btMonitorizar_Click(Object sender, EventArgs e)
        {
            // Flips monitoring; the button image follows via the MonitorEnabledChanged event.
            _streamPlayer.MonitorEnabled = !_streamPlayer.MonitorEnabled;
        }

        private void _btDescartarCanal_Click(Object sender, EventArgs e)
        {
            // The channel is deleted from the repository only when PruebaAcceso returns true.
            if (PruebaAcceso())
            {
                ServiceLocator.Instancia().RepositorioCanales.Borrar(IDCanal);
            }
        }

        /// <summary>
        /// Runs for both join and leave: when the device joins a music channel or is left with no
        /// stream, it refreshes if the event was for this channel, otherwise it drops the device's
        /// row by MAC.
        /// </summary>
        private void _dorteVik_DispositivoAsignado(Object sender, DeviceStreamEventArgs e)
        {
            if (e.Device.CurrentStream == null || e.Device.CurrentStream.Type == StreamType.BackgroundMusic)
            {
                // e.Stream is the stream named by the event, which is compared with this window's
                // channel.
                Guid eStreamId = e.Stream.ID;
                if (_streamPlayer.Stream.ID == eStreamId)
                {
                    RefrescarListaDispositivos();
                }
                else
                {
                    BuscarBorrarDispositivo(e.Device.MAC);
                }
            }
        }

        /// <summary>
        /// Refreshes the device rows when the event's stream is this channel.
        /// </summary>
        private void _dorteVik_DispositivoLiberado(Object sender, DeviceStreamEventArgs e)
        {
            Guid eStreamId = e.Stream.ID;
            if (_streamPlayer.Stream.ID == eStreamId)
            {
                RefrescarListaDispositivos();
            }
        }

        /// <summary>
        /// Acts only for a device that was playing this channel at disconnection; IsPlayingStream
        /// is checked first so CurrentStream is read only while a stream is playing.
        /// </summary>
        private void _dorteVik_DispositivoDesconectado(Object sender, DeviceEventArgs e)
        {
            if (e.Device.IsPlayingStream)
            {
                if (e.Device.CurrentStream.ID == IDCanal)
                {
                    RefrescarListaDispositivos();
                }
            }
        }

        private void _listaReproduccion_ItemSelectionChanged(Object sender, EventArgs e)
        {
            OnPistaSeleccionadaCambio();
        }

        /// <summary>
        /// Plays the first selected track by its position in the list, using the position overload
        /// of PlayResource.
        /// </summary>
        private void _listaReproduccion_DoubleClick(Object sender, EventArgs e)
        {
            if (_listaReproduccion.Seleccionadas.Count > 0)
            {
                AudioListTrack selPista = _listaReproduccion.Seleccionadas[0];
                int posPista = _listaReproduccion.GetPosicionPista(selPista);

                _streamPlayer.PlayResource(posPista);
            }
        }

        private void _listaDispositivos_ItemSelectionChanged(Object sender, ListViewItemSelectionChangedEventArgs e)
        {
            OnDispositivoSeleccionadoCambio();
        }

        /// <summary>
        /// Only an IDevice payload gets the Link effect; anything else is refused.
        /// </summary>
        private void _listaDispositivos_DragOver(Object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(IDevice)))
            {
                e.Effect = DragDropEffects.Link;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        private void _listaDispositivos_DragDrop(Object sender, DragEventArgs e)
        {
            // Joining is the only action here; the device row appears when DeviceJoinedStream
            // triggers RefrescarListaDispositivos.
            IDevice dispositivoArrastrado = (IDevice)(e.Data.GetData(typeof(IDevice)));
            if (dispositivoArrastrado != null)
            {
                _streamControl.JoinToAudioStream(dispositivoArrastrado.MAC, IDCanal);
            }
        }

        private void this_FormClosing(Object sender, FormClosingEventArgs e)
        {
            // Desenganchar eventos de control.
            DesengancharEventosAoCore();
            // Explicitly lets the close proceed after the core events are unhooked.
            e.Cancel = false;
        }

        /// <summary>
        /// Fills title, buttons, device rows and tracks once the window loads; later changes arrive
        /// through core events.
        /// </summary>
        private void this_Load(Object sender, EventArgs e)
        {
            OnlineResource estadoCanal = _streamPlayer.Current;

            RefrescarEstadoReproduccion();
            RefrescarListaDispositivos();
            RefrescarListaReproduccion();
            RefrescarControlesReproduccion();
        }

        private void _btCerrar_Click(Object sender, EventArgs e)
        {
            OnCerrar();
        }

        /// <summary>
        /// Collapses both containers before switching to compact, so any DesplegadoCambio-driven
        /// mode change that the collapse causes is overridden by the compact view.
        /// </summary>
        private void _btLock_Click(Object sender, EventArgs e)
        {
            SuspendLayout();

            _acDispositivos.Desplegado = false;
            _acPlaylist.Desplegado = false;

            CambiarModoVistaCompacta();

            ResumeLayout();
        }

        /// <summary>
        /// Unlocking is gated by PruebaAcceso; the new view is chosen from the containers' expanded
        /// state, which is normal view when both are collapsed.
        /// </summary>
        private void _btUnlock_Click(Object sender, EventArgs e)
        {
            if (PruebaAcceso())
            {
                AjustarRegionControlesDesplegados();
            }
        }

        /// <summary>
        /// Stores the press point in the sender's client coordinates as the reference for dragging.
        /// </summary>
        private void this_MouseDown(Object sender, MouseEventArgs e)
        {
            Point loc = new Point(e.X, e.Y);

            _ultimoPuntoMovido = loc;
            _moviendo = true;
        }

        /// <summary>
        /// Moves the window by the pointer's offset from the press point. Pressed at (10,10) and
        /// now at (15,12): Left grows by 5 and Top by 2.
        /// </summary>
        private void this_MouseMove(Object sender, MouseEventArgs e)
        {
            if (_moviendo && e.Button == MouseButtons.Left)
            {
                int difX = Left - _ultimoPuntoMovido.X;
                Left = e.X + difX;
                int difY = Top - _ultimoPuntoMovido.Y;
                Top = e.Y + difY;
            }
        }

        /// <summary>
        /// Ends a drag: remembers the position for this channel and, when the options mark it
        /// permanent, stores it in the permanent-channel record as well.
        /// </summary>
        private void this_MouseUp(Object sender, MouseEventArgs e)
        {
            if (_moviendo)
            {
                Point loc = Location;
                _dicEstadoPosiciones[IDCanal] = loc;

                // The popup control's Permanente flag is checked first so the manager is only
                // queried for channels shown as permanent.
                if (_opcionesPermanenteComponent.Permanente)
                {
                    IGestorCanalesPermanentes gestorPermanentes = ServiceLocator.Instancia().GestorCanalesPermanentes;
                    CanalPermanente canalPermanente = gestorPermanentes[IDCanal];
                    if (canalPermanente != null)
                    {
                        canalPermanente.PosicionFormulario = Location;
                        gestorPermanentes.ModificarCanalPermanente(IDCanal, canalPermanente);
                    }
                }
                _moviendo = false;
            }
        }

        /// <summary>
        /// Expands the playlist for file drags and the device list for device drags; the drop
        /// effect itself is not set here.
        /// </summary>
        private void this_DragEnter(Object sender, DragEventArgs e)
        {
            bool isArchivo = e.Data.GetDataPresent(DataFormats.FileDrop);
            bool isDispositivo = e.Data.GetDataPresent(typeof(IDevice));

            if (isArchivo)
            {
                _acPlaylist.Desplegado = true;
            }
            if (isDispositivo)
            {
                _acDispositivos.Desplegado = true;
            }
        }

        /// <summary>
        /// Marks pending changes; they are only saved when the popup closes.
        /// </summary>
        private void _opcionesPermanenteComponent_CambioConfiguracion(Object sender, EventArgs e)
        {
            _hayCambioOpcionesPermanentes = true;
        }

        /// <summary>
        /// Blocks toggling Permanente when the scheduling service reports that the channel is an
        /// action channel and the box reads as checked, and shows an explanatory message.
        /// </summary>
        private void _opcionesPermanenteComponent_PermanenteChanging(Object sender, CancelEventArgs e)
        {
            bool estadoCasilla = _opcionesPermanenteComponent.Permanente;
            // The service call runs on the thread pool and .Result blocks the UI thread until it
            // returns. It is the left operand, so it is made even when the box is unchecked.
            if (System.Threading.Tasks.Task.Run(() => ServiceLocator.Instancia().Resolve<IProgramacionesService>().EsCanalDeAccion(IDCanal)).Result && estadoCasilla)
            {
                AppResourceManager arm = new AppResourceManager();
                e.Cancel = true;
                MessageBox.Show(
                    arm.GetString("playerfrm.message.canalpermanenteasociado.text"),
                    arm.GetString("playerfrm.message.canalpermanenteasociado.title"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information
                );
            }
        }

        /// <summary>
        /// Persists the popup's settings once per close, and only if CambioConfiguracion fired
        /// since the last save.
        /// </summary>
        private void _popupOpcionesPermanate_Closed(Object sender, ToolStripDropDownClosedEventArgs e)
        {
            if (_hayCambioOpcionesPermanentes)
            {
                // The flag is reset before the manager calls, so a throw from them does not cause
                // a second save on the next close.
                _hayCambioOpcionesPermanentes = false;
                OpcionesPermanente opciones = _opcionesPermanenteComponent;
                IGestorCanalesPermanentes gestorPermanentes = ServiceLocator.Instancia().GestorCanalesPermanentes;
                CanalPermanente canalPermanente = gestorPermanentes[IDCanal];
                if (opciones.Permanente)
                {
                    if (canalPermanente == null)
                    {
                        // A new permanent channel is stored with the current window location as
                        // its saved position.
                        gestorPermanentes.AddCanalPermanente(_streamPlayer, Location, opciones.ResturarReproduccion,
                            opciones.ResturarDispositivos);
                    }
                    else
                    {
                        // An existing record is updated in place, with Autoinicio set to true, and
                        // saved under its UID.
                        canalPermanente.Autoinicio = true;
                        canalPermanente.RestaurarReproduccion = opciones.ResturarReproduccion;
                        canalPermanente.RestaurarDispositivos = opciones.ResturarDispositivos;
                        gestorPermanentes.ModificarCanalPermanente(canalPermanente.UID, canalPermanente);
                    }
                }
                else
                {
                    // Unchecking Permanente removes the existing record; with no record there is
                    // nothing to do.
                    if (canalPermanente != null)
                    {
                        Guid gid = canalPermanente.UID;
                        gestorPermanentes.RemoveCanalPermanente(gid);
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes the checkboxes from the manager every time the popup opens, so it never shows
        /// stale settings.
        /// </summary>
        private void _popupOpcionesPermanate_Opening(Object sender, CancelEventArgs e)
        {
            e.Cancel = false;
            ActualizarComponenteCanalPermanente();
        }

        private void ActionContainer_PintaFondoCabecera(Object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle recIntermedio = e.ClipRectangle;

            // Angle 0 gives a left-to-right gradient from dark to light gray across the area being
            // repainted.
            LinearGradientBrush br = new LinearGradientBrush(recIntermedio,
                DalvaRel.FrenteGrisOscuro, DalvaRel.FrenteGrisClaro, 0f);
            g.FillRectangle(br, recIntermedio);
        }

        /// <summary>
        /// After any expand or collapse the view mode is recomputed, and the sender's right button
        /// is enabled only while it is expanded and has a selection.
        /// </summary>
        private void ActionContainer_DesplegadoCambio(Object sender, EventArgs e)
        {
            AjustarRegionControlesDesplegados();
            var sendControl = (ActionContainer)sender;
            if (sendControl == _acDispositivos)
            {
                _acDispositivos.BotonDerechoEnabled = _acDispositivos.Desplegado && _listaDispositivos.SelectedItems.Count > 0;
            }
            if (sendControl == _acPlaylist)
            {
                _acPlaylist.BotonDerechoEnabled = _acPlaylist.Desplegado && _listaReproduccion.Seleccionadas.Count > 0;
            }
        }

        /// <summary>
        /// Maps the number of expanded containers to a view: 0 normal, 1 media info, 2 full info.
        /// For example, playlist open and devices closed gives 1, so media info.
        /// </summary>
        private void AjustarRegionControlesDesplegados()
        {
            switch ((_acDispositivos.Desplegado ? 1 : 0) + (_acPlaylist.Desplegado ? 1 : 0))
            {
                case 0:
                    CambiarModoVistaNormal();
                    break;
                case 1:
                    CambiarModoVistaMediaInfo();
                    break;
                case 2:
                    CambiarModoVistaTodaInfo();
                    break;
            }
        }

        private void _acDispositivos_AccionIzquierdaClick(Object sender, EventArgs e)
        {
            EditarDispositivosPorDialogo();
        }

        /// <summary>
        /// Releases the first selected device from this channel.
        /// </summary>
        private void _acDispositivos_AccionDerechaClick(Object sender, EventArgs e)
        {
            LiberarDispositivosSeleccionados();
        }

        private void _streamPlayer_CurrentChanged(Object sender, EventArgs e)
        {
            RefrescarEstadoReproduccion();
        }

        private void _streamPlayer_MonitorEnabledChanged(Object sender, EventArgs e)
        {
            Bitmap img;
            if (_streamPlayer.MonitorEnabled)
            {
                img = _imgMonitorizando;
            }
            else
            {
                img = _imgMonitorizar;
            }
            _btMonitorizar.Image = img;

        }

        private void _streamPlayer_EnabledChanged(Object sender, EventArgs e)
        {
            RefrescarEstadoReproduccion();
        }

        /// <summary>
        /// The position entry is dropped so that a later window for this ID looks up the permanent
        /// record again before the window closes.
        /// </summary>
        private void _streamPlayer_Destroyed(Object sender, EventArgs e)
        {
            _dicEstadoPosiciones.Remove(IDCanal);
            OnCerrar();
        }

        private void _streamPlayer_ResourcesChanged(Object sender, EventArgs e)
        {
            RefrescarListaReproduccion();
        }

        /// <summary>
        /// Losing the Super right forces the compact, locked view; gaining it changes nothing until
        /// unlock.
        /// </summary>
        private void authService_SuperChanged(Object sender, EventArgs e)
        {
            if (!ServiceLocator.Instancia().Resolve<IAuthService>().Super)
            {
                CambiarModoVistaCompacta();
            }
        }

        /// <summary>
        /// Enables buttons from the player state and the current position. With 5 resources at
        /// position 4, Next is disabled; at position 0 or with no current resource, Previous is
        /// disabled.
        /// </summary>
        private void RefrescarControlesReproduccion()
        {
            bool playerEnabled = _streamPlayer.Enabled;
            OnlineResource currentReproduciendose = _streamPlayer.Current;

            int nPosicionActual;
            if (currentReproduciendose == null)
            {
                nPosicionActual = 0;
            }
            else
            {
                nPosicionActual = currentReproduciendose.Position;
            }
            _btPrevio.Enabled = nPosicionActual > 0;
            _btSiguiente.Enabled = nPosicionActual < _streamPlayer.ResourceCount - 1;
            // Play/Pause is clickable only while the player is disabled, and Stop only while it is
            // enabled.
            _btPlayPausa.Enabled = !playerEnabled;
            _btStop.Enabled = playerEnabled;
        }

        /// <summary>
        /// Each CambiarModoVista* method is guarded by _modoVista, so repeating the current mode
        /// does no work.
        /// </summary>
        private void CambiarModoVistaCompacta()
        {
            if (_modoVista != 0)
            {
                SuspendLayout();
                Region regionNueva = new Region();
                // The form gets its own clone so the shared static region is never handed to one
                // window.
                Region regionVieja = _regionCompacta.Clone();
                Region = regionVieja;
                BackgroundImage = _imgBgCompacta;
                // The form is resized to the new background image, which decides the window's
                // outer size in each mode.
                AjustarDimensionesImagenFondo();
                // Compact mode hides the playback controls and shows only the unlock button.
                _btUnlock.Visible = true;
                _panelControles.Visible = false;
                _modoVista = 0;
                ResumeLayout();
            }
        }

        private void CambiarModoVistaNormal()
        {
            if (_modoVista != 1)
            {
                SuspendLayout();
                Region regionNueva = new Region();
                Region regionVieja = _regionNormal.Clone();
                Region = regionVieja;
                BackgroundImage = _imgBgNormal;
                AjustarDimensionesImagenFondo();
                _btUnlock.Visible = false;
                // Every non-compact mode shows the playback panel and hides the unlock button.
                _panelControles.Visible = true;
                _modoVista = 1;
                ResumeLayout();
            }
        }

        private void CambiarModoVistaMediaInfo()
        {
            if (_modoVista != 2)
            {
                SuspendLayout();
                Region regionNueva = new Region();
                Region regionVieja = _regionMediaInfo.Clone();
                Region = regionVieja;
                BackgroundImage = _imgBgMediaInfo;
                AjustarDimensionesImagenFondo();
                _btUnlock.Visible = false;
                _panelControles.Visible = true;
                _modoVista = 2;
                ResumeLayout();
            }
        }

        private void CambiarModoVistaTodaInfo()
        {
            if (_modoVista != 3)
            {
                SuspendLayout();
                Region regionNueva = new Region();
                Region regionVieja = _regionTodaInfo.Clone();
                Region = regionVieja;
                BackgroundImage = _imgBgTodaInfo;
                AjustarDimensionesImagenFondo();
                _btUnlock.Visible = false;
                _panelControles.Visible = true;
                _modoVista = 3;
                ResumeLayout();
            }
        }

        /// <summary>
        /// Rebuilds the tracks from the player's resources in order, then restores the title and
        /// highlight.
        /// </summary>
        private void RefrescarListaReproduccion()
        {
            // Clearing first means the duplicate check in InsertarDatosPista only drops resources
            // sharing an ID within this one list.
            _listaReproduccion.Tracks.Clear();
            foreach (OnlineResource res in _streamPlayer.Resources)
            {
                InsertarDatosPista(res);
            }
            RefrescarReproduccionRecurso();
        }

        /// <summary>
        /// Rebuilds the device rows from the stream control; each Tag holds the MAC that the
        /// release, remove and filter helpers read.
        /// </summary>
        private void RefrescarListaDispositivos()
        {
            _listaDispositivos.BeginUpdate();

            _listaDispositivos.Items.Clear();

            foreach (IDevice dispositivo in _streamControl.GetDevicesJoinedToStream(IDCanal))
            {
                ListViewItem itMostrado = new ListViewItem(dispositivo.Name);
                itMostrado.Tag = dispositivo.MAC;
                _listaDispositivos.Items.Add(itMostrado);
            }

            _listaDispositivos.EndUpdate();
        }

        /// <summary>
        /// Plays by resource ID and always reports true.
        /// </summary>
        private bool ReproducirPista(Guid idPista)
        {
            _streamPlayer.PlayResource(idPista);
            return true;
        }

        protected void OnPistaSeleccionadaCambio()
        {
            // The byte is 1 when at least one track is selected, so the right button's enabled
            // state follows the selection.
            byte value = (byte)((_listaReproduccion.Seleccionadas.Count > 0) ? 1 : 0);
            _acPlaylist.BotonDerechoEnabled = (value != 0);
        }

        protected void OnDispositivoSeleccionadoCambio()
        {
            byte value = (byte)((_listaDispositivos.SelectedItems.Count > 0) ? 1 : 0);
            _acDispositivos.BotonDerechoEnabled = (value != 0);
        }

        protected void OnPlayPausaClick()
        {
            bool true1 = true;
            // XOR with true toggles the player: a stopped player starts and a running one stops.
            _streamPlayer.Enabled = _streamPlayer.Enabled ^ true1;
        }

        protected void OnStopClick()
        {
            _streamPlayer.Enabled = false;
        }

        protected void OnPrevioClick()
        {
            _streamPlayer.Previous();
        }

        protected void OnSiguienteClick()
        {
            _streamPlayer.Next();
        }

        /// <summary>
        /// Opens the options popup right under the button: the offset is the button's height in its
        /// own coordinates.
        /// </summary>
        protected void OnOpcionesClick()
        {
            _popupOpcionesPermanate.Show(_btOpciones, 0, _btOpciones.Height);
        }

        /// <summary>
        /// Sizes the form to the current background; BackgroundImage must already be set, as every
        /// CambiarModoVista* method does first.
        /// </summary>
        protected void AjustarDimensionesImagenFondo()
        {
            Size tamanyoFondo = new Size(BackgroundImage.Width, BackgroundImage.Height);
            Size = tamanyoFondo;
        }

        /// <summary>
        /// Adds a track named by the resource ID string, with title and location, unless a track
        /// with that ID already exists.
        /// </summary>
        protected void InsertarDatosPista(OnlineResource pista)
        {
            if (!EstaInsertada(pista))
            {
                AudioListTrack itPista = new AudioListTrack(pista.ID.ToString(), pista.Name, pista.Location.ToString());
                _listaReproduccion.Tracks.Add(itPista);
            }
        }

        /// <summary>
        /// Lowercases with the invariant culture; "Track.WAV" is accepted. Unlike OnFileDropDrag,
        /// wav counts here and m3u does not.
        /// </summary>
        protected bool EsAudio(string nombreArchivo)
        {
            bool cumpleRegex = new Regex(@"^.+\.(mp3|wma|wav|ogg)").IsMatch(nombreArchivo.ToLowerInvariant());
            return cumpleRegex;
        }

        /// <summary>
        /// Changes the overlay and the animation only on a real change, so repeated calls with the
        /// same value have no effect.
        /// </summary>
        protected void ModoEsperaListaReproduccion(bool estado)
        {
            if (_panelEspera.Visible != estado)
            {
                _panelEspera.Visible = estado;
                _animacionEspera.SetWaiting(_panelEspera, estado);
            }
        }

        /// <summary>
        /// Removes every subscription EngancharEventosAoCore added plus the auth one; the flag
        /// makes a second call a no-op.
        /// </summary>
        protected void DesengancharEventosAoCore()
        {
            if (_eventosEnganchados == true)
            {
                _streamPlayer.CurrentChanged -= _streamPlayer_CurrentChanged;
                _streamPlayer.MonitorEnabledChanged -= _streamPlayer_MonitorEnabledChanged;
                _streamPlayer.EnabledChanged -= _streamPlayer_EnabledChanged;
                _streamPlayer.Destroyed -= _streamPlayer_Destroyed;
                _streamPlayer.ResourcesChanged -= _streamPlayer_ResourcesChanged;

                _streamControl.DeviceJoinedStream -= _dorteVik_DispositivoAsignado;
                _streamControl.DeviceLeftStream -= _dorteVik_DispositivoAsignado;
                _deviceControl.DeviceDisconnected -= _dorteVik_DispositivoDesconectado;

                ServiceLocator.Instancia().Resolve<IAuthService>().SuperChanged -= authService_SuperChanged;

                _eventosEnganchados = false;
            }
        }

        /// <summary>
        /// True when a track named by this resource's ID is already in the list.
        /// </summary>
        protected bool EstaInsertada(OnlineResource pista)
        {
            return !(_listaReproduccion.Tracks.FindByName(pista.ID.ToString()) == null);
        }

        /// <summary>
        /// Runs on a thread-pool thread and shakes the window. contador counts 4 down to -1, giving
        /// 6 steps of alternating -2/+2 offsets 50 ms apart, about 300 ms in total, then an offset
        /// of 0 returns the window to its base point.
        /// </summary>
        protected static void HiloVibracion(Object so)
        {
            int contador = 5;
            int movimiento = 2;
            PlayerOnlineFrm player = (PlayerOnlineFrm)so;
            // Set inside the worker, so Resaltar ignores new shake requests only from this point
            // until the shake ends.
            player._vibracionActiva = true;
            do
            {
                movimiento = -movimiento;
                player._diffVibracion = movimiento;

                contador--;
                // Each step is applied on the UI thread through VibracionInvoke before the sleep.
                player.VibracionInvoke();
                Thread.Sleep(50);
            } while (contador >= 0);

            player._diffVibracion = 0;
            player.VibracionInvoke();
            player._vibracionActiva = false;
        }

        /// <summary>
        /// Invoke marshals to the UI thread and waits, so each offset is applied before the worker
        /// sleeps.
        /// </summary>
        protected void VibracionInvoke()
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(VibracionInvoke));
            }
            else
            {
                // The same offset is applied to X and Y, so the window moves diagonally; 0
                // restores the exact base location.
                if (_diffVibracion != 0)
                {
                    Left = _vibraBaseLocation.X + _diffVibracion;
                    Top = _vibraBaseLocation.Y + _diffVibracion;
                }
                else
                {
                    Location = _vibraBaseLocation;
                }
            }
        }

        /// <summary>
        /// Removes the first row whose Tag equals the MAC; if no row matches, the list is left
        /// unchanged.
        /// </summary>
        protected void BuscarBorrarDispositivo(string mac)
        {
            ListViewItem itDispositivoEncontrado = null;
            foreach (ListViewItem it in _listaDispositivos.Items)
            {
                if ((string)it.Tag == mac)
                {
                    itDispositivoEncontrado = it;
                    break;
                }
            }

            if (itDispositivoEncontrado != null)
            {
                _listaDispositivos.BeginUpdate();

                _listaDispositivos.Items.Remove(itDispositivoEncontrado);

                _listaDispositivos.EndUpdate();
            }
        }

        /// <summary>
        /// Joins the row MACs in list order with "|"; two rows tagged A and B give "A|B".
        /// </summary>
        protected string CrearFiltroMacsActuales()
        {
            string[] strAux = new string[_listaDispositivos.Items.Count];
            for (int i = 0; i < strAux.Length; i++)
            {
                strAux[i] = (string)_listaDispositivos.Items[i].Tag;
            }
            return string.Join("|", strAux);
        }
        #endregion

        #region IPlayerView

        /// <summary>
        /// Realza el formulario temporalmente con un efecto de vibración.
        /// </summary>
        public virtual void Resaltar()
        {
            // A request made while a shake is running is ignored; the base point is captured on
            // the UI thread before the worker is queued.
            if (!_vibracionActiva)
            {
                Activate();
                Point actLoc = Location;
                _vibraBaseLocation = new Point(actLoc.X, actLoc.Y);
                ThreadPool.QueueUserWorkItem(HiloVibracion, this);
            }
        }

        /// <summary>
        /// This function is called every time the visisble content 
        /// of this control has to be redrawn with a new language set. 
        /// </summary>
        public virtual void CargarIdiomaActual()
        {
            // Keys read between BeginPrefix and EndPrefix are prefixed with "PlayerFrm"; the two
            // container titles are read afterwards without the prefix.
            AppResourceManager arm = new AppResourceManager();
            arm.BeginPrefix("PlayerFrm");
            _opcionesPermanenteComponent.PermanenteTexto = arm.GetString("_chkPermanente.Text");
            _opcionesPermanenteComponent.ResturarReproduccionTexto = arm.GetString("_chkRestaurarReproduccion.Text");
            _opcionesPermanenteComponent.ResturarDispositivosTexto = arm.GetString("_chkRestaurarDispositivos.Text");

            Image img1 = arm.GetImage("monitorizar");
            Image img2 = arm.GetImage("monitorizando");

            // New bitmaps replace the shared static images, and the button is set to the one that
            // matches the current monitor state.
            _imgMonitorizar = new Bitmap(img1);
            _imgMonitorizando = new Bitmap(img2);

            Image img;
            if (_streamPlayer.MonitorEnabled)
            {
                img = _imgMonitorizando;
            }
            else
            {
                img = _imgMonitorizar;
            }

            _btMonitorizar.Image = img;

            arm.EndPrefix();
            _acPlaylist.Titulo = arm.GetString("common.pistas");
            _acDispositivos.Titulo = arm.GetString("common.dispositivos");
        }

        /// <summary>
        /// Implements IPlayerView's Show by delegating to the form's own Show.
        /// </summary>
        public virtual void Show()
        {
            base.Show();
        }

        #endregion

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            // Managed path: gr releases the container and popup, and base.Dispose runs in finally
            // even if gr throws.
            if (disposing)
            {
                try
                {
                    gr();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                // Finalizer path: gs unhooks the core events and releases the container, again
                // with base.Dispose guaranteed by finally.
                try
                {
                    gs();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }
    }
}
