/*
 * Shows and drives one local-file audio channel in a borderless, custom-shaped window with
 * transport buttons, a seek bar and two expandable panels: the track list and the list of devices
 * joined to the channel. Button clicks only send commands to the injected stream player and
 * stream/device controls. Labels, lists and button images are updated when those objects raise
 * their events, so the window follows the player's real state rather than the clicks. Track
 * inserts and deletes go through an async helper, and its start and end events put the playlist
 * into a wait mode. The window shape and background are static images and regions that change with
 * the view mode, which follows how many panels are expanded. Player events are hooked at the end
 * of Init and unhooked on closing or finalization, guarded by one flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Evbeto.AIP;
using AoComponents;
using AoComponents.UI.Legacy;
using DorteVik;
using AoComponents.Async;
using AoComponents.Views;
using AoComponents.Model;
using AoComponents.Services;
using System.Text.RegularExpressions;
using AoComponents.Services.Auth;
using ZenteTo;
using log4net;

namespace DortaLix
{
	public partial class PlayerFrm : SecureForm, ICulturizable, IPlayerView
	{
		/// <summary>
		/// Source of all playback state, the track list and most events shown by this window. Its
		/// Stream.ID identifies the channel for every per-channel lookup.
		/// </summary>
		private ILocalFilesStreamPlayer _streamPlayer;

		/// <summary>
		/// Joins and releases devices by MAC and lists the devices joined to a stream. It also
		/// raises the joined and left events that refresh the device list.
		/// </summary>
		private IAudioStreamControl _streamControl;

		/// <summary>
		/// Used here only for its DeviceDisconnected event and to look up a device by MAC after the
		/// devices dialog.
		/// </summary>
		private IDeviceControl _deviceControl;

		/// <summary>
		/// True only while SetTextoTiempo writes the seek bar from code. _tbarSeek_ValueChanged
		/// then skips sending a seek to the player.
		/// </summary>
		private bool _cambiandoTrackbar;

		/// <summary>
		/// Toggled by clicking the duration label. SetTextoTiempo reads it on its next call and
		/// shows the remaining time as a negative value instead of the elapsed time.
		/// </summary>
		private bool _modoTiempoRestante;

		private bool _playlistTerminada;

		/// <summary>
		/// True while the player, device and auth handlers are registered. It keeps hooking and
		/// unhooking from running twice.
		/// </summary>
		private bool _eventosEnganchados;

		/// <summary>
		/// Last state seen by _streamPlayer_StateChanged. It tells a resume after a pause apart
		/// from a fresh start.
		/// </summary>
		private PlaybackState _estadoAnterior = PlaybackState.Stopped;

		/// <summary>
		/// Current view mode: -1 before the first switch, 0 compact, 1 normal, 2 media info, 3 all
		/// info.
		/// </summary>
		private sbyte _modoVista;

		/// <summary>
		/// Height of the track list as built by the designer. It is recorded before any expand or
		/// collapse resizing, and the panel handlers add or restore it.
		/// </summary>
		private int _alturaListaReproduccion;

		/// <summary>
		/// Height of the device list as built by the designer, used the same way as the track list
		/// height.
		/// </summary>
		private int _alturaListaDispositivos;

		private AoListViewDragHelper _ayudanteDragPlaylist;

		private AoListViewDragHelper _ayudanteDragDispositivos;

		/// <summary>
		/// Wait animation shown over the playlist while an async operation runs.
		/// </summary>
		private AoWaitComponent _animacionEspera;

		/// <summary>
		/// Expandable panel holding the track list. Its left button adds tracks and its right
		/// button deletes the selected ones.
		/// </summary>
		private ActionContainer _acPlaylist;

		/// <summary>
		/// Expandable panel holding the device list. Its left button opens the device assignment
		/// dialog.
		/// </summary>
		private ActionContainer _acDispositivos;

		/// <summary>
		/// The four regions and backgrounds are static, shared by every player window and built
		/// only once by CargarRegionesPintado. Each view-mode switch clones the region before
		/// assigning it.
		/// </summary>
		private static Region _regionCompacta;

		private static Region _regionNormal;

		private static Region _regionMediaInfo;

		private static Region _regionTodaInfo;

		private static Bitmap _imgBgCompacta;

		private static Bitmap _imgBgNormal;

		private static Bitmap _imgBgMediaInfo;

		private static Bitmap _imgBgTodaInfo;

		/// <summary>
		/// Static monitor images that CargarIdiomaActual rebuilds each time it runs. They are null
		/// until the first form has loaded its language.
		/// </summary>
		private static Bitmap _imgMonitorizar;

		private static Bitmap _imgMonitorizando;

		private bool _autoiniciado;

		/// <summary>
		/// Mouse point recorded at MouseDown. It is the grab offset used while dragging the
		/// borderless window.
		/// </summary>
		private Point _ultimoPuntoMovido;

		/// <summary>
		/// True between a MouseDown and the next MouseUp, so moves count only during a press.
		/// </summary>
		private bool _moviendo;

		private int _itIndexDragDestinoActual;

		private ListViewItem _itemReproduciendose;

		/// <summary>
		/// Volatile because the vibration thread writes it and Resaltar reads it on the UI thread.
		/// </summary>
		private volatile bool _vibracionActiva;

		/// <summary>
		/// Window position captured by Resaltar before shaking. Every vibration offset is applied
		/// relative to it.
		/// </summary>
		private Point _vibraBaseLocation;

		/// <summary>
		/// Offset written by the vibration thread and read by VibracionInvoke on the UI thread.
		/// Zero means return to the base position.
		/// </summary>
		private volatile int _diffVibracion;

		/// <summary>
		/// Blank label laid over the playlist during async operations. Its visibility is what
		/// EsperandoPistas reports.
		/// </summary>
		private Label _panelEspera;

		/// <summary>
		/// Drop-down hosting the permanent-channel options. It is built outside the components
		/// container, so LiberarRecursos disposes it separately.
		/// </summary>
		private ToolStripDropDown _popupOpcionesPermanate;

		/// <summary>
		/// Set when any permanent option changes while the popup is open, and cleared when the
		/// popup closes and the change is stored.
		/// </summary>
		private bool _hayCambioOpcionesPermanentes;

		private OpcionesPermanente _opcionesPermanenteComponent;

		/// <summary>
		/// Localized description put on tracks the player reported as failed.
		/// </summary>
		private string _strErrorArchivoNoEncontrado;

		/// <summary>
		/// Static map from channel ID to window position, shared by all player windows. A reopened
		/// window for the same channel gets its last position back. The entry is dropped only when
		/// the stream is destroyed.
		/// </summary>
		private static Dictionary<Guid, Point> _dicEstadoPosiciones;

		/// <summary>
		/// Copy of the player's Random flag. RefrescarControlesReproduccion reads it to keep
		/// previous and next enabled at any position.
		/// </summary>
		private bool _esModoAleatorio;

		/// <summary>
		/// Relays the async helper's operation start and end events for this channel.
		/// DesengancharEventosAoCore disposes it.
		/// </summary>
		private AudioStreamAsyncWatcher _asyncWatcher;

		private ImageList _listaImagenes;

		private Button _btMonitorizar;

		private AoTimeSeeker _tbarSeek;

		private Button _btOpciones;

		private Button _btStop;

		private Button _btSiguiente;

		private Button _btPrevio;

		private Label _lbInfoTitulo;

		private Label _lbInfoDuracion;

		private Label _lbNombreCanal;

		private Button _btRepetir;

		private Button _btAleatorio;

		private Button _btUnlock;

		private Button _btLock;

		private Button _btCerrar;

		private ListView _listaDispositivos;

		private ColumnHeader _colMAC;

		private Button _btDescartarCanal;

		private Panel _panelPlaylist;

		private Panel _panelDispositivos;

		private FlowLayoutPanel _flowListas;

		private Button _btPlayPausa;

		private AudioList _listaReproduccion;

		private IContainer components;

		private static ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Channel ID. Every lookup in the position map, the permanent-channel manager and the
		/// async factory is keyed on it.
		/// </summary>
		public virtual Guid IDCanal => _streamPlayer.Stream.ID;

		/// <summary>
		/// Reading gives whether the wait overlay is visible. Setting turns the wait mode on or off
		/// through ModoEsperaListaReproduccion, which ignores a value equal to the current one.
		/// </summary>
		public bool EsperandoPistas
		{
			get
			{
				return _panelEspera.Visible;
			}
			set
			{
				ModoEsperaListaReproduccion(value);
			}
		}

		/// <summary>
		/// Same as the three-argument constructor, but with inicioCompacto both panels are
		/// collapsed and the window opens in compact mode instead of normal.
		/// </summary>
		public PlayerFrm(ILocalFilesStreamPlayer streamPlayer, IAudioStreamControl streamControl, IDeviceControl deviceControl, [MarshalAs(UnmanagedType.U1)] bool inicioCompacto)
			: base(false)
		{
			// If construction throws at any step, the half-built form is disposed before the
			// exception propagates.
			bool flag = false;
			try
			{
				InitializeComponent();
				_streamPlayer = streamPlayer;
				_streamControl = streamControl;
				_deviceControl = deviceControl;
				_modoVista = -1;
				// Init reads _streamPlayer.Stream and uses the controls, so it must run after the
				// fields are assigned and the designer controls exist.
				Init();
				if (inicioCompacto)
				{
					_acPlaylist.Desplegado = false;
					_acDispositivos.Desplegado = false;
					// The constructor sets _modoVista to -1 before Init, so this first switch
					// always applies a region and background.
					CambiarModoVistaCompacta();
				}
				else
				{
					CambiarModoVistaNormal();
				}
				base.ContextMenu = new ContextMenu();
				flag = true;
			}
			finally
			{
				if (!flag)
				{
					base.Dispose(true);
				}
			}
		}

		/// <summary>
		/// Always opens in normal view with both panels collapsed, since Init leaves them
		/// collapsed.
		/// </summary>
		public PlayerFrm(ILocalFilesStreamPlayer streamPlayer, IAudioStreamControl streamControl, IDeviceControl deviceControl)
			: base(false)
		{
			bool flag = false;
			try
			{
				InitializeComponent();
				_streamPlayer = streamPlayer;
				_streamControl = streamControl;
				_deviceControl = deviceControl;
				_modoVista = -1;
				Init();
				CambiarModoVistaNormal();
				base.ContextMenu = new ContextMenu();
				flag = true;
			}
			finally
			{
				if (!flag)
				{
					base.Dispose(true);
				}
			}
		}

		/// <summary>
		/// Disposing path: the components container owns the image list and the wait animation, and
		/// the popup is disposed on its own.
		/// </summary>
		private void LiberarRecursos()
		{
			if (components != null)
			{
				components.Dispose();
			}
			_popupOpcionesPermanate.Dispose();
		}

		/// <summary>
		/// Finalizer path: unhooks the core events and disposes components, but leaves the popup
		/// alone.
		/// </summary>
		private void LiberarRecursosFinalizacion()
		{
			DesengancharEventosAoCore();
			if (components != null)
			{
				components.Dispose();
			}
		}

		/// <summary>
		/// The finalizer path only unhooks the core events and disposes components. The disposing
		/// path disposes components and the options popup, which is built outside them.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					LiberarRecursos();
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				try
				{
					LiberarRecursosFinalizacion();
				}
				finally
				{
					base.Dispose(false);
				}
			}
		}

		/// <summary>
		/// Designer layout with fixed pixel positions. The image list keys named here, such as
		/// play, pausa, bucle_on, bucle_off, aleatorio_on and aleatorio_off, are the keys the
		/// handlers switch between later. Auto-scaling by font is turned off when the Mono.Runtime
		/// type is present.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PlayerFrm));
			this._listaImagenes = new System.Windows.Forms.ImageList(this.components);
			this._btMonitorizar = new System.Windows.Forms.Button();
			this._btOpciones = new System.Windows.Forms.Button();
			this._btStop = new System.Windows.Forms.Button();
			this._btSiguiente = new System.Windows.Forms.Button();
			this._btPrevio = new System.Windows.Forms.Button();
			this._lbInfoTitulo = new System.Windows.Forms.Label();
			this._lbInfoDuracion = new System.Windows.Forms.Label();
			this._lbNombreCanal = new System.Windows.Forms.Label();
			this._tbarSeek = new DorteVik.AoTimeSeeker();
			this._btRepetir = new System.Windows.Forms.Button();
			this._btAleatorio = new System.Windows.Forms.Button();
			this._btUnlock = new System.Windows.Forms.Button();
			this._btLock = new System.Windows.Forms.Button();
			this._btCerrar = new System.Windows.Forms.Button();
			this._listaDispositivos = new System.Windows.Forms.ListView();
			this._colMAC = new System.Windows.Forms.ColumnHeader();
			this._btDescartarCanal = new System.Windows.Forms.Button();
			this._panelPlaylist = new System.Windows.Forms.Panel();
			this._panelDispositivos = new System.Windows.Forms.Panel();
			this._flowListas = new System.Windows.Forms.FlowLayoutPanel();
			this._listaReproduccion = new DorteVik.AudioList();
			this._btPlayPausa = new System.Windows.Forms.Button();
			this._panelDispositivos.SuspendLayout();
			this._flowListas.SuspendLayout();
			this.SuspendLayout();
			this._listaImagenes.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_listaImagenes.ImageStream")));
			this._listaImagenes.TransparentColor = System.Drawing.Color.Transparent;
			this._listaImagenes.Images.SetKeyName(0, "siguiente");
			this._listaImagenes.Images.SetKeyName(1, "previo");
			this._listaImagenes.Images.SetKeyName(2, "opciones");
			this._listaImagenes.Images.SetKeyName(3, "stop");
			this._listaImagenes.Images.SetKeyName(4, "pausa");
			this._listaImagenes.Images.SetKeyName(5, "play");
			this._listaImagenes.Images.SetKeyName(6, "bucle_off");
			this._listaImagenes.Images.SetKeyName(7, "signo_mas");
			this._listaImagenes.Images.SetKeyName(8, "signo_menos");
			this._listaImagenes.Images.SetKeyName(9, "monitorizar");
			this._listaImagenes.Images.SetKeyName(10, "monitorizando");
			this._listaImagenes.Images.SetKeyName(11, "bucle_on");
			this._listaImagenes.Images.SetKeyName(12, "dispositivos");
			this._listaImagenes.Images.SetKeyName(13, "aleatorio_off");
			this._listaImagenes.Images.SetKeyName(14, "aleatorio_on");
			this._btMonitorizar.BackColor = System.Drawing.Color.Transparent;
			this._btMonitorizar.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this._btMonitorizar.FlatAppearance.BorderSize = 0;
			this._btMonitorizar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._btMonitorizar.ImageKey = "(none)";
			this._btMonitorizar.Location = new System.Drawing.Point(9, 167);
			this._btMonitorizar.Name = "_btMonitorizar";
			this._btMonitorizar.Size = new System.Drawing.Size(110, 33);
			this._btMonitorizar.TabIndex = 26;
			this._btMonitorizar.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this._btMonitorizar.UseVisualStyleBackColor = false;
			this._btMonitorizar.Visible = false;
			this._btOpciones.BackColor = System.Drawing.Color.Transparent;
			this._btOpciones.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this._btOpciones.FlatAppearance.BorderSize = 0;
			this._btOpciones.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._btOpciones.ImageKey = "opciones";
			this._btOpciones.ImageList = this._listaImagenes;
			this._btOpciones.Location = new System.Drawing.Point(236, 167);
			this._btOpciones.Name = "_btOpciones";
			this._btOpciones.Size = new System.Drawing.Size(33, 33);
			this._btOpciones.TabIndex = 24;
			this._btOpciones.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this._btOpciones.UseVisualStyleBackColor = false;
			this._btStop.BackColor = System.Drawing.Color.Transparent;
			this._btStop.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this._btStop.FlatAppearance.BorderSize = 0;
			this._btStop.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._btStop.ImageKey = "stop";
			this._btStop.ImageList = this._listaImagenes;
			this._btStop.Location = new System.Drawing.Point(123, 126);
			this._btStop.Name = "_btStop";
			this._btStop.Size = new System.Drawing.Size(33, 33);
			this._btStop.TabIndex = 21;
			this._btStop.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this._btStop.UseVisualStyleBackColor = false;
			this._btSiguiente.BackColor = System.Drawing.Color.Transparent;
			this._btSiguiente.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this._btSiguiente.FlatAppearance.BorderSize = 0;
			this._btSiguiente.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._btSiguiente.ImageKey = "siguiente";
			this._btSiguiente.ImageList = this._listaImagenes;
			this._btSiguiente.Location = new System.Drawing.Point(85, 126);
			this._btSiguiente.Name = "_btSiguiente";
			this._btSiguiente.Size = new System.Drawing.Size(33, 33);
			this._btSiguiente.TabIndex = 20;
			this._btSiguiente.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this._btSiguiente.UseVisualStyleBackColor = false;
			this._btPrevio.BackColor = System.Drawing.Color.Transparent;
			this._btPrevio.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this._btPrevio.FlatAppearance.BorderSize = 0;
			this._btPrevio.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._btPrevio.ImageKey = "previo";
			this._btPrevio.ImageList = this._listaImagenes;
			this._btPrevio.Location = new System.Drawing.Point(9, 126);
			this._btPrevio.Name = "_btPrevio";
			this._btPrevio.Size = new System.Drawing.Size(33, 33);
			this._btPrevio.TabIndex = 18;
			this._btPrevio.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this._btPrevio.UseVisualStyleBackColor = false;
			this._lbInfoTitulo.BackColor = System.Drawing.Color.Transparent;
			this._lbInfoTitulo.Location = new System.Drawing.Point(9, 37);
			this._lbInfoTitulo.Name = "_lbInfoTitulo";
			this._lbInfoTitulo.Size = new System.Drawing.Size(264, 14);
			this._lbInfoTitulo.TabIndex = 0;
			this._lbInfoTitulo.Text = "label1";
			this._lbInfoDuracion.AutoSize = true;
			this._lbInfoDuracion.BackColor = System.Drawing.Color.Transparent;
			this._lbInfoDuracion.Location = new System.Drawing.Point(9, 55);
			this._lbInfoDuracion.Name = "_lbInfoDuracion";
			this._lbInfoDuracion.Size = new System.Drawing.Size(35, 13);
			this._lbInfoDuracion.TabIndex = 1;
			this._lbInfoDuracion.Text = "label1";
			this._lbNombreCanal.BackColor = System.Drawing.Color.Transparent;
			this._lbNombreCanal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this._lbNombreCanal.ForeColor = System.Drawing.Color.White;
			this._lbNombreCanal.Location = new System.Drawing.Point(11, 13);
			this._lbNombreCanal.Name = "_lbNombreCanal";
			this._lbNombreCanal.Size = new System.Drawing.Size(183, 17);
			this._lbNombreCanal.TabIndex = 27;
			this._lbNombreCanal.Text = "_NOMBRE_DEL_CANAL_";
			this._lbNombreCanal.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._tbarSeek.AlturaBarra = 10;
			this._tbarSeek.BackColor = System.Drawing.Color.Transparent;
			this._tbarSeek.ColorEtiquetaValor = System.Drawing.Color.WhiteSmoke;
			this._tbarSeek.ColorFondoBarra = System.Drawing.Color.Ivory;
			this._tbarSeek.ColorFrenteBarraExterion = System.Drawing.Color.FromArgb(21, 0, 0);
			this._tbarSeek.ColorFrenteBarraInterior = System.Drawing.Color.FromArgb(173, 255, 47);
			this._tbarSeek.Location = new System.Drawing.Point(6, 71);
			this._tbarSeek.Maximo = System.TimeSpan.Parse("00:00:00");
			this._tbarSeek.MinimumSize = new System.Drawing.Size(100, 50);
			this._tbarSeek.MostrarValorAlDeslizar = false;
			this._tbarSeek.Name = "_tbarSeek";
			this._tbarSeek.Size = new System.Drawing.Size(274, 50);
			this._tbarSeek.TabIndex = 25;
			this._tbarSeek.Valor = System.TimeSpan.Parse("00:00:00");
			this._btRepetir.BackColor = System.Drawing.Color.Transparent;
			this._btRepetir.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this._btRepetir.FlatAppearance.BorderSize = 0;
			this._btRepetir.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._btRepetir.ImageKey = "bucle_off";
			this._btRepetir.ImageList = this._listaImagenes;
			this._btRepetir.Location = new System.Drawing.Point(236, 126);
			this._btRepetir.Name = "_btRepetir";
			this._btRepetir.Size = new System.Drawing.Size(33, 33);
			this._btRepetir.TabIndex = 28;
			this._btRepetir.UseVisualStyleBackColor = false;
			this._btAleatorio.BackColor = System.Drawing.Color.Transparent;
			this._btAleatorio.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this._btAleatorio.FlatAppearance.BorderSize = 0;
			this._btAleatorio.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._btAleatorio.ImageKey = "aleatorio_off";
			this._btAleatorio.ImageList = this._listaImagenes;
			this._btAleatorio.Location = new System.Drawing.Point(200, 126);
			this._btAleatorio.Name = "_btAleatorio";
			this._btAleatorio.Size = new System.Drawing.Size(33, 33);
			this._btAleatorio.TabIndex = 29;
			this._btAleatorio.UseVisualStyleBackColor = false;
			this._btUnlock.BackColor = System.Drawing.Color.Transparent;
			this._btUnlock.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_btUnlock.BackgroundImage")));
			this._btUnlock.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this._btUnlock.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._btUnlock.Location = new System.Drawing.Point(80, 75);
			this._btUnlock.Name = "_btUnlock";
			this._btUnlock.Size = new System.Drawing.Size(120, 22);
			this._btUnlock.TabIndex = 30;
			this._btUnlock.Text = "button3";
			this._btUnlock.UseVisualStyleBackColor = false;
			this._btLock.BackColor = System.Drawing.Color.Transparent;
			this._btLock.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this._btLock.FlatAppearance.BorderSize = 0;
			this._btLock.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._btLock.Image = ((System.Drawing.Image)(resources.GetObject("_btLock.Image")));
			this._btLock.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
			this._btLock.Location = new System.Drawing.Point(232, 12);
			this._btLock.Name = "_btLock";
			this._btLock.Size = new System.Drawing.Size(16, 15);
			this._btLock.TabIndex = 31;
			this._btLock.UseVisualStyleBackColor = false;
			this._btCerrar.BackColor = System.Drawing.Color.Transparent;
			this._btCerrar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_btCerrar.BackgroundImage")));
			this._btCerrar.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this._btCerrar.FlatAppearance.BorderSize = 0;
			this._btCerrar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._btCerrar.Location = new System.Drawing.Point(200, 13);
			this._btCerrar.Name = "_btCerrar";
			this._btCerrar.Size = new System.Drawing.Size(26, 17);
			this._btCerrar.TabIndex = 32;
			this._btCerrar.UseVisualStyleBackColor = false;
			this._listaDispositivos.AllowDrop = true;
			this._listaDispositivos.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._listaDispositivos.Columns.AddRange(new System.Windows.Forms.ColumnHeader[1] { this._colMAC });
			this._listaDispositivos.FullRowSelect = true;
			this._listaDispositivos.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this._listaDispositivos.HideSelection = false;
			this._listaDispositivos.Location = new System.Drawing.Point(0, 0);
			this._listaDispositivos.Name = "_listaDispositivos";
			this._listaDispositivos.Size = new System.Drawing.Size(267, 123);
			this._listaDispositivos.TabIndex = 36;
			this._listaDispositivos.UseCompatibleStateImageBehavior = false;
			this._listaDispositivos.View = System.Windows.Forms.View.Details;
			this._colMAC.Text = "MAC";
			this._colMAC.Width = 175;
			this._btDescartarCanal.BackColor = System.Drawing.Color.Transparent;
			this._btDescartarCanal.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_btDescartarCanal.BackgroundImage")));
			this._btDescartarCanal.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this._btDescartarCanal.FlatAppearance.BorderSize = 0;
			this._btDescartarCanal.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._btDescartarCanal.ImageKey = "descartar";
			this._btDescartarCanal.ImageList = this._listaImagenes;
			this._btDescartarCanal.Location = new System.Drawing.Point(257, 14);
			this._btDescartarCanal.Name = "_btDescartarCanal";
			this._btDescartarCanal.Size = new System.Drawing.Size(16, 16);
			this._btDescartarCanal.TabIndex = 40;
			this._btDescartarCanal.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this._btDescartarCanal.UseVisualStyleBackColor = false;
			this._panelPlaylist.AutoSize = true;
			this._panelPlaylist.Location = new System.Drawing.Point(3, 3);
			this._panelPlaylist.Name = "_panelPlaylist";
			this._panelPlaylist.Size = new System.Drawing.Size(0, 0);
			this._panelPlaylist.TabIndex = 41;
			this._panelDispositivos.AutoSize = true;
			this._panelDispositivos.Controls.Add(this._listaDispositivos);
			this._panelDispositivos.Location = new System.Drawing.Point(3, 186);
			this._panelDispositivos.Name = "_panelDispositivos";
			this._panelDispositivos.Size = new System.Drawing.Size(270, 126);
			this._panelDispositivos.TabIndex = 42;
			this._flowListas.AutoSize = true;
			this._flowListas.BackColor = System.Drawing.Color.Transparent;
			this._flowListas.Controls.Add(this._panelPlaylist);
			this._flowListas.Controls.Add(this._listaReproduccion);
			this._flowListas.Controls.Add(this._panelDispositivos);
			this._flowListas.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
			this._flowListas.Location = new System.Drawing.Point(6, 205);
			this._flowListas.Name = "_flowListas";
			this._flowListas.Size = new System.Drawing.Size(278, 320);
			this._flowListas.TabIndex = 43;
			this._flowListas.WrapContents = false;
			this._listaReproduccion.Location = new System.Drawing.Point(3, 9);
			this._listaReproduccion.MostrarPistaDuranteScroll = false;
			this._listaReproduccion.MostrarPosicionPistas = true;
			this._listaReproduccion.Name = "_listaReproduccion";
			this._listaReproduccion.PermitirMover = true;
			this._listaReproduccion.PistaReproduciendose = null;
			this._listaReproduccion.Size = new System.Drawing.Size(267, 171);
			this._listaReproduccion.TabIndex = 43;
			this._btPlayPausa.BackColor = System.Drawing.Color.Transparent;
			this._btPlayPausa.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this._btPlayPausa.FlatAppearance.BorderSize = 0;
			this._btPlayPausa.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._btPlayPausa.ImageKey = "play";
			this._btPlayPausa.ImageList = this._listaImagenes;
			this._btPlayPausa.Location = new System.Drawing.Point(47, 126);
			this._btPlayPausa.Name = "_btPlayPausa";
			this._btPlayPausa.Size = new System.Drawing.Size(33, 33);
			this._btPlayPausa.TabIndex = 19;
			this._btPlayPausa.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this._btPlayPausa.UseVisualStyleBackColor = false;
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = Type.GetType("Mono.Runtime") != null ? System.Windows.Forms.AutoScaleMode.None : System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			base.ClientSize = new System.Drawing.Size(286, 537);
			base.Controls.Add(this._btDescartarCanal);
			base.Controls.Add(this._btCerrar);
			base.Controls.Add(this._btLock);
			base.Controls.Add(this._btUnlock);
			base.Controls.Add(this._btAleatorio);
			base.Controls.Add(this._btRepetir);
			base.Controls.Add(this._lbNombreCanal);
			base.Controls.Add(this._lbInfoDuracion);
			base.Controls.Add(this._btMonitorizar);
			base.Controls.Add(this._lbInfoTitulo);
			base.Controls.Add(this._btOpciones);
			base.Controls.Add(this._btStop);
			base.Controls.Add(this._btSiguiente);
			base.Controls.Add(this._btPlayPausa);
			base.Controls.Add(this._btPrevio);
			base.Controls.Add(this._tbarSeek);
			base.Controls.Add(this._flowListas);
			base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			base.Name = "PlayerFrm";
			base.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "PlayerFrm";
			this._panelDispositivos.ResumeLayout(false);
			this._flowListas.ResumeLayout(false);
			this._flowListas.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// The order of steps matters here. Shared images and regions come first, then the controls
		/// and panels, then the position, then the async helper. Handlers are hooked last, so no
		/// event arrives before the form is ready.
		/// </summary>
		private void Init()
		{
			base.EsModoEstricto = false;
			// The position map is static and is created by the first player form only.
			if (_dicEstadoPosiciones == null)
			{
				_dicEstadoPosiciones = new Dictionary<Guid, Point>();
			}
			((Form)this).Text = _streamPlayer.Stream.Name;
			_lbNombreCanal.Text = _streamPlayer.Stream.Name;
			DoubleBuffered = true;
			AllowDrop = true;
			_playlistTerminada = true;
			// Must run before the constructor's first view-mode switch, because that switch clones
			// one of these static regions.
			CargarRegionesPintado();
			_btRepetir.Text = string.Empty;
			_btAleatorio.Text = string.Empty;
			_btLock.Text = string.Empty;
			_btUnlock.Text = string.Empty;
			// On the very first form _imgMonitorizar is still null here. CargarIdiomaActual, near
			// the end of Init, assigns it and sets the button image again.
			_btMonitorizar.Image = _imgMonitorizar;
			_moviendo = false;
			// Start the drag reference at the current location so it holds a defined value before
			// the first MouseDown.
			Point location = base.Location;
			_ultimoPuntoMovido = location;
			_itIndexDragDestinoActual = -1;
			// These seek bar settings replace the colours and bar height set in the designer.
			_tbarSeek.AlturaBarra = 15;
			_tbarSeek.ColorFondoBarra = Color.WhiteSmoke;
			_tbarSeek.ColorFrenteBarraExterion = Color.FromArgb(240, 31, 36);
			_tbarSeek.ColorFrenteBarraInterior = Color.FromArgb(160, 20, 50);
			// The drag helper on the device list registers ListViewItem as a drag type, with an
			// icon taken from the system shell icons.
			_ayudanteDragDispositivos = new AoListViewDragHelper(_listaDispositivos);
			_ayudanteDragDispositivos.NuevoTipo(typeof(ListViewItem), Interop.GetShell32Icon(229).ToBitmap());
			_animacionEspera = new AoWaitComponent(components);
			// The wait label is added as a child of the playlist, given the list's bounds, hidden
			// and brought to the front. ModoEsperaListaReproduccion shows it later.
			_panelEspera = new Label();
			_panelEspera.AutoSize = false;
			_panelEspera.Text = "";
			_listaReproduccion.Controls.Add(_panelEspera);
			Rectangle bounds = _listaReproduccion.Bounds;
			_panelEspera.Bounds = bounds;
			_panelEspera.Visible = false;
			_panelEspera.BringToFront();
			// The options popup has no margin or padding, so the hosted OpcionesPermanente control
			// fills it exactly.
			_popupOpcionesPermanate = new ToolStripDropDown();
			_popupOpcionesPermanate.Margin = Padding.Empty;
			_popupOpcionesPermanate.Padding = Padding.Empty;
			OpcionesPermanente opcionesPermanente = new OpcionesPermanente();
			_opcionesPermanenteComponent = opcionesPermanente;
			ToolStripControlHost item = new ToolStripControlHost(opcionesPermanente);
			item.Margin = Padding.Empty;
			item.Padding = Padding.Empty;
			_popupOpcionesPermanate.Items.Add(item);
			// Opening reloads the checkboxes from the stored permanent channel. Closed stores any
			// change made while the popup was open.
			_popupOpcionesPermanate.Closed += _popupOpcionesPermanate_Closed;
			_popupOpcionesPermanate.Opening += _popupOpcionesPermanate_Opening;
			_opcionesPermanenteComponent.PermanenteChanging += _opcionesPermanenteComponent_PermanenteChanging;
			_opcionesPermanenteComponent.CambioConfiguracion += _opcionesPermanenteComponent_CambioConfiguracion;
			new AppResourceManager();
			((Control)this).SuspendLayout();
			_flowListas.SuspendLayout();
			// One 14-point font, built from the form's font family, is shared by both panel
			// titles.
			Font itemsFont = new Font(Font.FontFamily, 14f);
			// Each container is added to the flow panel, takes the flow panel width minus 5, and
			// then takes over its list as contained content.
			ActionContainer acPlaylist = new ActionContainer();
			_acPlaylist = acPlaylist;
			_flowListas.Controls.Add(acPlaylist);
			((Control)_acPlaylist).Width = _flowListas.ClientSize.Width - 5;
			_acPlaylist.ControlesContenidos.Add(_listaReproduccion);
			// The height is read right after the list moves into its container and before any
			// expand handler resizes it.
			_alturaListaReproduccion = ((Control)_listaReproduccion).Height;
			_acPlaylist.Titulo = "Pistas";
			_acPlaylist.AccionDesplegar = ActionContainerDespliegue.Vertical;
			_acPlaylist.TituloFuente = itemsFont;
			_acPlaylist.TituloColor = Color.WhiteSmoke;
			_acPlaylist.TituloCustomBackground = true;
			// Both panels start collapsed. The compact constructor collapses them again before
			// switching mode.
			_acPlaylist.Desplegado = false;
			_acPlaylist.ImagenBotonDerecho = _listaImagenes.Images["signo_menos"];
			_acPlaylist.ImagenBotonIzquierdo = _listaImagenes.Images["signo_mas"];
			_acPlaylist.BotonIzquierdoColorFondo = Color.FromArgb(147, 146, 146);
			_acPlaylist.BotonDerechoColorFondo = Color.FromArgb(147, 146, 146);
			_acPlaylist.Desplegando += ActionContainer_Desplegando;
			_acPlaylist.Colapsando += ActionContainer_Colapsando;
			// The device panel is set up like the playlist panel, but with one left button only,
			// since its right button is hidden.
			ActionContainer acDispositivos = new ActionContainer();
			_acDispositivos = acDispositivos;
			_flowListas.Controls.Add(acDispositivos);
			((Control)_acDispositivos).Width = _flowListas.ClientSize.Width - 5;
			_acDispositivos.ControlesContenidos.Add(_listaDispositivos);
			_alturaListaDispositivos = _listaDispositivos.Height;
			_acDispositivos.Titulo = "Dispositivos";
			_acDispositivos.AccionDesplegar = ActionContainerDespliegue.Vertical;
			_acDispositivos.TituloFuente = itemsFont;
			_acDispositivos.TituloCustomBackground = true;
			_acDispositivos.TituloColor = Color.WhiteSmoke;
			_acDispositivos.Desplegado = false;
			_acDispositivos.ImagenBotonIzquierdo = _listaImagenes.Images["dispositivos"];
			_acDispositivos.BotonIzquierdoColorFondo = Color.FromArgb(147, 146, 146);
			_acDispositivos.BotonDerechoVisible = false;
			_acDispositivos.Desplegando += ActionContainer_Desplegando;
			_acDispositivos.Colapsando += ActionContainer_Colapsando;
			// Both panels share the header painting and expand-change handlers. Each handler
			// branches on the sender.
			_acPlaylist.PintarFondoCabecera += ActionContainer_PintaFondoCabecera;
			_acPlaylist.DesplegadoCambio += ActionContainer_DesplegadoCambio;
			_acPlaylist.AccionDerechaClick += _acPlaylist_AccionDerechaClick;
			_acPlaylist.AccionIzquierdaClick += _acPlaylist_AccionIzquierdaClick;
			_acDispositivos.PintarFondoCabecera += ActionContainer_PintaFondoCabecera;
			_acDispositivos.DesplegadoCambio += ActionContainer_DesplegadoCambio;
			_acDispositivos.AccionIzquierdaClick += _acDispositivos_AccionIzquierdaClick;
			// Reuse a position already remembered for this channel in this process. Otherwise take
			// the stored form position of the permanent channel if there is one, and remember it
			// either way.
			if (_dicEstadoPosiciones.ContainsKey(IDCanal))
			{
				base.Location = _dicEstadoPosiciones[IDCanal];
			}
			else
			{
				IGestorCanalesPermanentes gestorCanalesPermanentes = ServiceLocator.Instancia().GestorCanalesPermanentes;
				CanalPermanente canalPermanente = gestorCanalesPermanentes[IDCanal];
				Point location2 = base.Location;
				if (canalPermanente != null)
				{
					location2 = canalPermanente.PosicionFormulario;
					base.Location = location2;
				}
				_dicEstadoPosiciones.Add(IDCanal, location2);
			}
			_flowListas.ResumeLayout();
			((Control)this).ResumeLayout();
			Guid iDCanal3 = IDCanal;
			// The factory creates an async helper bound to this channel. Track inserts and deletes
			// go through it instead of straight to the player.
			AudioStreamAsyncHelper helper = ServiceLocator.Instancia().Resolve<CoreAsyncFactory>().CrearAudioStreamHelper(iDCanal3);
			_asyncWatcher = new AudioStreamAsyncWatcher(helper);
			// Sync the playlist's enabled state with any operation the helper is already running,
			// before the watcher's events are hooked.
			OnAsyncHelperOperacionActualCambio();
			EngancharManejadores();
			CargarIdiomaActual();
			// Clear the placeholder title and show 00:00:00 / 00:00:00 until the player reports a
			// track.
			_lbInfoTitulo.Text = "";
			TimeSpan zero = TimeSpan.Zero;
			SetTextoTiempo(zero, zero);
		}

		/// <summary>
		/// The channel name and title labels forward their mouse events to the same handlers as the
		/// form, so the window can be dragged by them as well.
		/// </summary>
		private void EngancharManejadores()
		{
			base.FormClosing += this_FormClosing;
			base.MouseDown += this_MouseDown;
			base.MouseMove += this_MouseMove;
			base.MouseUp += this_MouseUp;
			_lbNombreCanal.MouseDown += this_MouseDown;
			_lbNombreCanal.MouseMove += this_MouseMove;
			_lbNombreCanal.MouseUp += this_MouseUp;
			_lbInfoTitulo.MouseDown += this_MouseDown;
			_lbInfoTitulo.MouseMove += this_MouseMove;
			_lbInfoTitulo.MouseUp += this_MouseUp;
			base.DragEnter += this_DragEnter;
			base.Load += this_Load;
			// The auth service handler is removed again in DesengancharEventosAoCore, together
			// with the player events.
			ServiceLocator.Instancia().Resolve<IAuthService>().SuperChanged += authService_SuperChanged;
			_btPlayPausa.Click += _btPlayPausa_Click;
			_btPrevio.Click += _btPrevio_Click;
			_btSiguiente.Click += _btSiguiente_Click;
			_btStop.Click += _btStop_Click;
			_btRepetir.Click += _btRepetir_Click;
			_btAleatorio.Click += _btAleatorio_Click;
			_btLock.Click += _btLock_Click;
			_btUnlock.Click += _btUnlock_Click;
			_lbInfoDuracion.Click += _lbInfoDuracion_Click;
			_btOpciones.Click += _btOpciones_Click;
			_btDescartarCanal.Click += _btDescartarCanal_Click;
			_btCerrar.Click += _btCerrar_Click;
			// The list's Click event stands in for a selection change and updates the delete
			// button.
			_listaReproduccion.Click += _listaReproduccion_ItemSelectionChanged;
			_listaReproduccion.DoubleClick += _listaReproduccion_DoubleClick;
			_listaReproduccion.DragDrop += _listaReproduccion_DragDrop;
			_listaReproduccion.DragEnter += _listaReproduccion_DragEnter;
			_listaReproduccion.DragOver += _listaReproduccion_DragOver;
			_listaReproduccion.PistasMovidas += _listaReproduccion_PistasMovidas;
			_listaDispositivos.ItemSelectionChanged += _listaDispositivos_ItemSelectionChanged;
			_listaDispositivos.DragDrop += _listaDispositivos_DragDrop;
			_listaDispositivos.DragOver += _listaDispositivos_DragOver;
			// Seek bar changes go to the player only when the user moves the bar (see
			// _cambiandoTrackbar).
			_tbarSeek.ValorChanged += _tbarSeek_ValueChanged;
			_asyncWatcher.OperacionIniciada += _asyncHelper_OperacionIniciada;
			_asyncWatcher.OperacionTerminada += _asyncHelper_OperacionTerminada;
			EngancharEventosAoCore();
		}

		private void EngancharEventosAoCore()
		{
			// Guarded by _eventosEnganchados so hooking twice cannot register the handlers twice.
			// DesengancharEventosAoCore resets the flag.
			if (!_eventosEnganchados)
			{
				_streamControl.DeviceJoinedStream += _dorteVik_DispositivoAsignado;
				_streamControl.DeviceLeftStream += _dorteVik_DispositivoLiberado;
				_deviceControl.DeviceDisconnected += _dorteVik_DispositivoDesconectado;
				_streamPlayer.StateChanged += _streamPlayer_StateChanged;
				_streamPlayer.CurrentChanged += _streamPlayer_CurrentChanged;
				_streamPlayer.ProgressChanged += _streamPlayer_ProgressChanged;
				_streamPlayer.TrackAdded += _dorteVik_PistaInsertada;
				_streamPlayer.TrackRemoved += _dorteVik_PistaBorrada;
				_streamPlayer.TrackMoved += _dorteVik_PistaMovida;
				_streamPlayer.RepeatChanged += _dorteVik_RepetirCambio;
				_streamPlayer.RandomChanged += _dorteVik_AleatorioCambio;
				_streamPlayer.ErrorMedia += _dorteVik_ErrorMedia;
				_streamPlayer.Destroyed += _dorteVik_StreamBorrado;
				_streamPlayer.MonitorEnabledChanged += _dorteVik_MonitorChanged;
				_eventosEnganchados = true;
			}
		}

		private void CargarRegionesPintado()
		{
			// Backgrounds are read from resources embedded in this assembly under the names
			// r_colapsado, r_normal, r_desplegado_1 and r_desplegado_2.
			Assembly executingAssembly = Assembly.GetExecutingAssembly();
			// Backgrounds and regions are static and built once for all player windows. The colour
			// of pixel (0,0) is passed to Utiles.getRegion together with the value 50.
			if (_regionCompacta == null)
			{
				_imgBgCompacta = new Bitmap(executingAssembly.GetManifestResourceStream("r_colapsado.png"));
				Color pixel = _imgBgCompacta.GetPixel(0, 0);
				_regionCompacta = Utiles.getRegion(_imgBgCompacta, pixel, 50);
			}
			if (_regionNormal == null)
			{
				_imgBgNormal = new Bitmap(executingAssembly.GetManifestResourceStream("r_normal.png"));
				Color pixel = _imgBgNormal.GetPixel(0, 0);
				_regionNormal = Utiles.getRegion(_imgBgNormal, pixel, 50);
			}
			if (_regionMediaInfo == null)
			{
				_imgBgMediaInfo = new Bitmap(executingAssembly.GetManifestResourceStream("r_desplegado_1.png"));
				Color pixel = _imgBgMediaInfo.GetPixel(0, 0);
				_regionMediaInfo = Utiles.getRegion(_imgBgMediaInfo, pixel, 50);
			}
			if (_regionTodaInfo == null)
			{
				_imgBgTodaInfo = new Bitmap(executingAssembly.GetManifestResourceStream("r_desplegado_2.png"));
				Color pixel = _imgBgTodaInfo.GetPixel(0, 0);
				_regionTodaInfo = Utiles.getRegion(_imgBgTodaInfo, pixel, 50);
			}
		}

		/// <summary>
		/// List rows are named after the track ID string, so the current track is found by name and
		/// marked as playing. The list scrolls to it only when the user is not scrolling, so a
		/// manual scroll is not pulled back.
		/// </summary>
		private void RefrescarReproduccionRecurso()
		{
			// With no current track, or with no row for it yet, nothing is marked.
			AudioTrack audioTrack = _streamPlayer.Current;
			if (audioTrack != null)
			{
				Guid d = audioTrack.ID;
				AudioListTrack audioListTrack = _listaReproduccion.Tracks.FindByName(d.ToString());
				if (audioListTrack != null)
				{
					_listaReproduccion.PistaReproduciendose = audioListTrack;
					if (!_listaReproduccion.IsScrolling)
					{
						_listaReproduccion.AsegurarVisibleActual();
					}
				}
			}
		}

		/// <summary>
		/// Closing goes through the form's normal close, so FormClosing runs and unhooks the core
		/// events.
		/// </summary>
		private void OnCerrar()
		{
			Close();
		}

		private void OnFileDropDrag(DragEventArgs e)
		{
			// Callers check for FileDrop data first, so the cast gets a path array.
			string[] array = (string[])e.Data.GetData(DataFormats.FileDrop);
			bool flag = false;
			// The drop is accepted if any item is an existing file with an mp3, wma, ogg or m3u
			// name, or an existing directory.
			Regex regex = new Regex("^.+\\.(mp3|wma|ogg|m3u)");
			for (int i = 0; i < array.Length; i++)
			{
				bool esArchivoValido = File.Exists(array[i]) && regex.IsMatch(array[i].ToLower());
				// The non-short-circuit | checks every item. One qualifying item is enough to
				// allow the drop.
				flag = Directory.Exists(array[i]) | flag | esArchivoValido;
			}
			// Copy is offered only when at least one dropped item qualifies.
			e.Effect = (flag ? DragDropEffects.Copy : DragDropEffects.None);
		}

		/// <summary>
		/// The dialog shows only connected player devices, carries the channel name as title and
		/// opens with the currently joined MACs ticked.
		/// </summary>
		private void EditarDispositivosPorDialogo()
		{
			IEditorDispositivosDestinoView editorDispositivosDestinoView = ((IAipServerDialogProvider)ServiceLocator.Instancia().Resolve<IDialogNavigator>()).EditorDispositivosDestino();
			editorDispositivosDestinoView.SoloConectados = true;
			editorDispositivosDestinoView.SoloReproductores = true;
			editorDispositivosDestinoView.Titulo = _lbNombreCanal.Text;
			List<string> list = new List<string>();
			// The list holds the MACs joined before the dialog opens. It is the baseline for
			// working out what was added and removed.
			foreach (IDevice device in _streamControl.GetDevicesJoinedToStream(IDCanal))
			{
				list.Add(device.MAC);
			}
			editorDispositivosDestinoView.MacsSeleccionadas = list.ToArray();
			DialogResult dialogResult = editorDispositivosDestinoView.ShowDialog();
			if (DialogResult.OK == dialogResult)
			{
				// Only the difference from the current assignment is applied. Newly ticked MACs
				// are joined, and unticked ones are released.
				foreach (string mac in Utiles.ItemsAdded(list, editorDispositivosDestinoView.MacsSeleccionadas))
				{
					// A MAC the device control no longer knows returns null and is skipped.
					IDeviceStatus deviceStatus = _deviceControl.DeviceByMac(mac);
					if (deviceStatus != null)
					{
						AsignarDispositivo(deviceStatus);
					}
				}
				foreach (string macDispositivo in Utiles.ItemsRemoved(list, editorDispositivosDestinoView.MacsSeleccionadas))
				{
					_streamControl.ReleaseFromAudioStream(macDispositivo);
				}
				// After an OK the device panel is expanded so the result can be seen.
				_acDispositivos.Desplegado = true;
			}
			// The dialog is disposed whether it returned OK or not.
			if (editorDispositivosDestinoView != null)
			{
				((IDisposable)editorDispositivosDestinoView).Dispose();
			}
		}

		private void LiberarDispositivosSeleccionados()
		{
			if (_listaDispositivos.SelectedItems.Count > 0)
			{
				// Only the first selected device is released. The Tag holds its MAC.
				string macDispositivo = (string)_listaDispositivos.SelectedItems[0].Tag;
				try
				{
					_streamControl.ReleaseFromAudioStream(macDispositivo);
				}
				catch (DeviceNotFoundException)
				{
					AppResourceManager appResourceManager = new AppResourceManager();
					MessageBox.Show(appResourceManager.GetString("playerfrm.MessageBox.errorDispositivoNoLiberado.text"), _lbNombreCanal.Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
			}
		}

		private void NuevasPistasPorDialogo()
		{
			// Tracks are added only when the dialog returns OK with at least one path. They go
			// through the async helper, and the playlist is expanded.
			SeleccionFuentePistasDialog seleccionFuentePistasDialog = new SeleccionFuentePistasDialog();
			if (((Form)seleccionFuentePistasDialog).ShowDialog() == DialogResult.OK && seleccionFuentePistasDialog.Pistas.Length > 0)
			{
				InsertarPistas(seleccionFuentePistasDialog.Pistas);
				_acPlaylist.Desplegado = true;
			}
		}

		/// <summary>
		/// Row names are track ID strings, so they are parsed back to Guids for the helper's delete
		/// call.
		/// </summary>
		private void BorrarPistasSeleccionadas()
		{
			List<Guid> list = new List<Guid>();
			foreach (AudioListTrack pista in _listaReproduccion.Seleccionadas)
			{
				Guid item = Guid.Parse(pista.Name);
				list.Add(item);
			}
			try
			{
				// Deleting after the helper is disposed is ignored.
				_asyncWatcher.Helper.BorrarArchivos(list);
			}
			catch (ObjectDisposedException)
			{
			}
		}

		/// <summary>
		/// Loads the popup checkboxes from the stored permanent channel. The restore options are
		/// read only when the channel is permanent. Otherwise only the permanent box is cleared.
		/// </summary>
		private void ActualizarComponenteCanalPermanente()
		{
			IGestorCanalesPermanentes gestorCanalesPermanentes = ServiceLocator.Instancia().GestorCanalesPermanentes;
			CanalPermanente canalPermanente = gestorCanalesPermanentes[IDCanal];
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
		/// A null current track means nothing is playing, so the display is reset. Otherwise the
		/// new track's title and length are shown.
		/// </summary>
		private void _streamPlayer_CurrentChanged(object sender, EventArgs e)
		{
			AudioTrack audioTrack = _streamPlayer.Current;
			if (audioTrack == null)
			{
				OnAudioParado();
			}
			else
			{
				OnAudioSonando(audioTrack);
			}
		}

		/// <summary>
		/// Playing after a pause resumes the shown track, playing otherwise shows the current one
		/// from its start; a pause or a stop sets the play button back.
		/// </summary>
		private void _streamPlayer_StateChanged(object sender, EventArgs e)
		{
			AudioTrack audioTrack = _streamPlayer.Current;
			switch (_streamPlayer.State)
			{
				case PlaybackState.Playing:
					if (_estadoAnterior == PlaybackState.Paused)
					{
						OnAudioReanudado(audioTrack);
					}
					else if (audioTrack != null)
					{
						OnAudioSonando(audioTrack);
					}
					break;
				case PlaybackState.Paused:
					OnAudioPausado(audioTrack);
					break;
				case PlaybackState.Stopped:
					OnAudioParado();
					break;
			}
			// Stored after handling, so the next event can tell whether it follows a pause.
			_estadoAnterior = _streamPlayer.State;
		}

		/// <summary>
		/// With no current track, both the seek bar and the label go back to zero. Otherwise
		/// progress is shown against the track's duration.
		/// </summary>
		private void _streamPlayer_ProgressChanged(object sender, EventArgs e)
		{
			TimeSpan timeSpan;
			if (_streamPlayer.Current != null)
			{
				TimeSpan timeSpan2 = _streamPlayer.Current.Duration;
				timeSpan = _streamPlayer.Progress;
				SetTextoTiempo(timeSpan, timeSpan2);
			}
			else
			{
				timeSpan = TimeSpan.Zero;
				SetTextoTiempo(timeSpan, timeSpan);
			}
		}

		private void _btStop_Click(object sender, EventArgs e)
		{
			OnStopClick();
		}

		private void _btPlayPausa_Click(object sender, EventArgs e)
		{
			OnPlayPausaClick();
		}

		private void _btPrevio_Click(object sender, EventArgs e)
		{
			OnPrevioClick();
		}

		private void _btSiguiente_Click(object sender, EventArgs e)
		{
			OnSiguienteClick();
		}

		/// <summary>
		/// The new mode shows on the next SetTextoTiempo call, which is the next progress event.
		/// </summary>
		private void _lbInfoDuracion_Click(object sender, EventArgs e)
		{
			_modoTiempoRestante = !_modoTiempoRestante;
		}

		private void _btOpciones_Click(object sender, EventArgs e)
		{
			OnOpcionesClick();
		}

		/// <summary>
		/// Only the player flag flips here. The button image changes when the player raises
		/// RepeatChanged.
		/// </summary>
		private void _btRepetir_Click(object sender, EventArgs e)
		{
			_streamPlayer.Repeat = !_streamPlayer.Repeat;
		}

		/// <summary>
		/// Only the player flag flips here. The image and the cached flag follow from
		/// RandomChanged.
		/// </summary>
		private void _btAleatorio_Click(object sender, EventArgs e)
		{
			_streamPlayer.Random = !_streamPlayer.Random;
		}

		private void _btMonitorizar_Click(object sender, EventArgs e)
		{
			// The button image follows from MonitorEnabledChanged.
			_streamPlayer.MonitorEnabled = !_streamPlayer.MonitorEnabled;
		}

		private void _btDescartarCanal_Click(object sender, EventArgs e)
		{
			// Deleting the channel from the repository requires the base form's access check to
			// pass.
			if (base.PruebaAcceso())
			{
				Guid iDCanal = IDCanal;
				ServiceLocator.Instancia().RepositorioCanales.Borrar(iDCanal);
			}
		}

		/// <summary>
		/// Reacts only to user moves, since SetTextoTiempo raises _cambiandoTrackbar while it
		/// writes the bar.
		/// </summary>
		private void _tbarSeek_ValueChanged(object sender, EventArgs e)
		{
			if (!_cambiandoTrackbar)
			{
				OnTrackbarCambio();
			}
		}

		private void _dorteVik_MonitorChanged(object sender, EventArgs e)
		{
			_btMonitorizar.Image = (_streamPlayer.MonitorEnabled ? _imgMonitorizando : _imgMonitorizar);
		}

		private void _dorteVik_DispositivoAsignado(object sender, DeviceStreamEventArgs e)
		{
			// Only joins to background-music streams are handled. A join to this channel rebuilds
			// the list.
			if (e.Device.CurrentStream.Type == StreamType.BackgroundMusic)
			{
				Guid iD = e.Stream.ID;
				// A device joined to another local-file stream is removed from this list.
				if (_streamPlayer.Stream.ID == iD)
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
		/// Any device leaving this channel rebuilds the list from the stream control.
		/// </summary>
		private void _dorteVik_DispositivoLiberado(object sender, DeviceStreamEventArgs e)
		{
			Guid iD = _streamPlayer.Stream.ID;
			if (e.Stream.ID == iD)
			{
				RefrescarListaDispositivos();
			}
		}

		private void _dorteVik_DispositivoDesconectado(object sender, DeviceEventArgs e)
		{
			// A disconnect is matched by stream number instead of ID, and only for devices that
			// are playing a stream.
			if (e.Device.IsPlayingStream && e.Device.CurrentStream.StreamNumber == _streamPlayer.Stream.StreamNumber)
			{
				RefrescarListaDispositivos();
			}
		}

		private void _dorteVik_StreamBorrado(object sender, EventArgs e)
		{
			Guid iDCanal = IDCanal;
			// Forget the remembered position so a new window for this channel ID is placed afresh.
			_dicEstadoPosiciones.Remove(iDCanal);
			OnCerrar();
		}

		private void _dorteVik_RepetirCambio(object sender, EventArgs e)
		{
			// Switches the image to match the player's repeat flag.
			_btRepetir.ImageKey = (_streamPlayer.Repeat ? "bucle_on" : "bucle_off");
		}

		/// <summary>
		/// Keeps the cached random flag in step with the player, since the previous and next
		/// buttons depend on it.
		/// </summary>
		private void _dorteVik_AleatorioCambio(object sender, EventArgs e)
		{
			bool aleatorio = _streamPlayer.Random;
			_esModoAleatorio = aleatorio;
			_btAleatorio.ImageKey = (aleatorio ? "aleatorio_on" : "aleatorio_off");
			RefrescarControlesReproduccion();
		}

		private void _dorteVik_ErrorMedia(object sender, TrackEventArgs e)
		{
			Guid d = e.Track.ID;
			AudioListTrack audioListTrack = _listaReproduccion.Tracks.FindByName(d.ToString());
			// Mark a track and set its description only once, however many errors are reported for
			// it.
			if (audioListTrack != null && !audioListTrack.Error)
			{
				audioListTrack.Error = true;
				audioListTrack.Descripcion = _strErrorArchivoNoEncontrado;
			}
			// When every track is marked as failed, stop the player.
			if (_listaReproduccion.Tracks.Count == _listaReproduccion.Errores.Count)
			{
				_streamPlayer.Stop();
			}
		}

		private void _dorteVik_PistaInsertada(object sender, TrackEventArgs e)
		{
			// Adds a row unless one already exists for the track. Marking the channel lets the
			// permanent-channel manager know its track list changed.
			InsertarDatosPista(e.Track);
			RefrescarControlesReproduccion();
			Guid iDCanal = IDCanal;
			ServiceLocator.Instancia().GestorCanalesPermanentes.MarcarCambioPistas(iDCanal);
		}

		private void _dorteVik_ListaReproduccionLimpia(object sender, AudioStreamEventArgs e)
		{
			RefrescarControlesReproduccion();
		}

		private void _dorteVik_PistaBorrada(object sender, TrackEventArgs e)
		{
			Guid d = e.Track.ID;
			// The row is found by the track's ID string. A track without a row is skipped.
			AudioListTrack audioListTrack = _listaReproduccion.Tracks.FindByName(d.ToString());
			if (audioListTrack != null)
			{
				_listaReproduccion.Tracks.Remove(audioListTrack);
			}
			// When the last track is gone, the title and times are cleared.
			if (_streamPlayer.TrackCount == 0)
			{
				OnAudioParado();
			}
			RefrescarControlesReproduccion();
			Guid iDCanal = IDCanal;
			ServiceLocator.Instancia().GestorCanalesPermanentes.MarcarCambioPistas(iDCanal);
		}

		private void _dorteVik_PistaMovida(object sender, TrackEventArgs e)
		{
			// Only the permanent manager is told. The list already shows the new order, because
			// the user moved the rows in it.
			Guid iDCanal = IDCanal;
			ServiceLocator.Instancia().GestorCanalesPermanentes.MarcarCambioPistas(iDCanal);
		}

		private void _listaReproduccion_ItemSelectionChanged(object sender, EventArgs e)
		{
			OnPistaSeleccionadaCambio();
		}

		private void _listaReproduccion_DoubleClick(object sender, EventArgs e)
		{
			// Only the first selected row is played, by its position in the list rather than its
			// ID.
			if (_listaReproduccion.Seleccionadas.Count > 0)
			{
				AudioListTrack audioListTrack = _listaReproduccion.Seleccionadas[0];
				int posicionPista = _listaReproduccion.GetPosicionPista(audioListTrack);
				_streamPlayer.StartTrack(posicionPista);
			}
		}

		private void _listaReproduccion_DragEnter(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				OnFileDropDrag(e);
			}
		}

		private void _listaDispositivos_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
		{
			OnDispositivoSeleccionadoCambio();
		}

		private void _listaReproduccion_DragDrop(object sender, DragEventArgs e)
		{
		}

		private void _listaReproduccion_DragOver(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				OnFileDropDrag(e);
			}
		}

		/// <summary>
		/// For example, moving the rows at old indices 1 and 2 to new indices 3 and 4 sends
		/// MoveTracks([1, 2], 3) to the player.
		/// </summary>
		private void _listaReproduccion_PistasMovidas(object sender, AudioListPistasMovidasEventArgs e)
		{
			int[] array = new int[e.Pistas.Count];
			// Start at int.MaxValue so the first moved track always sets the minimum. The block is
			// then moved to the smallest new index among the moved tracks.
			int num = int.MaxValue;
			int num2 = 0;
			// Collect every moved track's old index in event order. The player then moves the
			// whole block in one call.
			foreach (AudioListPistasMovidasEventArgs.PistaMovida current in e.Pistas)
			{
				array[num2] = current.OldIndex;
				num2++;
				num = Math.Min(num, current.NewIndex);
			}
			// Clamp the destination to the last valid index so a drop past the end of the list
			// still lands on an existing slot. For example, with 5 tracks and a reported NewIndex
			// of 7, the destination becomes 4.
			num = Math.Min(num, _listaReproduccion.Tracks.Count - 1);
			MoverIndicesDestino(num, array);
		}

		private void _listaDispositivos_DragOver(object sender, DragEventArgs e)
		{
			// Only dragged IDevice data is accepted, and it is offered as a link.
			if (e.Data.GetDataPresent(typeof(IDevice)))
			{
				e.Effect = DragDropEffects.Link;
			}
			else
			{
				e.Effect = DragDropEffects.None;
			}
		}

		private void _listaDispositivos_DragDrop(object sender, DragEventArgs e)
		{
			// A dropped device is joined to this channel. The list refreshes later from the
			// DeviceJoinedStream event.
			IDevice deviceStatus = (IDevice)e.Data.GetData(typeof(IDevice));
			if (deviceStatus != null)
			{
				AsignarDispositivo(deviceStatus);
			}
		}

		private void this_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Unhooking here stops a closed window from receiving events from the player and the
			// controls, which can outlive it. Closing is never cancelled.
			DesengancharEventosAoCore();
			e.Cancel = false;
		}

		private void this_Load(object sender, EventArgs e)
		{
			// When opening on a channel that is already playing, its current track is shown right
			// away.
			AudioTrack audioTrack = _streamPlayer.Current;
			if (audioTrack != null)
			{
				OnAudioSonando(audioTrack);
			}
			// Sync the buttons with the player state before filling the lists.
			_btRepetir.ImageKey = (_streamPlayer.Repeat ? "bucle_on" : "bucle_off");
			_btAleatorio.ImageKey = (_streamPlayer.Random ? "aleatorio_on" : "aleatorio_off");
			_esModoAleatorio = _streamPlayer.Random;
			// The lists are rebuilt from the player and the stream control, then the buttons are
			// enabled to match the track count.
			RefrescarListaDispositivos();
			RefrescarListaReproduccion();
			RefrescarControlesReproduccion();
		}

		private void _btCerrar_Click(object sender, EventArgs e)
		{
			OnCerrar();
		}

		/// <summary>
		/// Locking collapses both panels and switches to compact mode with layout suspended, so the
		/// window is redrawn only once.
		/// </summary>
		private void _btLock_Click(object sender, EventArgs e)
		{
			((Control)this).SuspendLayout();
			_acDispositivos.Desplegado = false;
			_acPlaylist.Desplegado = false;
			CambiarModoVistaCompacta();
			((Control)this).ResumeLayout();
		}

		private void _btUnlock_Click(object sender, EventArgs e)
		{
			// Leaving compact mode requires an access check.
			if (base.PruebaAcceso())
			{
				// Both panels are collapsed after a lock, so this goes back to normal view.
				AjustarRegionControlesDesplegados();
			}
		}

		private void this_MouseDown(object sender, MouseEventArgs e)
		{
			// The point is relative to the control that got the press, either the form or one of
			// the two labels.
			Point ultimoPuntoMovido = new Point(e.X, e.Y);
			_ultimoPuntoMovido = ultimoPuntoMovido;
			_moviendo = true;
		}

		private void this_MouseMove(object sender, MouseEventArgs e)
		{
			if (_moviendo && e.Button == MouseButtons.Left)
			{
				// Keep the grab offset constant while dragging the window. For example, with Left
				// 300 and a grab at X 20, num is 280, so a mouse X of 25 puts Left at 305.
				int num = base.Left - _ultimoPuntoMovido.X;
				base.Left = e.X + num;
				int num2 = base.Top - _ultimoPuntoMovido.Y;
				base.Top = e.Y + num2;
			}
		}

		/// <summary>
		/// A position is stored only when a drag started with a MouseDown.
		/// </summary>
		private void this_MouseUp(object sender, MouseEventArgs e)
		{
			if (_moviendo)
			{
				Point location = base.Location;
				// Remember the position for this session. For a permanent channel, also store it
				// in the permanent-channel manager.
				_dicEstadoPosiciones[IDCanal] = location;
				if (_opcionesPermanenteComponent.Permanente)
				{
					IGestorCanalesPermanentes gestorCanalesPermanentes = ServiceLocator.Instancia().GestorCanalesPermanentes;
					CanalPermanente canalPermanente = gestorCanalesPermanentes[IDCanal];
					if (canalPermanente != null)
					{
						location = base.Location;
						canalPermanente.PosicionFormulario = location;
						Guid iDCanal = IDCanal;
						gestorCanalesPermanentes.ModificarCanalPermanente(iDCanal, canalPermanente);
					}
				}
				_moviendo = false;
			}
		}

		/// <summary>
		/// Dragging files over the window expands the playlist. Dragging a device expands the
		/// device panel. Both can happen at once.
		/// </summary>
		private void this_DragEnter(object sender, DragEventArgs e)
		{
			bool dataPresent = e.Data.GetDataPresent(DataFormats.FileDrop);
			bool dataPresent2 = e.Data.GetDataPresent(typeof(IDevice));
			if (dataPresent)
			{
				_acPlaylist.Desplegado = true;
			}
			if (dataPresent2)
			{
				_acDispositivos.Desplegado = true;
			}
		}

		/// <summary>
		/// Only records that something changed. Storing waits until the popup closes.
		/// </summary>
		private void _opcionesPermanenteComponent_CambioConfiguracion(object sender, EventArgs e)
		{
			_hayCambioOpcionesPermanentes = true;
		}

		private void _opcionesPermanenteComponent_PermanenteChanging(object sender, CancelEventArgs e)
		{
			// This is the value before the change, so true means the user is clearing the
			// permanent flag.
			bool permanente = _opcionesPermanenteComponent.Permanente;
			IProgramacionesService programacionesService = ServiceLocator.Instancia().Resolve<IProgramacionesService>();
			Guid iDCanal = IDCanal;
			// Clearing the permanent flag is refused while the channel is used by a scheduled
			// action. The message explains why.
			if (System.Threading.Tasks.Task.Run(() => programacionesService.EsCanalDeAccion(iDCanal)).Result && permanente)
			{
				AppResourceManager appResourceManager = new AppResourceManager();
				e.Cancel = true;
				MessageBox.Show(appResourceManager.GetString("playerfrm.message.canalpermanenteasociado.text"), appResourceManager.GetString("playerfrm.message.canalpermanenteasociado.title"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}

		private void _popupOpcionesPermanate_Closed(object sender, ToolStripDropDownClosedEventArgs e)
		{
			// Store the settings only if a checkbox changed while the popup was open. The flag is
			// cleared before storing.
			if (_hayCambioOpcionesPermanentes)
			{
				_hayCambioOpcionesPermanentes = false;
				OpcionesPermanente opcionesPermanenteComponent = _opcionesPermanenteComponent;
				IGestorCanalesPermanentes gestorCanalesPermanentes = ServiceLocator.Instancia().GestorCanalesPermanentes;
				CanalPermanente canalPermanente = gestorCanalesPermanentes[_streamPlayer.Stream.ID];
				// Permanent means update the existing entry or create one at the current position.
				// Not permanent means remove any existing entry.
				if (opcionesPermanenteComponent.Permanente)
				{
					if (canalPermanente != null)
					{
						canalPermanente.Autoinicio = true;
						canalPermanente.RestaurarReproduccion = opcionesPermanenteComponent.ResturarReproduccion;
						canalPermanente.RestaurarDispositivos = opcionesPermanenteComponent.ResturarDispositivos;
						Guid uID = canalPermanente.UID;
						// The existing entry is updated under its own UID and set to autostart.
						gestorCanalesPermanentes.ModificarCanalPermanente(uID, canalPermanente);
					}
					else
					{
						Point location = base.Location;
						gestorCanalesPermanentes.AddCanalPermanente(_streamPlayer, location, opcionesPermanenteComponent.ResturarReproduccion, opcionesPermanenteComponent.ResturarDispositivos);
					}
					return;
				}
				if (canalPermanente != null)
				{
					Guid uID2 = canalPermanente.UID;
					gestorCanalesPermanentes.RemoveCanalPermanente(uID2);
				}
			}
		}

		/// <summary>
		/// Reloads the checkboxes from storage each time, so the popup shows the stored state
		/// rather than earlier unsaved edits.
		/// </summary>
		private void _popupOpcionesPermanate_Opening(object sender, CancelEventArgs e)
		{
			ActualizarComponenteCanalPermanente();
		}

		private void ActionContainer_PintaFondoCabecera(object sender, PaintEventArgs e)
		{
			Graphics graphics = e.Graphics;
			Rectangle clipRectangle = e.ClipRectangle;
			// Fills the header clip rectangle with a left-to-right gradient between the two theme
			// greys.
			LinearGradientBrush brush = new LinearGradientBrush(clipRectangle, DalvaRel.FrenteGrisOscuro, DalvaRel.FrenteGrisClaro, 0f);
			graphics.FillRectangle(brush, clipRectangle);
		}

		private void ActionContainer_DesplegadoCambio(object sender, EventArgs e)
		{
			// Expanding or collapsing either panel can change the window shape, so the view mode
			// is worked out again first.
			AjustarRegionControlesDesplegados();
			ActionContainer actionContainer = (ActionContainer)sender;
			if (actionContainer == _acDispositivos)
			{
				// The delete and release buttons work only while their panel is open and has a
				// selection.
				_acDispositivos.BotonDerechoEnabled = _acDispositivos.Desplegado && _listaDispositivos.SelectedItems.Count > 0;
			}
			ActionContainer actionContainer2 = _acPlaylist;
			if (actionContainer != actionContainer2)
			{
				return;
			}
			_acPlaylist.BotonDerechoEnabled = actionContainer2.Desplegado && _listaReproduccion.Seleccionadas.Count > 0;
			// After the playlist expands or collapses, it scrolls back to the playing track.
			_listaReproduccion.AsegurarVisibleActual();
		}

		private void ActionContainer_Desplegando(object sender, CancelEventArgs e)
		{
			ActionContainer actionContainer = (ActionContainer)sender;
			_flowListas.SuspendLayout();
			if (actionContainer == _acDispositivos)
			{
				// When the other panel is collapsed, this list takes both stored heights so the
				// window area stays filled. Otherwise both lists go back to their own heights.
				int num = _alturaListaDispositivos;
				if (!_acPlaylist.Desplegado)
				{
					num += _alturaListaReproduccion;
				}
				else
				{
					_listaReproduccion.Height = _alturaListaReproduccion;
				}
				_listaDispositivos.Height = num;
			}
			ActionContainer actionContainer2 = _acPlaylist;
			if (actionContainer == actionContainer2)
			{
				_acPlaylist.BotonDerechoEnabled = actionContainer2.Desplegado && _listaReproduccion.Seleccionadas.Count > 0;
				// Same rule as for the device list, mirrored for the playlist.
				int num2 = _alturaListaReproduccion;
				if (!_acDispositivos.Desplegado)
				{
					num2 += _alturaListaDispositivos;
				}
				else
				{
					_listaDispositivos.Height = _alturaListaDispositivos;
				}
				_listaReproduccion.Height = num2;
			}
			// Layout is suspended across both height changes so the flow panel lays out once.
			_flowListas.ResumeLayout(true);
		}

		private void ActionContainer_Colapsando(object sender, CancelEventArgs e)
		{
			ActionContainer actionContainer = (ActionContainer)sender;
			// When one panel collapses while the other stays open, the open list grows to the
			// combined height.
			if (actionContainer == _acDispositivos && _acPlaylist.Desplegado)
			{
				// For example, with heights 171 and 123, collapsing devices while the playlist is
				// open makes the playlist 294 high.
				_listaReproduccion.Height = _alturaListaReproduccion + _alturaListaDispositivos;
			}
			if (actionContainer == _acPlaylist && _acDispositivos.Desplegado)
			{
				_listaDispositivos.Height = _alturaListaReproduccion + _alturaListaDispositivos;
			}
		}

		private void _acDispositivos_AccionIzquierdaClick(object sender, EventArgs e)
		{
			// The left device button opens the device assignment dialog.
			EditarDispositivosPorDialogo();
		}

		private void _acDispositivos_AccionDerechaClick(object sender, EventArgs e)
		{
			LiberarDispositivosSeleccionados();
		}

		private void _acPlaylist_AccionIzquierdaClick(object sender, EventArgs e)
		{
			// The plus button opens the track source dialog.
			NuevasPistasPorDialogo();
		}

		private void _acPlaylist_AccionDerechaClick(object sender, EventArgs e)
		{
			// The minus button deletes the selected tracks through the async helper.
			BorrarPistasSeleccionadas();
		}

		private void _asyncHelper_OperacionIniciada(object sender, AudioStreamAsyncOperacionEventArgs e)
		{
			// BeginUpdate here is paired with EndUpdate when the operation ends.
			_listaReproduccion.BeginUpdate();
			OnAsyncHelperOperacionActualCambio();
			ModoEsperaListaReproduccion(estado: true);
		}

		private void _asyncHelper_OperacionTerminada(object sender, AudioStreamAsyncOperacionEventArgs e)
		{
			// Pairs with BeginUpdate in OperacionIniciada, so the list repaints once with
			// everything the operation changed.
			_listaReproduccion.EndUpdate();
			OnAsyncHelperOperacionActualCambio();
			ModoEsperaListaReproduccion(estado: false);
		}

		private void OnAsyncHelperOperacionActualCambio()
		{
			// The playlist is disabled and shows a wait cursor for as long as an async operation
			// is running.
			bool flag = _asyncWatcher.Helper.OperacionActual != AudioStreamAsyncOperacion.Ninguna;
			bool enabled = !flag;
			((Control)_listaReproduccion).Enabled = enabled;
			((Control)_listaReproduccion).UseWaitCursor = flag;
		}

		private void authService_SuperChanged(object sender, EventArgs e)
		{
			// Losing super rights forces the compact look.
			if (!ServiceLocator.Instancia().Resolve<IAuthService>().Super)
			{
				CambiarModoVistaCompacta();
			}
		}

		/// <summary>
		/// Counts are taken as uint, and trackCount - 1 is reached only when val is true, which
		/// avoids a wrap from zero.
		/// </summary>
		private void RefrescarControlesReproduccion()
		{
			// With no current track the position counts as 0, so Previous is off unless random
			// mode is on.
			uint num = 0u;
			uint trackCount = (uint)_streamPlayer.TrackCount;
			AudioTrack audioTrack = _streamPlayer.Current;
			bool val = trackCount != 0;
			if (audioTrack != null)
			{
				num = audioTrack.Position;
			}
			// In random mode, previous and next stay enabled at any position. Otherwise they
			// depend on the position: at position 0 of 3 Previous is off, and at 2 of 3 Next is
			// off.
			_btPrevio.Enabled = val && (_esModoAleatorio || num > 0);
			// The val check comes first, so trackCount - 1 is only reached when trackCount is at
			// least 1.
			_btSiguiente.Enabled = val && (_esModoAleatorio || num < trackCount - 1);
			_btPlayPausa.Enabled = val;
			_btStop.Enabled = val;
			_tbarSeek.Enabled = val;
		}

		private void CambiarModoVistaCompacta()
		{
			// Each view-mode switch only acts when the mode actually changes. The constructors set
			// _modoVista to -1 so the first switch always applies.
			if (_modoVista != 0)
			{
				((Control)this).SuspendLayout();
				// The region is cloned because the static one is shared by every player form.
				Region base_Region = _regionCompacta.Clone();
				base.Region = base_Region;
				BackgroundImage = _imgBgCompacta;
				AjustarDimensionesImagenFondo();
				_btUnlock.Visible = true;
				_tbarSeek.Visible = false;
				_modoVista = 0;
				((Control)this).ResumeLayout();
			}
		}

		/// <summary>
		/// Normal mode shows the seek bar and hides the unlock button. The form size follows the
		/// new background through AjustarDimensionesImagenFondo.
		/// </summary>
		private void CambiarModoVistaNormal()
		{
			if (_modoVista != 1)
			{
				((Control)this).SuspendLayout();
				Region base_Region = _regionNormal.Clone();
				base.Region = base_Region;
				BackgroundImage = _imgBgNormal;
				AjustarDimensionesImagenFondo();
				_btUnlock.Visible = false;
				_tbarSeek.Visible = true;
				_modoVista = 1;
				((Control)this).ResumeLayout();
			}
		}

		/// <summary>
		/// Same pattern as the other mode switches, with the first expanded background and region.
		/// </summary>
		private void CambiarModoVistaMediaInfo()
		{
			if (_modoVista != 2)
			{
				((Control)this).SuspendLayout();
				Region base_Region = _regionMediaInfo.Clone();
				base.Region = base_Region;
				BackgroundImage = _imgBgMediaInfo;
				AjustarDimensionesImagenFondo();
				_btUnlock.Visible = false;
				_tbarSeek.Visible = true;
				_modoVista = 2;
				((Control)this).ResumeLayout();
			}
		}

		/// <summary>
		/// Used whenever one or both panels are expanded (see AjustarRegionControlesDesplegados).
		/// </summary>
		private void CambiarModoVistaTodaInfo()
		{
			if (_modoVista != 3)
			{
				((Control)this).SuspendLayout();
				Region base_Region = _regionTodaInfo.Clone();
				base.Region = base_Region;
				BackgroundImage = _imgBgTodaInfo;
				AjustarDimensionesImagenFondo();
				_btUnlock.Visible = false;
				_tbarSeek.Visible = true;
				_modoVista = 3;
				((Control)this).ResumeLayout();
			}
		}

		private void AjustarRegionControlesDesplegados()
		{
			// Count the expanded panels. None gives the normal look, and one or two give the
			// full-info look.
			int num = _acDispositivos.Desplegado ? 1 : 0;
			if (_acPlaylist.Desplegado)
			{
				num++;
			}
			switch (num)
			{
			case 0:
				CambiarModoVistaNormal();
				break;
			case 1:
			case 2:
				CambiarModoVistaTodaInfo();
				break;
			}
		}

		/// <summary>
		/// Clearing first and then re-adding from the player makes the list an exact copy of the
		/// player's order. The current track is marked afterwards.
		/// </summary>
		private void RefrescarListaReproduccion()
		{
			_listaReproduccion.Tracks.Clear();
			foreach (AudioTrack current in _streamPlayer.Tracks)
			{
				InsertarDatosPista(current);
			}
			RefrescarReproduccionRecurso();
		}

		/// <summary>
		/// Each row shows the device name and keeps the MAC in Tag. Release, search and filter all
		/// read the MAC from there.
		/// </summary>
		private void RefrescarListaDispositivos()
		{
			_listaDispositivos.BeginUpdate();
			_listaDispositivos.Items.Clear();
			foreach (IDevice deviceStatus in _streamControl.GetDevicesJoinedToStream(IDCanal))
			{
				ListViewItem listViewItem = new ListViewItem(deviceStatus.Name);
				listViewItem.Tag = deviceStatus.MAC;
				_listaDispositivos.Items.Add(listViewItem);
			}
			_listaDispositivos.EndUpdate();
		}

		/// <summary>
		/// Always returns true, whatever StartTrack does.
		/// </summary>
		private bool ReproducirPista(Guid idPista)
		{
			_streamPlayer.StartTrack(idPista);
			return true;
		}

		/// <summary>
		/// Resets the play button, both times and the title. It is used for a stop, a null current
		/// track and an empty playlist.
		/// </summary>
		protected void OnAudioParado()
		{
			_btPlayPausa.ImageKey = "play";
			TimeSpan zero = TimeSpan.Zero;
			SetTextoTiempo(zero, zero);
			_lbInfoTitulo.Text = "";
		}

		/// <summary>
		/// A pause only swaps the button image. The title and times keep their last values.
		/// </summary>
		protected void OnAudioPausado(AudioTrack pista)
		{
			_btPlayPausa.ImageKey = "play";
		}

		/// <summary>
		/// A track starting shows its name, resets the elapsed time to zero against its duration
		/// and marks its row.
		/// </summary>
		protected void OnAudioSonando(AudioTrack pista)
		{
			_btPlayPausa.ImageKey = "pausa";
			_lbInfoTitulo.Text = pista.Name;
			TimeSpan d = pista.Duration;
			SetTextoTiempo(TimeSpan.Zero, d);
			RefrescarControlesReproduccion();
			RefrescarReproduccionRecurso();
		}

		/// <summary>
		/// A resume keeps the displayed title and time and only swaps the button and marks the row
		/// again.
		/// </summary>
		protected void OnAudioReanudado(AudioTrack pista)
		{
			_btPlayPausa.ImageKey = "pausa";
			RefrescarReproduccionRecurso();
		}

		protected void SetTextoTiempo(TimeSpan actual, TimeSpan total)
		{
			TimeSpan timeSpan = actual;
			string format = "{0} / {1}";
			// Raise the flag while the seek bar is set from code, so _tbarSeek_ValueChanged does
			// not send the same position back to the player as a seek.
			_cambiandoTrackbar = true;
			_tbarSeek.ValorConMaximo(actual, total);
			_cambiandoTrackbar = false;
			if (_modoTiempoRestante)
			{
				// Remaining-time mode shows a negative value. For example, 00:01:00 of 00:03:00
				// displays -00:02:00.
				timeSpan = actual.Subtract(total);
			}
			_lbInfoDuracion.Text = string.Format(format, timeSpan.ToString(), total.ToString());
		}

		protected void OnPistaSeleccionadaCambio()
		{
			// The playlist's delete button follows whether any row is selected.
			_acPlaylist.BotonDerechoEnabled = _listaReproduccion.Seleccionadas.Count > 0;
		}

		protected void OnDispositivoSeleccionadoCambio()
		{
			// The device panel's release button follows whether any device row is selected.
			_acDispositivos.BotonDerechoEnabled = _listaDispositivos.SelectedItems.Count > 0;
		}

		/// <summary>
		/// Pauses a playing channel, resumes a paused one and starts a stopped one.
		/// </summary>
		protected void OnPlayPausaClick()
		{
			switch (_streamPlayer.State)
			{
				case PlaybackState.Playing:
					_streamPlayer.Pause();
					break;
				case PlaybackState.Paused:
					_streamPlayer.Resume();
					break;
				// Stopped, and any other state, starts playback.
				default:
					_streamPlayer.Start();
					break;
			}
		}

		protected void OnStopClick()
		{
			_streamPlayer.Stop();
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
		/// Sends the position the user chose on the seek bar to the player as a seek.
		/// </summary>
		protected void OnTrackbarCambio()
		{
			TimeSpan valor = _tbarSeek.Valor;
			_streamPlayer.Seek(valor);
		}

		protected void OnOpcionesClick()
		{
			// The popup opens right below the options button, aligned to its left edge.
			_popupOpcionesPermanate.Show(_btOpciones, 0, _btOpciones.Height);
		}

		/// <summary>
		/// The window size follows the background image, so the clipping region made from the same
		/// image lines up with it.
		/// </summary>
		protected void AjustarDimensionesImagenFondo()
		{
			Size size = new Size(base.BackgroundImage.Width, base.BackgroundImage.Height);
			base.Size = size;
		}

		/// <summary>
		/// Rows are named after the ID string. EstaInsertada and every later lookup rely on that
		/// name.
		/// </summary>
		protected void InsertarDatosPista(AudioTrack pista)
		{
			// Tracks are keyed by their ID as a string, so inserting the same track twice is
			// skipped.
			if (!EstaInsertada(pista))
			{
				Guid d = pista.ID;
				AudioListTrack audioListTrack = new AudioListTrack(d.ToString(), pista.Name, pista.Filepath);
				audioListTrack.Duration = pista.Duration;
				_listaReproduccion.Tracks.Add(audioListTrack);
			}
		}

		/// <summary>
		/// Unlike the drop acceptance check, wav counts as audio here and m3u does not. Case is
		/// ignored through ToLowerInvariant.
		/// </summary>
		protected bool EsAudio(string nombreArchivo)
		{
			return new Regex("^.+\\.(mp3|wma|wav|ogg)").IsMatch(nombreArchivo.ToLowerInvariant());
		}

		protected void OnArchivoDragDrop(DragEventArgs e)
		{
			// Data that cannot be cast to a string array is treated as no data, and nothing is
			// inserted.
			string[] array = null;
			try
			{
				array = (string[])e.Data.GetData(DataFormats.FileDrop);
			}
			catch (InvalidCastException)
			{
				array = null;
			}
			if (array != null)
			{
				List<string> list = new List<string>();
				for (int i = 0; i < array.Length; i++)
				{
					LlenarListaArchivosAudio(list, array[i]);
				}
				InsertarPistas(list.ToArray());
			}
		}

		/// <summary>
		/// Audio files are added as they are. An m3u file adds every path it lists, without the
		/// audio check. Other files are ignored. A path that does not exist adds nothing.
		/// </summary>
		protected void LlenarListaArchivosAudio(List<string> lista, string rutaArchivo)
		{
			if (File.Exists(rutaArchivo))
			{
				if (EsAudio(rutaArchivo))
				{
					lista.Add(rutaArchivo);
				}
				else if (Path.GetExtension(rutaArchivo).TrimStart('.').ToLower() == "m3u")
				{
					M3UFactory m3UFactory = M3UFactory.FromFile(rutaArchivo);
					lista.AddRange(m3UFactory.GetRutas());
				}
				return;
			}
			if (Directory.Exists(rutaArchivo))
			{
				// Directories are searched recursively. Each entry goes through the same file, m3u
				// or directory rules.
				IEnumerator<string> enumerator = Directory.EnumerateFileSystemEntries(rutaArchivo).GetEnumerator();
				if (enumerator.MoveNext())
				{
					do
					{
						LlenarListaArchivosAudio(lista, enumerator.Current);
					}
					while (enumerator.MoveNext());
				}
			}
		}

		/// <summary>
		/// Adds each path directly to the player on the calling thread, in order, then turns the
		/// wait mode off through the UI thread.
		/// </summary>
		protected void AsyncInsertarPistas(object o)
		{
			string[] array = (string[])o;
			for (int i = 0; i < array.Length; i++)
			{
				_streamPlayer.AddTrack(array[i]);
			}
			OnInsertarPistasTerminado(o);
		}

		protected void OnInsertarPistasTerminado(object o)
		{
			// The insert finishes on a worker thread, so the wait mode is turned off on the list's
			// UI thread.
			if (((Control)_listaReproduccion).InvokeRequired)
			{
				((Control)_listaReproduccion).Invoke(new Action<object>(OnInsertarPistasTerminado), o);
			}
			else
			{
				// Already on the UI thread, so the wait mode is turned off directly.
				ModoEsperaListaReproduccion(estado: false);
			}
		}

		protected void ModoEsperaListaReproduccion([MarshalAs(UnmanagedType.U1)] bool estado)
		{
			// Act only on a real change, so the wait animation is not started or stopped twice.
			if (_panelEspera.Visible != estado)
			{
				if (estado)
				{
					// Re-read the list bounds each time, because the list height changes as panels
					// expand and collapse.
					Rectangle bounds = _listaReproduccion.Bounds;
					_panelEspera.Bounds = bounds;
				}
				_panelEspera.Visible = estado;
				// The animation is started or stopped together with the overlay.
				_animacionEspera.SetWaiting(_listaReproduccion, estado);
			}
		}

		protected void AsignarDispositivo(IDevice disp)
		{
			// Joins the device to this channel by MAC. The device list refreshes from the
			// DeviceJoinedStream event.
			Guid iDCanal = IDCanal;
			_streamControl.JoinToAudioStream(disp.MAC, iDCanal);
		}

		protected void DesengancharEventosAoCore()
		{
			// Runs from FormClosing and from the finalizer path of Dispose; the flag makes the
			// second call a no-op.
			if (_eventosEnganchados)
			{
				_streamControl.DeviceJoinedStream -= _dorteVik_DispositivoAsignado;
				_streamControl.DeviceLeftStream -= _dorteVik_DispositivoLiberado;
				_deviceControl.DeviceDisconnected -= _dorteVik_DispositivoDesconectado;
				_streamPlayer.StateChanged -= _streamPlayer_StateChanged;
				_streamPlayer.CurrentChanged -= _streamPlayer_CurrentChanged;
				_streamPlayer.ProgressChanged -= _streamPlayer_ProgressChanged;
				_streamPlayer.TrackAdded -= _dorteVik_PistaInsertada;
				_streamPlayer.TrackRemoved -= _dorteVik_PistaBorrada;
				_streamPlayer.TrackMoved -= _dorteVik_PistaMovida;
				_streamPlayer.RepeatChanged -= _dorteVik_RepetirCambio;
				_streamPlayer.RandomChanged -= _dorteVik_AleatorioCambio;
				_streamPlayer.ErrorMedia -= _dorteVik_ErrorMedia;
				_streamPlayer.Destroyed -= _dorteVik_StreamBorrado;
				_streamPlayer.MonitorEnabledChanged -= _dorteVik_MonitorChanged;
				((IDisposable)_asyncWatcher)?.Dispose();
				// The auth handler is removed here too, so it shares the hook flag with the player
				// events.
				ServiceLocator.Instancia().Resolve<IAuthService>().SuperChanged -= authService_SuperChanged;
				_eventosEnganchados = false;
			}
		}

		/// <summary>
		/// Looks the track up by its ID string among the row names.
		/// </summary>
		protected bool EstaInsertada(AudioTrack pista)
		{
			Guid d = pista.ID;
			return _listaReproduccion.Tracks.FindByName(d.ToString()) != null;
		}

		/// <summary>
		/// Runs on a thread-pool thread. The counter goes from 5 down to 0, so the loop runs 6
		/// times, alternating the offset between -2 and +2 every 50 ms, about 300 ms in all. It
		/// then returns the window to its base location.
		/// </summary>
		protected static void HiloVibracion(object so)
		{
			// num counts the remaining shakes, and num2 is the offset whose sign flips each pass.
			int num = 5;
			int num2 = 2;
			PlayerFrm playerFrm = (PlayerFrm)so;
			playerFrm._vibracionActiva = true;
			do
			{
				num2 = -num2;
				playerFrm._diffVibracion = num2;
				num--;
				playerFrm.VibracionInvoke();
				Thread.Sleep(50);
			}
			while (num >= 0);
			// A zero offset makes VibracionInvoke restore the exact base location instead of
			// shifting the window.
			playerFrm._diffVibracion = 0;
			playerFrm.VibracionInvoke();
			playerFrm._vibracionActiva = false;
		}

		protected void VibracionInvoke()
		{
			// The vibration thread may not touch the form directly, so every move is marshalled to
			// the UI thread.
			if (InvokeRequired)
			{
				Invoke(new MethodInvoker(VibracionInvoke));
			}
			else if (_diffVibracion != 0)
			{
				base.Left = _vibraBaseLocation.X + _diffVibracion;
				base.Top = _vibraBaseLocation.Y + _diffVibracion;
			}
			else
			{
				// A zero offset puts the window back exactly at the captured base location.
				base.Location = _vibraBaseLocation;
			}
		}

		protected void BuscarBorrarDispositivo(string mac)
		{
			// The device row is found by the MAC kept in Tag. Only the first match is removed, and
			// an unknown MAC changes nothing.
			ListViewItem listViewItem = null;
			foreach (ListViewItem listViewItem2 in _listaDispositivos.Items)
			{
				if ((string)listViewItem2.Tag == mac)
				{
					listViewItem = listViewItem2;
					break;
				}
			}
			if (listViewItem != null)
			{
				_listaDispositivos.BeginUpdate();
				_listaDispositivos.Items.Remove(listViewItem);
				_listaDispositivos.EndUpdate();
			}
		}

		/// <summary>
		/// For example, rows with MACs A and B give "A|B".
		/// </summary>
		protected string CrearFiltroMacsActuales()
		{
			string[] array = new string[_listaDispositivos.Items.Count];
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (string)_listaDispositivos.Items[i].Tag;
			}
			// MACs are joined with "|". An empty list gives an empty string.
			return string.Join("|", array);
		}

		protected void MoverIndicesDestino(int idxDestino, int[] indices)
		{
			// An empty move is a no-op.
			if (indices.Length != 0)
			{
				_streamPlayer.MoveTracks(indices, idxDestino);
			}
		}

		/// <summary>
		/// Brings the window to the front and shakes it briefly to draw attention.
		/// </summary>
		public virtual void Resaltar()
		{
			// Skip if a vibration is already running, so two threads never fight over the base
			// location.
			if (!_vibracionActiva)
			{
				BringToFront();
				Activate();
				Point location = base.Location;
				// Capture the base position before the thread starts, because every shake offset
				// is applied relative to it.
				_vibraBaseLocation = new Point(location.X, location.Y);
				// The shake runs on a thread-pool thread, so the UI thread keeps running during
				// the 50 ms sleeps.
				ThreadPool.QueueUserWorkItem(HiloVibracion, this);
			}
		}

		public void InsertarPistas(string path)
		{
			// Wraps a single path in an array and uses the array overload.
			string[] paths = new string[1] { path };
			InsertarPistas(paths);
		}

		/// <summary>
		/// Paths are handed to the async helper. The wait mode and the list updates follow from its
		/// start and end events.
		/// </summary>
		public void InsertarPistas(string[] paths)
		{
			// An empty path set is ignored. A disposed helper (window closing) is ignored too.
			if (paths.Length != 0)
			{
				try
				{
					_asyncWatcher.Helper.InsertarArchivosLocales(paths);
				}
				catch (ObjectDisposedException)
				{
				}
			}
		}

		/// <summary>
		/// A path that is not an existing directory is ignored. The folder is walked on the calling
		/// thread before the async insert starts.
		/// </summary>
		public void InsertarDirectorioPistas(string path)
		{
			if (Directory.Exists(path))
			{
				List<string> list = new List<string>();
				LlenarListaArchivosAudio(list, path);
				InsertarPistas(list.ToArray());
			}
		}

		/// <summary>
		/// Keys read between BeginPrefix and EndPrefix are looked up under the PlayerFrm prefix.
		/// The error text and the panel titles are read after EndPrefix. The monitor images are
		/// copied into new static bitmaps, and the button takes whichever matches the monitor flag.
		/// </summary>
		public virtual void CargarIdiomaActual()
		{
			AppResourceManager appResourceManager = new AppResourceManager();
			appResourceManager.BeginPrefix("PlayerFrm");
			_opcionesPermanenteComponent.PermanenteTexto = appResourceManager.GetString("_chkPermanente.Text");
			_opcionesPermanenteComponent.ResturarReproduccionTexto = appResourceManager.GetString("_chkRestaurarReproduccion.Text");
			_opcionesPermanenteComponent.ResturarDispositivosTexto = appResourceManager.GetString("_chkRestaurarDispositivos.Text");
			Image image = appResourceManager.GetImage("monitorizar");
			Image image2 = appResourceManager.GetImage("monitorizando");
			_imgMonitorizar = new Bitmap(image);
			_imgMonitorizando = new Bitmap(image2);
			_btMonitorizar.Image = ((!_streamPlayer.MonitorEnabled) ? _imgMonitorizar : _imgMonitorizando);
			appResourceManager.EndPrefix();
			_strErrorArchivoNoEncontrado = appResourceManager.GetString("edicionplaylistfrm._playlist.item.tooltip_error");
			_acDispositivos.Titulo = appResourceManager.GetString("common.dispositivos");
			// These titles replace the fixed Pistas and Dispositivos set in Init.
			_acPlaylist.Titulo = appResourceManager.GetString("common.pistas");
		}

		public virtual void Show()
		{
			// Forwards to the base form's Show.
			base.Show();
		}
	}
}
