/*
 * Runs the application's main MDI window. OnLoad calls InitAplicacion, which prepares the database
 * file, applies the saved culture, starts the service hub, fills ServiceLocator, checks the entry
 * password and then calls InitMainForm to build the permanent MDI views, docked panels, dynamic
 * menus and click handlers. OnShown restores the saved layout, starts permanent channels on a pool
 * thread and closes the splash. Hub, dataset and manager events keep the channel and area menus
 * and the events badge current, and EventAggregator messages open players and device dialogs.
 * Closing passes through WndProc, which may minimise instead, or may check the exit password and
 * save the workspace, before OnFormClosing releases the hub.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Linq;
using Microsoft.Win32;
using Evbeto.AIP;
using Evbeto.AIP.Services;
using ZenteTo;
using AoComponents;
using AoComponents.Helpers;
using AoComponents.Views;
using AoComponents.Views.Panels;
using AoComponents.Controllers;
using AoComponents.Controllers.ListaSucesos;
using AoComponents.Controllers.Sensors;
using AoComponents.Data.Settings;
using AoComponents.Logging;
using AoComponents.Logging.Logio;
using AoComponents.Services;
using AoComponents.UI;
using AoComponents.UI.Legacy;
using AoComponents.Model;
using AoComponents.Model.EventAggregator;
using AoComponents.Model.Messages;
using AoComponents.Services.Auth;
using AoComponents.Views.ListaSucesos;
using log4net;
using DorteVik;
using TelveRel;
using TelveRel.Winforms;

namespace DortaLix
{
	/// <summary>
	/// Descripción breve de MainFrm.
	/// </summary>
	public class MainFrm : 
		Form,
		ICulturizable, 
		IBoundsProvider,
		IHandle<AipStream>, 
		IHandle<DispositivosSeleccionados>,
		IHandle<DeviceDialogRequest>
	{
        /// <summary>
        /// One log4net logger for the whole class. The declaring type of the static initialiser
        /// that runs this line is MainFrm, so log entries carry that name.
        /// </summary>
        private static readonly ILog _logger = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        private System.Windows.Forms.ToolStrip _accesosRapidos;
        private System.Windows.Forms.ToolStripButton _accesoRapidoDispositivos;
        private System.Windows.Forms.ToolStripButton _accesoRapidoCanales;
        private System.Windows.Forms.MenuStrip _menu;
        private System.Windows.Forms.ToolStripMenuItem _menuGeneral;
        private System.Windows.Forms.ToolStripMenuItem _menuDispositivos;
        private System.Windows.Forms.ToolStripMenuItem _menuCanales;
        private System.Windows.Forms.ToolStripButton _accesoRapidoVistaAreas;
        private System.Windows.Forms.ToolStripButton _accesoRapidoCrearCanal;
        private System.Windows.Forms.ToolStripMenuItem _menuOpcionCrearCanal;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem _menuAreas;
        private System.Windows.Forms.ToolStripMenuItem _menuOpcionGestionarAreas;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton _accesoRapidoCanalesDispositivos;
        private System.Windows.Forms.ToolStripButton _accesoRapidoMensajes;
        private System.Windows.Forms.ToolTip _tooltip;
        private System.Windows.Forms.ToolStripMenuItem _menuOpcionOpciones;
        private System.Windows.Forms.NotifyIcon _systemTray;
        private System.Windows.Forms.ToolStripMenuItem _menuOpcionSalir;
        private System.Windows.Forms.ToolStripMenuItem _menuOpcionBackup;
        private System.Windows.Forms.ToolStripMenuItem _menuOpcionListasReproduccion;
        private System.Windows.Forms.ToolStripButton _accesoRapidoVistaGrupos;
        private System.Windows.Forms.ToolStripButton _accesoRapidoVoIP;
        private System.ComponentModel.BackgroundWorker _bwActualizacionBd;
        private System.Windows.Forms.ToolStripButton _accesoRapidoInstantaneo;
        private System.Windows.Forms.ToolStripButton _accesoRapidoCaducarSesion;
        private System.Windows.Forms.ToolStripMenuItem _menuOpcionListaDispositivos;
        private System.Windows.Forms.ToolStripMenuItem _menuOpcionListaCanales;
        private System.Windows.Forms.ToolStripMenuItem _menuOpcionVistaAreas;
        private System.Windows.Forms.ToolStripMenuItem _menuAcciones;
        private System.Windows.Forms.ToolStripMenuItem _menuOpcionMensajesProgramados;
        private System.Windows.Forms.ToolStripMenuItem _menuOpcionMensajeInstantaneo;
        private System.Windows.Forms.ToolStripMenuItem _menuOpcionMensajeVoIP;
        private System.Windows.Forms.ToolStripMenuItem _menuOpcionCanalesDispositivos;
        private System.Windows.Forms.ContextMenuStrip _menuBdrDummy;
        private System.Windows.Forms.ImageList _imagenes;
        private System.Windows.Forms.ToolStripButton _accesoRapidoEventos;
        private System.Windows.Forms.ToolStripMenuItem _menuOpcionEventos;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem _menuOpcionListaGrupos;
        private System.Windows.Forms.ToolStripButton _accesoRapidoSucesos;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem _menuOpcionSucesos;
        private System.Windows.Forms.Timer _tmrUnMinuto;
        private System.Windows.Forms.ToolStripMenuItem _menuOpcionAvanzado;
        private System.Windows.Forms.ToolStripMenuItem _menuOpcionConfiguradorConexiones;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripMenuItem _menuOpcionAbout;
        private System.Windows.Forms.ContextMenuStrip _menuBdrSystemTray;
        private System.Windows.Forms.ToolStripMenuItem _menuBdrSystemTrayOpcionSalir;
        private System.Windows.Forms.ToolStripMenuItem _menuOpcionHerramientas;
        private ToolStripMenuItem _menuOpcionGrabadoraSonidos;
        private System.Windows.Forms.ToolStripMenuItem _menuOpcionConfiguradorEmisor;
        private System.Windows.Forms.ToolStripButton _accesoRapidoVisorLogs;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private ToolStripButton _accesoProgramacionAcciones;
        private ToolStripButton _accesoRapidoListaTransferencias;
        public ListaTransferenciasPanel _listaTransferenciasPanel;
        private NotificacionesPanel _notificacionesPanel;
        private ToolStripButton _accesoRapidoMonitorSonometros;
        private ToolStripMenuItem _menuListaAsignacionesSip;
        private ToolStripButton _accesoRapidoListaDispositivosSip;
        private ToolStripMenuItem _helpToolStripMenuItem;
        private ToolStripMenuItem _quickGuideToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripMenuItem _aipFamilyToolStripMenuItem;
        private ToolStripMenuItem _menuVistaSensores;

        /// <summary>
        /// Null until InitAplicacion stores AipServiceHub.Instance, which happens after
        /// InitServicioDortaLix. InitMainForm, the channel menu, the player factory and most click
        /// handlers dereference it, so none of them may run before that assignment.
        /// </summary>
        private AipServiceHub _aipHub = null;
		private AppSettingManager _appSettingManager;

        /// <summary>
        /// Gestionador de Configuraciones de la Aplicación.
        /// </summary>
        public AppSettingManager SettingsManager
        {
            // The AppSettingManager is created on first read and reused afterwards. Only callers
            // that go through this getter share it; some methods below build their own
            // AppSettingManager instead.
            get
            {
                if (_appSettingManager == null)
                {
                    _appSettingManager = new AppSettingManager();
                }
                return _appSettingManager;
            }
        }

        private VoIPComponent _voipComponente = null;
		/// <summary>
		/// Devices from the most recent DispositivosSeleccionados message. While no message has
		/// arrived it stays null, and the VoIP and instant-message buttons then pass an empty MAC
		/// list.
		/// </summary>
		private IDevice[] _dispositivosSeleccionados;
		private ZenteToProvider _zenteToProvider;
		/// <summary>
		/// Window state to restore when the form comes back from the tray. It is recorded when the
		/// system minimise command arrives and when a close is turned into a minimise.
		/// </summary>
		private FormWindowState _ultimoWindowState;
		/// <summary>
		/// Set by the exit menu items and by the backup and restart paths before Close. When it is
		/// set, WndProc performs a real close even if the minimise-instead-of-close setting is on.
		/// </summary>
		private bool _forzarCierre;
		/// <summary>
		/// While true, closing does not call GuardarWorkspace. It is set after a backup answered
		/// Yes and before a restart, or taken from the options dialog's LimpiarAlSalir choice. Once
		/// true, the options dialog can no longer clear it.
		/// </summary>
		private bool _ignorarGuardadoWorkspace;
		/// <summary>
		/// Backing field of MostrarProgramacionAccionesHabilitada. InitAplicacion writes it
		/// directly, which bypasses the setter, so neither the icon nor the settings change at that
		/// point.
		/// </summary>
		private bool _mostrarProgramacionAccionParada;
		private bool _mostrarEventosHabilitada;
		private bool _mostrarMensajesProgramadosHabilitada;
		private bool _mostrarListaTransferencias;
		/// <summary>
		/// Number of scheduled messages, instant messages and events currently playing, as last
		/// recomputed by RefrescarContadorSucesosEnCurso. The events button's Paint handler draws
		/// it as the green badge.
		/// </summary>
		private int _contadorSucesosEnCurso;
		/// <summary>
		/// Failures counted while the events view was not the active MDI child. It is drawn as the
		/// red badge and reset to zero by this_MdiChildActivate when that view becomes active.
		/// </summary>
		private int _contadorSucesosFallados;
		/// <summary>
		/// Countdown lowered by one minute on each tick of the one-minute timer. When it reaches
		/// zero or less it is refilled to seven days.
		/// </summary>
		private TimeSpan _contadorComprobacionArchivosAudio;
		/// <summary>
		/// Created in InitAplicacion before InitMainForm runs, because InitMainForm attaches the
		/// log viewer's proxy appender to it.
		/// </summary>
		private UserLogger _userLogger;
		/// <summary>
		/// Appender that writes user-log entries under the data directory. The closing worker
		/// disposes it after the hub is released.
		/// </summary>
		private XmlAppender _xmlAppender;
		/// <summary>
		/// Variable del diseñador requerida.
		/// </summary>
		private System.ComponentModel.IContainer components;

        /// <summary>
        /// The constructor only builds the designer controls. Hub, services, menus and bindings all
        /// wait for OnLoad, so none of them exist right after construction.
        /// </summary>
        public MainFrm()
		{
			//
			// Necesario para admitir el Diseñador de Windows Forms
			//
			InitializeComponent();
		}

		/// <summary>
		/// Limpiar los recursos que se estén usando.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The tooltip, tray icon, both context menus, the image list and the one-minute timer
			// are created with the components container, so disposing the container releases all
			// of them together.
			if( disposing )
			{
                if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Método necesario para admitir el Diseñador. No se puede modificar
		/// el contenido de este método con el editor de código.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainFrm));
            this._accesosRapidos = new System.Windows.Forms.ToolStrip();
            this._menuBdrDummy = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._accesoRapidoDispositivos = new System.Windows.Forms.ToolStripButton();
            this._accesoRapidoCanales = new System.Windows.Forms.ToolStripButton();
            this._accesoRapidoVistaGrupos = new System.Windows.Forms.ToolStripButton();
            this._accesoRapidoVistaAreas = new System.Windows.Forms.ToolStripButton();
            this._accesoRapidoCanalesDispositivos = new System.Windows.Forms.ToolStripButton();
            this._accesoRapidoSucesos = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this._accesoRapidoCrearCanal = new System.Windows.Forms.ToolStripButton();
            this._accesoRapidoVoIP = new System.Windows.Forms.ToolStripButton();
            this._accesoRapidoInstantaneo = new System.Windows.Forms.ToolStripButton();
            this._accesoRapidoMensajes = new System.Windows.Forms.ToolStripButton();
            this._accesoRapidoEventos = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this._accesoProgramacionAcciones = new System.Windows.Forms.ToolStripButton();
            this._accesoRapidoVisorLogs = new System.Windows.Forms.ToolStripButton();
            this._accesoRapidoCaducarSesion = new System.Windows.Forms.ToolStripButton();
            this._accesoRapidoListaTransferencias = new System.Windows.Forms.ToolStripButton();
            this._accesoRapidoMonitorSonometros = new System.Windows.Forms.ToolStripButton();
            this._accesoRapidoListaDispositivosSip = new System.Windows.Forms.ToolStripButton();
            this._menu = new System.Windows.Forms.MenuStrip();
            this._menuGeneral = new System.Windows.Forms.ToolStripMenuItem();
            this._menuOpcionOpciones = new System.Windows.Forms.ToolStripMenuItem();
            this._menuOpcionBackup = new System.Windows.Forms.ToolStripMenuItem();
            this._menuOpcionAvanzado = new System.Windows.Forms.ToolStripMenuItem();
            this._menuOpcionConfiguradorConexiones = new System.Windows.Forms.ToolStripMenuItem();
            this._menuOpcionConfiguradorEmisor = new System.Windows.Forms.ToolStripMenuItem();
            this._menuListaAsignacionesSip = new System.Windows.Forms.ToolStripMenuItem();
            this._menuVistaSensores = new System.Windows.Forms.ToolStripMenuItem();
            this._menuOpcionHerramientas = new System.Windows.Forms.ToolStripMenuItem();
            this._menuOpcionGrabadoraSonidos = new System.Windows.Forms.ToolStripMenuItem();
            this._menuOpcionSalir = new System.Windows.Forms.ToolStripMenuItem();
            this._menuDispositivos = new System.Windows.Forms.ToolStripMenuItem();
            this._menuOpcionListaDispositivos = new System.Windows.Forms.ToolStripMenuItem();
            this._menuOpcionListaGrupos = new System.Windows.Forms.ToolStripMenuItem();
            this._menuCanales = new System.Windows.Forms.ToolStripMenuItem();
            this._menuOpcionCrearCanal = new System.Windows.Forms.ToolStripMenuItem();
            this._menuOpcionListasReproduccion = new System.Windows.Forms.ToolStripMenuItem();
            this._menuOpcionListaCanales = new System.Windows.Forms.ToolStripMenuItem();
            this._menuOpcionCanalesDispositivos = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this._menuAreas = new System.Windows.Forms.ToolStripMenuItem();
            this._menuOpcionGestionarAreas = new System.Windows.Forms.ToolStripMenuItem();
            this._menuOpcionVistaAreas = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this._menuAcciones = new System.Windows.Forms.ToolStripMenuItem();
            this._menuOpcionMensajesProgramados = new System.Windows.Forms.ToolStripMenuItem();
            this._menuOpcionMensajeInstantaneo = new System.Windows.Forms.ToolStripMenuItem();
            this._menuOpcionMensajeVoIP = new System.Windows.Forms.ToolStripMenuItem();
            this._menuOpcionEventos = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this._menuOpcionSucesos = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this._helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._quickGuideToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._aipFamilyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this._menuOpcionAbout = new System.Windows.Forms.ToolStripMenuItem();
            this._tooltip = new System.Windows.Forms.ToolTip(this.components);
            this._systemTray = new System.Windows.Forms.NotifyIcon(this.components);
            this._menuBdrSystemTray = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._menuBdrSystemTrayOpcionSalir = new System.Windows.Forms.ToolStripMenuItem();
            this._bwActualizacionBd = new System.ComponentModel.BackgroundWorker();
            this._imagenes = new System.Windows.Forms.ImageList(this.components);
            this._tmrUnMinuto = new System.Windows.Forms.Timer(this.components);
            this._accesosRapidos.SuspendLayout();
            this._menu.SuspendLayout();
            this._menuBdrSystemTray.SuspendLayout();
            this.SuspendLayout();
            // 
            // _accesosRapidos
            // 
            this._accesosRapidos.ContextMenuStrip = this._menuBdrDummy;
            this._accesosRapidos.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this._accesosRapidos.ImageScalingSize = new System.Drawing.Size(32, 32);
            this._accesosRapidos.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._accesoRapidoDispositivos,
            this._accesoRapidoCanales,
            this._accesoRapidoVistaGrupos,
            this._accesoRapidoVistaAreas,
            this._accesoRapidoCanalesDispositivos,
            this._accesoRapidoSucesos,
            this.toolStripSeparator3,
            this._accesoRapidoCrearCanal,
            this._accesoRapidoVoIP,
            this._accesoRapidoInstantaneo,
            this._accesoRapidoMensajes,
            this._accesoRapidoEventos,
            this.toolStripSeparator5,
            this._accesoProgramacionAcciones,
            this._accesoRapidoVisorLogs,
            this._accesoRapidoCaducarSesion,
            this._accesoRapidoListaTransferencias,
            this._accesoRapidoMonitorSonometros,
            this._accesoRapidoListaDispositivosSip});
            this._accesosRapidos.Location = new System.Drawing.Point(0, 24);
            this._accesosRapidos.Name = "_accesosRapidos";
            this._accesosRapidos.Size = new System.Drawing.Size(919, 54);
            this._accesosRapidos.TabIndex = 1;
            this._accesosRapidos.Text = "toolStrip1";
            // 
            // _menuBdrDummy
            // 
            this._menuBdrDummy.Name = "_menuBdrDummy";
            this._menuBdrDummy.Size = new System.Drawing.Size(61, 4);
            // 
            // _accesoRapidoDispositivos
            // 
            this._accesoRapidoDispositivos.Image = ((System.Drawing.Image)(resources.GetObject("_accesoRapidoDispositivos.Image")));
            this._accesoRapidoDispositivos.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._accesoRapidoDispositivos.Margin = new System.Windows.Forms.Padding(1, 1, 1, 2);
            this._accesoRapidoDispositivos.Name = "_accesoRapidoDispositivos";
            this._accesoRapidoDispositivos.Size = new System.Drawing.Size(45, 51);
            this._accesoRapidoDispositivos.Text = "_DISP_";
            this._accesoRapidoDispositivos.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // _accesoRapidoCanales
            // 
            this._accesoRapidoCanales.Image = ((System.Drawing.Image)(resources.GetObject("_accesoRapidoCanales.Image")));
            this._accesoRapidoCanales.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._accesoRapidoCanales.Margin = new System.Windows.Forms.Padding(1, 1, 1, 2);
            this._accesoRapidoCanales.Name = "_accesoRapidoCanales";
            this._accesoRapidoCanales.Size = new System.Drawing.Size(72, 51);
            this._accesoRapidoCanales.Text = "_CANALES_";
            this._accesoRapidoCanales.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // _accesoRapidoVistaGrupos
            // 
            this._accesoRapidoVistaGrupos.Image = ((System.Drawing.Image)(resources.GetObject("_accesoRapidoVistaGrupos.Image")));
            this._accesoRapidoVistaGrupos.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._accesoRapidoVistaGrupos.Margin = new System.Windows.Forms.Padding(1, 1, 1, 2);
            this._accesoRapidoVistaGrupos.Name = "_accesoRapidoVistaGrupos";
            this._accesoRapidoVistaGrupos.Size = new System.Drawing.Size(49, 51);
            this._accesoRapidoVistaGrupos.Text = "_GRPS_";
            this._accesoRapidoVistaGrupos.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // _accesoRapidoVistaAreas
            // 
            this._accesoRapidoVistaAreas.Image = ((System.Drawing.Image)(resources.GetObject("_accesoRapidoVistaAreas.Image")));
            this._accesoRapidoVistaAreas.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._accesoRapidoVistaAreas.Margin = new System.Windows.Forms.Padding(1, 1, 1, 2);
            this._accesoRapidoVistaAreas.Name = "_accesoRapidoVistaAreas";
            this._accesoRapidoVistaAreas.Size = new System.Drawing.Size(56, 51);
            this._accesoRapidoVistaAreas.Text = "_AREAS_";
            this._accesoRapidoVistaAreas.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // _accesoRapidoCanalesDispositivos
            // 
            this._accesoRapidoCanalesDispositivos.Image = ((System.Drawing.Image)(resources.GetObject("_accesoRapidoCanalesDispositivos.Image")));
            this._accesoRapidoCanalesDispositivos.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._accesoRapidoCanalesDispositivos.Margin = new System.Windows.Forms.Padding(1, 1, 1, 2);
            this._accesoRapidoCanalesDispositivos.Name = "_accesoRapidoCanalesDispositivos";
            this._accesoRapidoCanalesDispositivos.Size = new System.Drawing.Size(89, 51);
            this._accesoRapidoCanalesDispositivos.Text = "_RELACIONES_";
            this._accesoRapidoCanalesDispositivos.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this._accesoRapidoCanalesDispositivos.Visible = false;
            // 
            // _accesoRapidoSucesos
            // 
            this._accesoRapidoSucesos.Image = ((System.Drawing.Image)(resources.GetObject("_accesoRapidoSucesos.Image")));
            this._accesoRapidoSucesos.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._accesoRapidoSucesos.Name = "_accesoRapidoSucesos";
            this._accesoRapidoSucesos.Size = new System.Drawing.Size(70, 51);
            this._accesoRapidoSucesos.Text = "_SUCESOS_";
            this._accesoRapidoSucesos.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 54);
            // 
            // _accesoRapidoCrearCanal
            // 
            this._accesoRapidoCrearCanal.Image = ((System.Drawing.Image)(resources.GetObject("_accesoRapidoCrearCanal.Image")));
            this._accesoRapidoCrearCanal.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._accesoRapidoCrearCanal.Margin = new System.Windows.Forms.Padding(1, 1, 1, 2);
            this._accesoRapidoCrearCanal.Name = "_accesoRapidoCrearCanal";
            this._accesoRapidoCrearCanal.Size = new System.Drawing.Size(69, 51);
            this._accesoRapidoCrearCanal.Text = "_NCANAL_";
            this._accesoRapidoCrearCanal.TextDirection = System.Windows.Forms.ToolStripTextDirection.Horizontal;
            this._accesoRapidoCrearCanal.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // _accesoRapidoVoIP
            // 
            this._accesoRapidoVoIP.Image = ((System.Drawing.Image)(resources.GetObject("_accesoRapidoVoIP.Image")));
            this._accesoRapidoVoIP.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._accesoRapidoVoIP.Margin = new System.Windows.Forms.Padding(1, 1, 1, 2);
            this._accesoRapidoVoIP.Name = "_accesoRapidoVoIP";
            this._accesoRapidoVoIP.Size = new System.Drawing.Size(39, 51);
            this._accesoRapidoVoIP.Text = "_VOZ";
            this._accesoRapidoVoIP.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // _accesoRapidoInstantaneo
            // 
            this._accesoRapidoInstantaneo.Image = ((System.Drawing.Image)(resources.GetObject("_accesoRapidoInstantaneo.Image")));
            this._accesoRapidoInstantaneo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._accesoRapidoInstantaneo.Margin = new System.Windows.Forms.Padding(1, 1, 1, 2);
            this._accesoRapidoInstantaneo.Name = "_accesoRapidoInstantaneo";
            this._accesoRapidoInstantaneo.Size = new System.Drawing.Size(61, 51);
            this._accesoRapidoInstantaneo.Text = "_INSTAN_";
            this._accesoRapidoInstantaneo.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // _accesoRapidoMensajes
            // 
            this._accesoRapidoMensajes.Image = ((System.Drawing.Image)(resources.GetObject("_accesoRapidoMensajes.Image")));
            this._accesoRapidoMensajes.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._accesoRapidoMensajes.Margin = new System.Windows.Forms.Padding(1, 1, 1, 2);
            this._accesoRapidoMensajes.Name = "_accesoRapidoMensajes";
            this._accesoRapidoMensajes.Size = new System.Drawing.Size(78, 51);
            this._accesoRapidoMensajes.Text = "_MENSAJES_";
            this._accesoRapidoMensajes.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // _accesoRapidoEventos
            // 
            this._accesoRapidoEventos.Image = ((System.Drawing.Image)(resources.GetObject("_accesoRapidoEventos.Image")));
            this._accesoRapidoEventos.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._accesoRapidoEventos.Margin = new System.Windows.Forms.Padding(1, 1, 1, 2);
            this._accesoRapidoEventos.Name = "_accesoRapidoEventos";
            this._accesoRapidoEventos.Size = new System.Drawing.Size(69, 51);
            this._accesoRapidoEventos.Text = "_EVENTOS_";
            this._accesoRapidoEventos.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 54);
            // 
            // _accesoProgramacionAcciones
            // 
            this._accesoProgramacionAcciones.Image = ((System.Drawing.Image)(resources.GetObject("_accesoProgramacionAcciones.Image")));
            this._accesoProgramacionAcciones.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._accesoProgramacionAcciones.Name = "_accesoProgramacionAcciones";
            this._accesoProgramacionAcciones.Size = new System.Drawing.Size(127, 51);
            this._accesoProgramacionAcciones.Text = "_PROGRAMACIONES_";
            this._accesoProgramacionAcciones.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this._accesoProgramacionAcciones.Click += new System.EventHandler(this._accesoProgramacionAcciones_Click);
            // 
            // _accesoRapidoVisorLogs
            // 
            this._accesoRapidoVisorLogs.Image = ((System.Drawing.Image)(resources.GetObject("_accesoRapidoVisorLogs.Image")));
            this._accesoRapidoVisorLogs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._accesoRapidoVisorLogs.Name = "_accesoRapidoVisorLogs";
            this._accesoRapidoVisorLogs.Size = new System.Drawing.Size(98, 51);
            this._accesoRapidoVisorLogs.Text = "toolStripButton1";
            this._accesoRapidoVisorLogs.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // _accesoRapidoCaducarSesion
            // 
            this._accesoRapidoCaducarSesion.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this._accesoRapidoCaducarSesion.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._accesoRapidoCaducarSesion.Image = ((System.Drawing.Image)(resources.GetObject("_accesoRapidoCaducarSesion.Image")));
            this._accesoRapidoCaducarSesion.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._accesoRapidoCaducarSesion.Name = "_accesoRapidoCaducarSesion";
            this._accesoRapidoCaducarSesion.Size = new System.Drawing.Size(36, 51);
            this._accesoRapidoCaducarSesion.Text = "toolStripButton1";
            this._accesoRapidoCaducarSesion.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // _accesoRapidoListaTransferencias
            // 
            this._accesoRapidoListaTransferencias.CheckOnClick = true;
            this._accesoRapidoListaTransferencias.Image = ((System.Drawing.Image)(resources.GetObject("_accesoRapidoListaTransferencias.Image")));
            this._accesoRapidoListaTransferencias.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._accesoRapidoListaTransferencias.Name = "_accesoRapidoListaTransferencias";
            this._accesoRapidoListaTransferencias.Size = new System.Drawing.Size(116, 51);
            this._accesoRapidoListaTransferencias.Text = "_TRANSFERENCIAS_";
            this._accesoRapidoListaTransferencias.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this._accesoRapidoListaTransferencias.CheckedChanged += new System.EventHandler(this._accesoRapidoListaTransferencias_CheckedChanged);
            // 
            // _accesoRapidoMonitorSonometros
            // 
            this._accesoRapidoMonitorSonometros.Image = ((System.Drawing.Image)(resources.GetObject("_accesoRapidoMonitorSonometros.Image")));
            this._accesoRapidoMonitorSonometros.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._accesoRapidoMonitorSonometros.Name = "_accesoRapidoMonitorSonometros";
            this._accesoRapidoMonitorSonometros.Size = new System.Drawing.Size(74, 51);
            this._accesoRapidoMonitorSonometros.Text = "Sonometers";
            this._accesoRapidoMonitorSonometros.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this._accesoRapidoMonitorSonometros.Click += new System.EventHandler(this._accesoRapidoMonitorSonometros_Click);
            // 
            // _accesoRapidoListaDispositivosSip
            // 
            this._accesoRapidoListaDispositivosSip.Image = ((System.Drawing.Image)(resources.GetObject("_accesoRapidoListaDispositivosSip.Image")));
            this._accesoRapidoListaDispositivosSip.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._accesoRapidoListaDispositivosSip.Name = "_accesoRapidoListaDispositivosSip";
            this._accesoRapidoListaDispositivosSip.Size = new System.Drawing.Size(93, 51);
            this._accesoRapidoListaDispositivosSip.Text = "Dispositivos SIP";
            this._accesoRapidoListaDispositivosSip.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this._accesoRapidoListaDispositivosSip.Click += new System.EventHandler(this._menuListaAsignacionesSip_Click);
            // 
            // _menu
            // 
            this._menu.ContextMenuStrip = this._menuBdrDummy;
            this._menu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._menuGeneral,
            this._menuDispositivos,
            this._menuCanales,
            this._menuAreas,
            this._menuAcciones,
            this.toolStripMenuItem1});
            this._menu.Location = new System.Drawing.Point(0, 0);
            this._menu.Name = "_menu";
            this._menu.Size = new System.Drawing.Size(919, 24);
            this._menu.TabIndex = 2;
            this._menu.Text = "menuStrip1";
            // 
            // _menuGeneral
            // 
            this._menuGeneral.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._menuOpcionOpciones,
            this._menuOpcionBackup,
            this._menuOpcionAvanzado,
            this._menuOpcionHerramientas,
            this._menuOpcionSalir});
            this._menuGeneral.Name = "_menuGeneral";
            this._menuGeneral.Size = new System.Drawing.Size(59, 20);
            this._menuGeneral.Text = "General";
            // 
            // _menuOpcionOpciones
            // 
            this._menuOpcionOpciones.Name = "_menuOpcionOpciones";
            this._menuOpcionOpciones.Size = new System.Drawing.Size(186, 22);
            this._menuOpcionOpciones.Text = "OPCIONES";
            // 
            // _menuOpcionBackup
            // 
            this._menuOpcionBackup.Name = "_menuOpcionBackup";
            this._menuOpcionBackup.Size = new System.Drawing.Size(186, 22);
            this._menuOpcionBackup.Text = "_COPIA_SEGURIDAD_";
            // 
            // _menuOpcionAvanzado
            // 
            this._menuOpcionAvanzado.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._menuOpcionConfiguradorConexiones,
            this._menuOpcionConfiguradorEmisor,
            this._menuListaAsignacionesSip,
            this._menuVistaSensores});
            this._menuOpcionAvanzado.Name = "_menuOpcionAvanzado";
            this._menuOpcionAvanzado.Size = new System.Drawing.Size(186, 22);
            this._menuOpcionAvanzado.Text = "_AVANZADO_";
            // 
            // _menuOpcionConfiguradorConexiones
            // 
            this._menuOpcionConfiguradorConexiones.Name = "_menuOpcionConfiguradorConexiones";
            this._menuOpcionConfiguradorConexiones.Size = new System.Drawing.Size(296, 22);
            this._menuOpcionConfiguradorConexiones.Text = "_CONFIGURADOR_CONEX_DISPOSITIVOS_";
            // 
            // _menuOpcionConfiguradorEmisor
            // 
            this._menuOpcionConfiguradorEmisor.Name = "_menuOpcionConfiguradorEmisor";
            this._menuOpcionConfiguradorEmisor.Size = new System.Drawing.Size(296, 22);
            this._menuOpcionConfiguradorEmisor.Text = "_CONFIGURADOR_EMISOR_";
            // 
            // _menuListaAsignacionesSip
            // 
            this._menuListaAsignacionesSip.Name = "_menuListaAsignacionesSip";
            this._menuListaAsignacionesSip.Size = new System.Drawing.Size(296, 22);
            this._menuListaAsignacionesSip.Text = "_ASIGNACIONES_SIP_";
            this._menuListaAsignacionesSip.Click += new System.EventHandler(this._menuListaAsignacionesSip_Click);
            // 
            // _menuVistaSensores
            // 
            this._menuVistaSensores.Name = "_menuVistaSensores";
            this._menuVistaSensores.Size = new System.Drawing.Size(296, 22);
            this._menuVistaSensores.Text = "_VISTA_SENSORES_";
            this._menuVistaSensores.Click += new System.EventHandler(this._menuVistaSensores_Click);
            // 
            // _menuOpcionHerramientas
            // 
            this._menuOpcionHerramientas.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._menuOpcionGrabadoraSonidos});
            this._menuOpcionHerramientas.Name = "_menuOpcionHerramientas";
            this._menuOpcionHerramientas.Size = new System.Drawing.Size(186, 22);
            this._menuOpcionHerramientas.Text = "_HERRAMIENTAS_";
            // 
            // _menuOpcionGrabadoraSonidos
            // 
            this._menuOpcionGrabadoraSonidos.Name = "_menuOpcionGrabadoraSonidos";
            this._menuOpcionGrabadoraSonidos.Size = new System.Drawing.Size(180, 22);
            this._menuOpcionGrabadoraSonidos.Text = "_GRABADORA_";
            // 
            // _menuOpcionSalir
            // 
            this._menuOpcionSalir.Name = "_menuOpcionSalir";
            this._menuOpcionSalir.Size = new System.Drawing.Size(186, 22);
            this._menuOpcionSalir.Text = "Salir";
            // 
            // _menuDispositivos
            // 
            this._menuDispositivos.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._menuOpcionListaDispositivos,
            this._menuOpcionListaGrupos});
            this._menuDispositivos.Name = "_menuDispositivos";
            this._menuDispositivos.Size = new System.Drawing.Size(82, 20);
            this._menuDispositivos.Text = "Dispositivos";
            // 
            // _menuOpcionListaDispositivos
            // 
            this._menuOpcionListaDispositivos.Image = ((System.Drawing.Image)(resources.GetObject("_menuOpcionListaDispositivos.Image")));
            this._menuOpcionListaDispositivos.Name = "_menuOpcionListaDispositivos";
            this._menuOpcionListaDispositivos.Size = new System.Drawing.Size(191, 22);
            this._menuOpcionListaDispositivos.Text = "_VISTA_DISPOSITIVOS_";
            // 
            // _menuOpcionListaGrupos
            // 
            this._menuOpcionListaGrupos.Image = ((System.Drawing.Image)(resources.GetObject("_menuOpcionListaGrupos.Image")));
            this._menuOpcionListaGrupos.Name = "_menuOpcionListaGrupos";
            this._menuOpcionListaGrupos.Size = new System.Drawing.Size(191, 22);
            this._menuOpcionListaGrupos.Text = "_VISTA_GRUPOS_";
            // 
            // _menuCanales
            // 
            this._menuCanales.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._menuOpcionCrearCanal,
            this._menuOpcionListasReproduccion,
            this._menuOpcionListaCanales,
            this._menuOpcionCanalesDispositivos,
            this.toolStripSeparator1});
            this._menuCanales.Name = "_menuCanales";
            this._menuCanales.Size = new System.Drawing.Size(60, 20);
            this._menuCanales.Text = "Canales";
            // 
            // _menuOpcionCrearCanal
            // 
            this._menuOpcionCrearCanal.Image = ((System.Drawing.Image)(resources.GetObject("_menuOpcionCrearCanal.Image")));
            this._menuOpcionCrearCanal.Name = "_menuOpcionCrearCanal";
            this._menuOpcionCrearCanal.Size = new System.Drawing.Size(169, 22);
            this._menuOpcionCrearCanal.Text = "_CREAR_CANAL_";
            // 
            // _menuOpcionListasReproduccion
            // 
            this._menuOpcionListasReproduccion.Name = "_menuOpcionListasReproduccion";
            this._menuOpcionListasReproduccion.Size = new System.Drawing.Size(169, 22);
            this._menuOpcionListasReproduccion.Text = "_PLAYLISTS_";
            // 
            // _menuOpcionListaCanales
            // 
            this._menuOpcionListaCanales.Image = ((System.Drawing.Image)(resources.GetObject("_menuOpcionListaCanales.Image")));
            this._menuOpcionListaCanales.Name = "_menuOpcionListaCanales";
            this._menuOpcionListaCanales.Size = new System.Drawing.Size(169, 22);
            this._menuOpcionListaCanales.Text = "_VISTA_CANALES_";
            // 
            // _menuOpcionCanalesDispositivos
            // 
            this._menuOpcionCanalesDispositivos.Image = ((System.Drawing.Image)(resources.GetObject("_menuOpcionCanalesDispositivos.Image")));
            this._menuOpcionCanalesDispositivos.Name = "_menuOpcionCanalesDispositivos";
            this._menuOpcionCanalesDispositivos.Size = new System.Drawing.Size(169, 22);
            this._menuOpcionCanalesDispositivos.Text = "_CANAL_DISP_";
            this._menuOpcionCanalesDispositivos.Visible = false;
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(166, 6);
            // 
            // _menuAreas
            // 
            this._menuAreas.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._menuOpcionGestionarAreas,
            this._menuOpcionVistaAreas,
            this.toolStripSeparator2});
            this._menuAreas.Name = "_menuAreas";
            this._menuAreas.Size = new System.Drawing.Size(48, 20);
            this._menuAreas.Text = "Áreas";
            // 
            // _menuOpcionGestionarAreas
            // 
            this._menuOpcionGestionarAreas.Name = "_menuOpcionGestionarAreas";
            this._menuOpcionGestionarAreas.Size = new System.Drawing.Size(146, 22);
            this._menuOpcionGestionarAreas.Text = "_GESTIONAR_";
            // 
            // _menuOpcionVistaAreas
            // 
            this._menuOpcionVistaAreas.Image = ((System.Drawing.Image)(resources.GetObject("_menuOpcionVistaAreas.Image")));
            this._menuOpcionVistaAreas.Name = "_menuOpcionVistaAreas";
            this._menuOpcionVistaAreas.Size = new System.Drawing.Size(146, 22);
            this._menuOpcionVistaAreas.Text = "_VISTA_";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(143, 6);
            // 
            // _menuAcciones
            // 
            this._menuAcciones.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._menuOpcionMensajesProgramados,
            this._menuOpcionMensajeInstantaneo,
            this._menuOpcionMensajeVoIP,
            this._menuOpcionEventos,
            this.toolStripSeparator4,
            this._menuOpcionSucesos});
            this._menuAcciones.Name = "_menuAcciones";
            this._menuAcciones.Size = new System.Drawing.Size(68, 20);
            this._menuAcciones.Text = "Mensajes";
            // 
            // _menuOpcionMensajesProgramados
            // 
            this._menuOpcionMensajesProgramados.Image = ((System.Drawing.Image)(resources.GetObject("_menuOpcionMensajesProgramados.Image")));
            this._menuOpcionMensajesProgramados.Name = "_menuOpcionMensajesProgramados";
            this._menuOpcionMensajesProgramados.Size = new System.Drawing.Size(172, 22);
            this._menuOpcionMensajesProgramados.Text = "_PROGRAMADOS_";
            // 
            // _menuOpcionMensajeInstantaneo
            // 
            this._menuOpcionMensajeInstantaneo.Image = ((System.Drawing.Image)(resources.GetObject("_menuOpcionMensajeInstantaneo.Image")));
            this._menuOpcionMensajeInstantaneo.Name = "_menuOpcionMensajeInstantaneo";
            this._menuOpcionMensajeInstantaneo.Size = new System.Drawing.Size(172, 22);
            this._menuOpcionMensajeInstantaneo.Text = "_INSTANTANEOS_";
            // 
            // _menuOpcionMensajeVoIP
            // 
            this._menuOpcionMensajeVoIP.Image = ((System.Drawing.Image)(resources.GetObject("_menuOpcionMensajeVoIP.Image")));
            this._menuOpcionMensajeVoIP.Name = "_menuOpcionMensajeVoIP";
            this._menuOpcionMensajeVoIP.Size = new System.Drawing.Size(172, 22);
            this._menuOpcionMensajeVoIP.Text = "_VOIP_";
            // 
            // _menuOpcionEventos
            // 
            this._menuOpcionEventos.Image = ((System.Drawing.Image)(resources.GetObject("_menuOpcionEventos.Image")));
            this._menuOpcionEventos.Name = "_menuOpcionEventos";
            this._menuOpcionEventos.Size = new System.Drawing.Size(172, 22);
            this._menuOpcionEventos.Text = "_EVENTOS_";
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(169, 6);
            // 
            // _menuOpcionSucesos
            // 
            this._menuOpcionSucesos.Image = ((System.Drawing.Image)(resources.GetObject("_menuOpcionSucesos.Image")));
            this._menuOpcionSucesos.Name = "_menuOpcionSucesos";
            this._menuOpcionSucesos.Size = new System.Drawing.Size(172, 22);
            this._menuOpcionSucesos.Text = "_CONTROL_";
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._helpToolStripMenuItem,
            this._quickGuideToolStripMenuItem,
            this._aipFamilyToolStripMenuItem,
            this.toolStripSeparator6,
            this._menuOpcionAbout});
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(24, 20);
            this.toolStripMenuItem1.Text = "?";
            // 
            // _helpToolStripMenuItem
            // 
            this._helpToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("_helpToolStripMenuItem.Image")));
            this._helpToolStripMenuItem.Name = "_helpToolStripMenuItem";
            this._helpToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
            this._helpToolStripMenuItem.Text = "_HELP_";
            this._helpToolStripMenuItem.Click += new System.EventHandler(this._helpToolStripMenuItem_Click);
            // 
            // _quickGuideToolStripMenuItem
            // 
            this._quickGuideToolStripMenuItem.Name = "_quickGuideToolStripMenuItem";
            this._quickGuideToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
            this._quickGuideToolStripMenuItem.Text = "_QUICK_GUIDE_";
            this._quickGuideToolStripMenuItem.Click += new System.EventHandler(this._quickGuideToolStripMenuItem_Click);
            // 
            // _aipFamilyToolStripMenuItem
            // 
            this._aipFamilyToolStripMenuItem.Name = "_aipFamilyToolStripMenuItem";
            this._aipFamilyToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
            this._aipFamilyToolStripMenuItem.Text = "_AIP_FAMILY_";
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(154, 6);
            // 
            // _menuOpcionAbout
            // 
            this._menuOpcionAbout.Name = "_menuOpcionAbout";
            this._menuOpcionAbout.Size = new System.Drawing.Size(157, 22);
            this._menuOpcionAbout.Text = "_ABOUT_";
            // 
            // _systemTray
            // 
            this._systemTray.ContextMenuStrip = this._menuBdrSystemTray;
            this._systemTray.Icon = ((System.Drawing.Icon)(resources.GetObject("_systemTray.Icon")));
            this._systemTray.Text = "AIP";
            // 
            // _menuBdrSystemTray
            // 
            this._menuBdrSystemTray.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._menuBdrSystemTrayOpcionSalir});
            this._menuBdrSystemTray.Name = "_menuBdrSystemTray";
            this._menuBdrSystemTray.Size = new System.Drawing.Size(115, 26);
            // 
            // _menuBdrSystemTrayOpcionSalir
            // 
            this._menuBdrSystemTrayOpcionSalir.Name = "_menuBdrSystemTrayOpcionSalir";
            this._menuBdrSystemTrayOpcionSalir.Size = new System.Drawing.Size(114, 22);
            this._menuBdrSystemTrayOpcionSalir.Text = "_SALIR_";
            // 
            // _imagenes
            // 
            this._imagenes.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_imagenes.ImageStream")));
            this._imagenes.TransparentColor = System.Drawing.Color.Transparent;
            this._imagenes.Images.SetKeyName(0, "nuevo");
            this._imagenes.Images.SetKeyName(1, "reproductor");
            this._imagenes.Images.SetKeyName(2, "cog_on");
            this._imagenes.Images.SetKeyName(3, "cog_sleep");
            this._imagenes.Images.SetKeyName(4, "eventos_sleep");
            this._imagenes.Images.SetKeyName(5, "eventos_on");
            this._imagenes.Images.SetKeyName(6, "mensajes_on");
            this._imagenes.Images.SetKeyName(7, "mensajes_sleep");
            this._imagenes.Images.SetKeyName(8, "sip_list");
            // 
            // _tmrUnMinuto
            // 
            this._tmrUnMinuto.Interval = 60000;
            // 
            // MainFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(919, 573);
            this.Controls.Add(this._accesosRapidos);
            this.Controls.Add(this._menu);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.IsMdiContainer = true;
            this.MainMenuStrip = this._menu;
            this.MinimumSize = new System.Drawing.Size(800, 600);
            this.Name = "MainFrm";
            this.Text = "AIP Go";
            this._accesosRapidos.ResumeLayout(false);
            this._accesosRapidos.PerformLayout();
            this._menu.ResumeLayout(false);
            this._menu.PerformLayout();
            this._menuBdrSystemTray.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Bound in InitMainForm to IProgramacionesService.Habilitado. The value decides whether
        /// the programming button shows its active or its sleeping cog image.
        /// </summary>
        public bool MostrarProgramacionAccionesHabilitada
        {
            get { return _mostrarProgramacionAccionParada; }
            // Every assignment loads the application settings, updates them and saves them again,
            // so the stored flag follows each value the binding pushes, even when the value has
            // not changed.
            set
            {
                _mostrarProgramacionAccionParada = value;

                if (!value)
                {
                    // "cog_sleep" and "cog_on" are keys given to the image list in
                    // InitializeComponent. ImageList returns null for a key it does not know,
                    // which would leave the button without an image.
                    _accesoProgramacionAcciones.Image = _imagenes.Images["cog_sleep"];
                }
                else
                {
                    _accesoProgramacionAcciones.Image = _imagenes.Images["cog_on"];
                }
                AppSettings appSettings = SettingsManager.CargarDatos();
                appSettings.ProgramacionAccionesHabilitadas = value;
                SettingsManager.GuardarDatos(appSettings);
            }
        }

        /// <summary>
        /// The same active/sleeping icon switch as above, here for the events manager's Habilitado.
        /// Unlike the programming flag, nothing is written to the settings.
        /// </summary>
        public bool MostrarEventosHabilitada
        {
            get
            {
                return _mostrarEventosHabilitada;
            }
            set
            {
                _mostrarEventosHabilitada = value;

                if (!value)
                {
                    _accesoRapidoEventos.Image = _imagenes.Images["eventos_sleep"];
                }
                else
                {
                    _accesoRapidoEventos.Image = _imagenes.Images["eventos_on"];
                }
            }
        }

        /// <summary>
        /// The same active/sleeping icon switch, here for the scheduled-messages manager. Nothing
        /// is written to the settings.
        /// </summary>
        public bool MostrarMensajesProgramadosHabilitada
        {
            get
            {
                return _mostrarMensajesProgramadosHabilitada;
            }
            set
            {
                _mostrarMensajesProgramadosHabilitada = value;

                if (!value)
                {
                    _accesoRapidoMensajes.Image = _imagenes.Images["mensajes_sleep"];
                }
                else
                {
                    _accesoRapidoMensajes.Image = _imagenes.Images["mensajes_on"];
                }
            }
        }

        /// <summary>
        /// Shows or hides the transfers panel. The toolbar button changes it, and the panel's
        /// Visible binding reads it.
        /// </summary>
        public bool MostrarListaTransferencias
        {
            get { return _mostrarListaTransferencias; }
            set
            {
                // The equality check ends the loop between this setter and the toolbar button.
                // Setting Checked raises CheckedChanged, whose handler assigns this property again
                // with the same value and stops here.
                if (_mostrarListaTransferencias != value)
                {
                    _mostrarListaTransferencias = value;
                    _accesoRapidoListaTransferencias.Checked = value;
                    // The Visible binding of the transfers panel listens for
                    // MostrarListaTransferenciasChanged, following the WinForms
                    // PropertyNameChanged convention, so raising it shows or hides the panel at
                    // once.
                    OnMostrarListaTransferenciasChanged(EventArgs.Empty);
                }
            }
        }
        
        public event EventHandler MostrarListaTransferenciasChanged;
        protected virtual void OnMostrarListaTransferenciasChanged(EventArgs args)
        {
            if (MostrarListaTransferenciasChanged != null)
            {
                MostrarListaTransferenciasChanged(this, args);
            }
        }

        /// <summary>
        /// Builds the parts of the window that need the hub, ServiceLocator and _userLogger. It
        /// creates the permanent MDI views, subscribes to hub, dataset and auth events, wires the
        /// click handlers, fills the dynamic menus and texts, binds the three enabled-state
        /// properties, and docks the transfers and notifications panels. InitAplicacion calls it
        /// inside a try block, so an exception here ends in the fatal-start message.
        /// </summary>
        private void InitMainForm()
		{
            ZenteToSet aoDatos = ZenteTo.ZenteToProvider.GetInstance().DataSet;

			// Changes to area rows in the shared dataset rebuild the Areas menu through
			// _aoDatos_AreasRowChanged.
			aoDatos.Areas.AreasRowChanged += _aoDatos_AreasRowChanged;
			aoDatos.Areas.AreasRowDeleted += _aoDatos_AreasRowDeleted;

			_contadorSucesosEnCurso = 0;
			_contadorSucesosFallados = 0;

			//Creación de ventanas hijas MDI
		    WindowManager ventanasAbiertas = WindowManager.Current;
            // The four permanent views are created once here and kept by WindowManager. Toolbar
            // buttons only toggle their visibility, and CargarWorkspace in OnShown later positions
            // them.
            ventanasAbiertas.AddMdi(
            new ListaDispositivosView(
                _aipHub.DeviceControl,
                _aipHub.AudioStreamControl,
                _aipHub.SPLDeviceRepository,
                _aipHub.Server), false);

            ventanasAbiertas.AddMdi(
                new ListaCanalesView(
                    _aipHub.AudioStreamControl,
                    _aipHub.DeviceControl,
                    _aipHub.Server), false);

            ventanasAbiertas.AddMdi(new VistaAreasFrm(_aipHub.DeviceControl, _aipHub.AudioStreamControl), false);

            var sucesosRedController = new ListaSucesosRedController(_aipHub.DeviceControl);
		    var sucesosRedView = new ListaSucesosRedView();
            // MvcAssembler joins the events view to its controller before WindowManager receives
            // the view.
            MvcAssembler.Assemble(sucesosRedView, sucesosRedController);
		    ventanasAbiertas.AddMdi(sucesosRedView, false);

		    // Every appender added to _userLogger receives the user-log entries, so this proxy is
		    // how the log viewer window gets its data.
		    ProxyAppender proxyAppender = new ProxyAppender();
		    _userLogger.AddLogAppender(proxyAppender);
            ventanasAbiertas.AddMdi(new VisorLog(proxyAppender, _aipHub.Server.NetworkName, ServiceLocator.Instancia().Resolve<IAuthService>()), false);

			// A created or deleted stream rebuilds the Canales menu. A created stream also has its
			// player shown.
			_aipHub.AudioStreamControl.StreamCreated += _dorteVik_StreamIniciado;
			_aipHub.AudioStreamControl.StreamDeleted += _dorteVik_StreamBorrado;

			//event handles de los mesajes del menu
			_accesoRapidoDispositivos.Click += _accesoRapidoDispositivos_Click;
			_menuOpcionListaDispositivos.Click += _accesoRapidoDispositivos_Click;
			_accesoRapidoCanales.Click += _accesoRapidoCanales_Click;
			_menuOpcionListaCanales.Click += _accesoRapidoCanales_Click;
			_accesoRapidoCrearCanal.Click += _accesoRapidoCrearCanal_Click;
			_accesoRapidoVistaAreas.Click += _accesoRapidoVistaAreas_Click;
			_menuOpcionVistaAreas.Click += _accesoRapidoVistaAreas_Click;
			_accesoRapidoMensajes.Click += _accesoRapidoMensajes_Click;
			_menuOpcionMensajesProgramados.Click += _accesoRapidoMensajes_Click;
			_accesoRapidoVoIP.Click += _accesoRapidoVoIP_Click;
			_menuOpcionMensajeVoIP.Click += _accesoRapidoVoIP_Click;
			_accesoRapidoVistaGrupos.Click += _accesoRapidoVistaGrupos_Click;
			_accesoRapidoInstantaneo.Click += _accesoRapidoInstantaneo_Click;
			_menuOpcionMensajeInstantaneo.Click += _accesoRapidoInstantaneo_Click;
			_accesoRapidoCaducarSesion.Click += _accesoRapidoCaducarSesion_Click;
			_menuOpcionEventos.Click += _menuOpcionEventos_Click;
			_accesoRapidoEventos.Click += _accesoRapidoEventos_Click;
			_menuOpcionSucesos.Click += _accesoRapidoSucesos_Click;
			_accesoRapidoSucesos.Click += _accesoRapidoSucesos_Click;

			_menuOpcionConfiguradorConexiones.Click += _menuOpcionConfiguradorConexDispositivos_Click;

			_menuOpcionListaGrupos.Click += _menuOpcionListaGrupos_Click;
			_menuOpcionAbout.Click += _menuOpcionAbout_Click;
			_menuOpcionGrabadoraSonidos.Click += _menuOpcionGrabadoraSonidos_Click;
			
			_menuOpcionConfiguradorEmisor.Click += _menuOpcionConfiguradorEmisor_Click;
			_accesoRapidoVisorLogs.Click += _accesoRapidoVisorLogs_Click;
			_menuOpcionOpciones.Click += _menuOpcionOpciones_Click;
			_menuOpcionSalir.Click += _menuOpcionSalir_Click;
			_menuBdrSystemTrayOpcionSalir.Click += _menuBdrSystemTrayOpcionSalir_Click;
			_menuOpcionBackup.Click += _menuOpcionBackup_Click;
			_menuOpcionListasReproduccion.Click += _menuOpcionListasReproduccion_Click;
			_menuCanales.DropDownOpening += _menuCanales_DropDownOpening;
			_menuOpcionCrearCanal.Click += _menuOpcionCrearCanal_Click;
			_menuOpcionGestionarAreas.Click += _menuOpcionGestionarAreas_Click;
			_systemTray.DoubleClick += _systemTray_DoubleClick;
			Resize += this_Resize;
			_accesoRapidoSucesos.Paint += _accesoRapidoSucesos_Paint;
			MdiChildActivate += this_MdiChildActivate;

			var authService = ServiceLocator.Instancia().Resolve<IAuthService>();
			// Enabled and Super changes share one handler. The direct call that follows sets the
			// session-expiry button's visibility for the current state before any change arrives.
			authService.EnabledChanged += this.authService_EnabledSuperChanged;
			authService.SuperChanged += this.authService_EnabledSuperChanged;
			OnAuthServiceEnabledSuperChanged();

			// The channel menu reads the hub's local streams, so it can only be filled once the
			// hub exists. From then on it is rebuilt each time the menu opens.
			CargarMenuAreas();
			CargarMenuCanales();
			CargarIdiomaActual();

		    IProgramacionesService programacionesService = ServiceLocator.Instancia().Resolve<IProgramacionesService>();
		    // Each binding copies the service's Habilitado into the matching form property, whose
		    // setter swaps the toolbar icon. The programming binding also writes the flag to the
		    // settings through its setter.
		    this.DataBindings.Add("MostrarProgramacionAccionesHabilitada", programacionesService,
		                          "Habilitado");
		    this.DataBindings.Add("MostrarEventosHabilitada", ServiceLocator.Instancia().Resolve<IEventosManager>(),
		                          "Habilitado");
		    this.DataBindings.Add("MostrarMensajesProgramadosHabilitada",
		                          ServiceLocator.Instancia().Resolve<IProgramadosManager>(),
		                          "Habilitado");  

			// The transfers panel is docked on the right and driven by a controller over
			// ITransferRepository.
			this._listaTransferenciasPanel = new ListaTransferenciasPanel();
		    this.Controls.Add(_listaTransferenciasPanel);
		    this._listaTransferenciasPanel.Dock = DockStyle.Right;
		    var trxPannelController = new ListaTransferenciasController(
		        ServiceLocator.Instancia().Resolve<ITransferRepository>());
		    MvcAssembler.Assemble(this._listaTransferenciasPanel, trxPannelController);
		    // The panel's Visible follows MostrarListaTransferencias, which starts false, so the
		    // panel is hidden until the toolbar button is checked.
		    _listaTransferenciasPanel.DataBindings.Add("Visible", this, "MostrarListaTransferencias", false,
		                                               DataSourceUpdateMode.OnPropertyChanged);

			// The notifications panel is docked at the bottom, with a controller fed by the hub's
			// device control and IDeviceUpdateService. Its height is subtracted in
			// GetClearClientRectangle while it is visible.
			this._notificacionesPanel = new NotificacionesPanel();
		    this.Controls.Add(_notificacionesPanel);
		    this._notificacionesPanel.Dock = DockStyle.Bottom;
			var notPanelController = new NotificacionesController(_aipHub.DeviceControl,
                ServiceLocator.Instance.Resolve<IDeviceUpdateService>());
		    MvcAssembler.Assemble(this._notificacionesPanel, notPanelController);

            //Manual z-index adjusting
		    this.Controls.SetChildIndex(this._menu, 4);
		    // WinForms docks controls from the highest child index down. The menu therefore takes
		    // the top edge first and the toolbar sits under it; then the notifications panel takes
		    // the bottom, and the transfers panel fills only the right edge that is left between
		    // them.
		    this.Controls.SetChildIndex(this._accesosRapidos, 3);
		    this.Controls.SetChildIndex(this._notificacionesPanel, 2);
		    this.Controls.SetChildIndex(this._listaTransferenciasPanel, 1);

            this._accesosRapidos.Renderer = new ToolStripCheckedStateRenderer();

            // The family submenu gets one item per model name from WebBrowserLauncher.ModelsInWeb.
            // Each item opens that model's product page through
            // _deviceModelToolStripMenuItem_Click, which uses the item's text.
            foreach (var modelName in WebBrowserLauncher.ModelsInWeb)
            {
                var item = new ToolStripMenuItem(modelName);
                item.Click += _deviceModelToolStripMenuItem_Click;
                _aipFamilyToolStripMenuItem.DropDownItems.Add(item);
            }

		}

		/// <summary>
		/// Startup sequence, and the order matters. The data path and data provider must exist
		/// before the database file is checked and loaded. The DortaLix hub must be running before
		/// ServiceLocator.Inicializar receives it. Auth must be configured before the entry
		/// password is checked. _aipHub and _userLogger must both be set before InitMainForm, which
		/// uses them. A failed entry password throws VerificationException, which OnLoad turns into
		/// exit code 2.
		/// </summary>
		private void InitAplicacion()
		{
            // The splash is shown first, so it covers the database and connection work.
            // OcultarSplash closes it in OnShown, or earlier before an error message.
            MostrarSplash();

		    // The "-mt" switch turns on MedidorTiempos. The StartNew and StopAndLog pairs below
		    // then log how long each slow step took.
		    var measureTiempos = Array.IndexOf(Environment.GetCommandLineArgs(), "-mt") >= 0;
            MedidorTiempos.Habilitar(measureTiempos);

            string rutaDatos = GetRutaDatos();

            // The data provider is initialised with an empty dataset and the data folder. The
            // dataset is only loaded after LocalizarYAsegurarArchivoBD has ensured the file exists
            // and is up to date.
            ZenteToProvider gestorDatos = ZenteToProvider.Inicializar(new ZenteToSet(), rutaDatos);
            
            this.LocalizarYAsegurarArchivoBD();

			MedidorTiempos.StartNew();
            gestorDatos.CargarDataSet();
		    this.LimpiarDispositivosNoUsados(gestorDatos);
			this.ConfigurarLogger("AIP Go");

			// Only on a first run with no saved settings, the culture is chosen from the thread's
			// UI culture and stored.
			if (!this.SettingsManager.HayDatosGuardados())
			{
				System.Globalization.CultureInfo culturaActual = Thread.CurrentThread.CurrentUICulture;
				AppSettings settings = this.SettingsManager.CargarDatos();
				// The stored value is the lowercase two-letter code of the culture that
				// SeleccionarCulturaCorrecta returns, for example "es". OnCambioCultura later
				// compares it with the thread culture's Name.
				settings.Cultura = AppSettings.SeleccionarCulturaCorrecta(culturaActual).TwoLetterISOLanguageName.ToLower();
				this.SettingsManager.GuardarDatos(settings);
			}

            this.OnCambioCultura();
            // Connects the service hub. Only after this can AipServiceHub.Instance be handed to
            // ServiceLocator below.
            this.InitServicioDortaLix();

			AipServiceHub aip = AipServiceHub.Instance;
            _aipHub = aip;

            // Inicialización del ServicesProvider
            ServiceLocator.Inicializar(ZenteToProvider.GetInstance(), aip);

            // Registrar el manager de configuraciones
            ServiceLocator.Instancia()
                .Register<IApplicationSettings>(AppStorageManager.GetInstance());
            // The form registers itself as the IMensajeManagerProvider service.
            ServiceLocator.Instancia()
                .Register<IMensajeManagerProvider>(this);

			IAuthConfiguration authConfiguration = ServiceLocator.Instancia().Resolve<IAuthConfiguration>();
			AppSettings settingsValue = this.SettingsManager.CargarDatos();
			// When a password is configured, authentication is enabled with it, so that Elevate
			// during the entry check has something to compare against.
			if(settingsValue.PasswordActivado) 
			{
				authConfiguration.EnableAuth(settingsValue.Password);
			}
			// A failed check closes the splash, shows the error and throws VerificationException,
			// which OnLoad turns into exit code 2.
			bool verificacionOk = this.VerificarPasswordEntrada();
			if(!verificacionOk) 
			{
				// The splash stays on top until it is closed; the message goes in front of it.
				SplashController.GetInstance().Close();
				MessageBox.Show(
					new AppResourceManager().GetString("mainfrm.messagebox.errorPasswordEntrada.text"), 
					this.Text, 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Hand);
				throw new System.Security.VerificationException();
			}
            // DialogNavigator is initialised only after the password check. Menu handlers later
            // reach it through DialogNavigator.Instancia.
            DialogNavigator.Inicializar(gestorDatos, _aipHub);

            // Inicialización de Gestores y Managers
			MedidorTiempos.StartNew();
		    // Start, end and failure events of the three managers feed the two badges on the
		    // events button.
		    var gestorMensajes = ServiceLocator.Instancia().Resolve<IProgramadosManager>();
			gestorMensajes.MensajeIniciado += _gestorMensajes_MensajeManager_MensajeIniciado;
			gestorMensajes.MensajeTerminado += _gestorMensajes_MensajeManager_MensajeTerminado;
			gestorMensajes.MensajeFallado += _gestorMensajes_MensajeManager_MensajeFallado;

		    var instantaneosManager = ServiceLocator.Instancia().Resolve<IInstantaneosManager>();
			instantaneosManager.InstantaneoIniciado += _gestorMensajes_MensajeManager_InstantaneoIniciado;
			instantaneosManager.InstantaneoTerminado += _gestorMensajes_MensajeManager_InstantaneoTerminado;

		    var gestorEventos = ServiceLocator.Instancia().Resolve<IEventosManager>();
			gestorEventos.EventoIniciado += _gestorEventos_EventoIniciado;
			gestorEventos.EventoTerminado += _gestorEventos_EventoTerminado;
			gestorEventos.EventoSegundos += _gestorEventos_EventoSegundos;
			gestorEventos.EventoError += _gestorEventos_EventoFallado;

			_forzarCierre = false;
			_ignorarGuardadoWorkspace = false;
			MedidorTiempos.StopAndLog("Gestores y Managers");

            // The factory opens players as MDI children of this form. It is registered under both
            // its concrete type and IPlayerFactory, and the stream handlers and
            // MostrarReproductorCanal resolve the concrete PlayerFactory.
            var playerFactory = new PlayerFactory();
            playerFactory.AudioStreamControl = _aipHub.AudioStreamControl;
            playerFactory.DeviceControl = _aipHub.DeviceControl;
            playerFactory.MdiParent = this;
            ServiceLocator.Instancia().Register<PlayerFactory>(playerFactory);
            ServiceLocator.Instancia().Register<IPlayerFactory>(playerFactory);


			// The countdown starts at one minute. The first timer tick therefore brings it to zero
			// and refills it to seven days.
			_contadorComprobacionArchivosAudio = new TimeSpan(0, 1, 0);
            this._tmrUnMinuto.Tick += this._tmrUnMinuto_Tick;
            this._tmrUnMinuto.Start();

			this._mostrarProgramacionAccionParada = true;

			AppSettings settingsConfiguracion = this.SettingsManager.CargarDatos();
			// AutoRun, the server network name and the ports are applied from the settings as they
			// are saved now.
			this.ConfigurarAutoRun(settingsConfiguracion.AutoRun);
			this.ConfigurarNombreServidor();
			this.ConfigurarPuertosComunicaciones();

			// The programming service starts with the saved flag. The binding created later in
			// InitMainForm copies this value into MostrarProgramacionAccionesHabilitada.
			ServiceLocator.Instancia().Resolve<IProgramacionesService>().Habilitado = settingsConfiguracion.ProgramacionAccionesHabilitadas;

            //user logger
		    var dataPath = ZenteToProvider.GetInstance().Directorio;
            // SucesosInfoService gathers the three managers and the hub's device and stream
            // controls for the user logger. The XML appender is its first output, and InitMainForm
            // adds the viewer's proxy later.
            var sucesosInfoserv = new SucesosInfoService(
                ServiceLocator.Instancia().Resolve<IProgramadosManager>(),
                ServiceLocator.Instancia().Resolve<IInstantaneosManager>(),
                ServiceLocator.Instancia().Resolve<IEventosManager>(),
                _aipHub.DeviceControl,
                _aipHub.AudioStreamControl,
                _aipHub.VoIPStreamControl);
			_userLogger = new UserLogger(sucesosInfoserv);
		    _userLogger.Activado = settingsConfiguracion.UserLoggerActivo;
			_xmlAppender = new XmlAppender(dataPath);
			_userLogger.AddLogAppender(_xmlAppender);
            UserLoggerController.Inicializar(_userLogger);

            // Servicios de aplicación.
            ServiceLocator.Instancia().InitializeServices();


            // This call does nothing unless the stored culture and the thread's UI culture differ
            // at this point.
            OnCambioCultura();

            MedidorTiempos.StartNew();
            // If InitMainForm throws, a message is shown, a fatal entry is logged and
            // Application.Exit is called. The finally block logs the timing in both cases.
            try
            {
                this.InitMainForm();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Hubo un error al inicio de la aplicación", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                _logger.FatalFormat("Error fatal en el inicio: {0}", ex);
                Application.Exit();
            }
            finally { MedidorTiempos.StopAndLog("InitMainForm"); }


            // Comienza la recepción de mensajes del EventAggregator
            ServiceLocator.Instancia().Resolve<IEventAggregator>().Subscribe(this);

		}

        private void LimpiarDispositivosNoUsados(ZenteToProvider dataProvider)
        {
        }

		/// <summary>
		/// Loads the saved connection settings and tries to start the hub with them. If that fails,
		/// the bootloader tries the default server connection configuration through
		/// TryAlternativeOrCloseApp. BeforeShowError hides the splash first, so a bootloader error
		/// is not covered by it.
		/// </summary>
		private void InitServicioDortaLix()
		{
            var config = AoComponents.Data.Settings.ConexionSettingsManager.Cargar();
		    var bootloader = new AoComponents.Helpers.AipHubBootloader();
		    bootloader.BeforeShowError = this.OcultarSplash;
		    if (!bootloader.TryInitializeWith(config))
		    {
                bootloader.TryAlternativeOrCloseApp(Evbeto.AIP.Implementations.ServerConnectionConfiguration.Default);
		    }
		}



        private void OnCrearCanalClick()
        {
            // The using block disposes the dialog after its modal run ends.
            using (NuevoCanalDialog nuevoCanalDialog = new NuevoCanalDialog(_aipHub.AudioStreamControl))
                nuevoCanalDialog.ShowDialog(this);
        }

		private void OnGestionarAreasClick()
		{
			// Shown modally, centred on its parent. The Areas menu refreshes itself from the
			// dataset's row-changed events, not from this method.
			ListaAreasDialog dialogoListaAreas = new ListaAreasDialog();
			dialogoListaAreas.StartPosition = FormStartPosition.CenterParent;
			dialogoListaAreas.ShowDialog();
		}


		/// <summary>
		/// Switches the thread and default cultures when the stored code differs from the current
		/// UI culture's Name, then reloads the texts of the form and of every MDI child
		/// implementing ICulturizable. Example: stored "en" and current "es-ES" differ, so
		/// CultureInfo("en") becomes the culture. Stored "es" and current "es" match, and nothing
		/// happens.
		/// </summary>
		private void OnCambioCultura()
		{
			AppSettings settings = this.SettingsManager.CargarDatos();
			System.Globalization.CultureInfo currentCulture = Thread.CurrentThread.CurrentUICulture;
			if(settings.Cultura != currentCulture.Name) 
			{
				System.Globalization.CultureInfo nuevaCulture = new System.Globalization.CultureInfo(settings.Cultura);
				Thread.CurrentThread.CurrentUICulture = nuevaCulture;
				Thread.CurrentThread.CurrentCulture = nuevaCulture;
				// The default thread cultures also apply to threads started later, such as the
				// pool thread that opens permanent channels.
				System.Globalization.CultureInfo.DefaultThreadCurrentCulture = nuevaCulture;
				System.Globalization.CultureInfo.DefaultThreadCurrentUICulture = nuevaCulture;
				this.CargarIdiomaActual();
				foreach(ICulturizable child in WindowManager.Current.MdiOfType<ICulturizable>())
				{
					child.CargarIdiomaActual();
				}
			}
		}

	    private void OnAuthServiceEnabledSuperChanged()
		{
			IAuthService authService = ServiceLocator.Instancia().Resolve<IAuthService>();
            // The session-expiry button is visible only while authentication is enabled and the
            // current session is super.
            _accesoRapidoCaducarSesion.Visible = (authService.Enabled && authService.Super);
		}

		private void OnMinimizar()
		{
			// Only with the minimise-to-notification-area setting does a minimise hide the form
			// and show the tray icon. Otherwise it stays an ordinary minimise.
			if(this.SettingsManager.CargarDatos().MinimizarAreaNotificaciones) 
			{
				this.SuspendLayout();
				// Under Mono a ShowInTaskbar change recreates the handle (Load runs again) and a hidden form
				// comes back without its menu and toolbar: there the window stays minimised beside the tray icon.
				if (Type.GetType("Mono.Runtime") == null) { this.ShowInTaskbar = false; this.Visible = false; }
				_systemTray.Visible = true;
				this.ResumeLayout(false);
			}
		}

		/// <summary>
		/// Returns true when the exit password is off. Otherwise it returns the result of Elevate
		/// on the auth service. It reads the settings through a new AppSettingManager.
		/// </summary>
		private bool VerificarPassswordCerrarAplicacion()
		{
			if(!new AppSettingManager().CargarDatos().PasswordSalida) 
			{
				return true;
			}
			return ServiceLocator.Instancia().Resolve<IAuthService>().Elevate();
		}

        /// <summary>
        /// Makes sure the data file exists, is writable and is at the version the dataset requires.
        /// Creation and upgrade each run on a BackgroundWorker behind a modal progress dialog that
        /// cannot be cancelled. Any failure hides the splash, shows a message and calls
        /// Application.Exit.
        /// </summary>
        private void LocalizarYAsegurarArchivoBD()
        {
            string path = GetRutaDatos();
            Exception bdEx = null;

            if (!File.Exists(path))
            {
                var resourceManager = new AppResourceManager();
                DbUpgradeManager updateManager = new DbUpgradeManager();
                BackgroundWorker bw = new BackgroundWorker();
                object[] arguments = new object[]{updateManager, path};
                BackgroundworkerDialog dialogo = new BackgroundworkerDialog(bw, arguments);
                dialogo.Titulo = resourceManager.GetString("mainfrm.backgroundworkerdlg.AsegurarArchivoBD.title");
                dialogo.PermitirCancelar = false;
                bw.DoWork += BackgroundWorker_DoWork_AsegurarArchivoDB;
                dialogo.ShowDialog();
                // Only a result that is exactly the boolean false counts as failure. A null or any
                // other result lets startup go on.
                if (false.Equals(dialogo.Resultado))
                {
                    OcultarSplash();
                    MessageBox.Show("No se pudo crear a la base de datos");
                    Application.Exit();
                    return;
                }
            }
            else if (new FileInfo(path).IsReadOnly)
            {
                	  OcultarSplash();
                    MessageBox.Show("No se puede escribir en el archivo de datos.\nCompruebe que no hay otro programa usándolo o que el antivirus no ha bloqueado la aplicación.");

                    _logger.FatalFormat("El archivo de datos esta en modo read-only.");
                    Application.Exit();
                    return;
            }

          int requiredDatabaseVersion = ZenteToSet.VERSIONDATABASE;
          int actualDatabaseVersion = -1;
          DbUpgradeManager db = new DbUpgradeManager();
          try
          {
            // A file whose version cannot be read ends startup here, with the exception text shown
            // to the user and logged.
            actualDatabaseVersion = db.GetVersion(path);
          }
          catch (Exception ex) 
          {
            bdEx = ex;
            OcultarSplash();
            MessageBox.Show("No se pudo acceder a la base de datos: " + bdEx.ToString());
            _logger.FatalFormat("Excepcion al acceder al archivo de datos: {0}. {1}", path, bdEx);
            Application.Exit();
            return;
          }
          // For example, a file at version 3 when VERSIONDATABASE is 5 is upgraded through
          // Upgrade(path, 5). A file at 5 or above is left as it is.
          if (actualDatabaseVersion < requiredDatabaseVersion)
          {
              AppResourceManager resourceManager = new AppResourceManager();
              BackgroundWorker bw = new BackgroundWorker();
              object[] arguments = new object[] { db, path, requiredDatabaseVersion};
              BackgroundworkerDialog dialogo = new BackgroundworkerDialog(bw, arguments);
              dialogo.Titulo = resourceManager.GetString("mainfrm.backgroundworkerdlg.ActualizarArchivoBD.title");
              dialogo.PermitirCancelar = false;
              bw.DoWork += BackgroundWorker_DoWork_ActualizarArchivoDB;
              dialogo.ShowDialog();
              if (false.Equals(dialogo.Resultado))
              {
                  OcultarSplash();
                  MessageBox.Show("No se pudo actualizar a la base de datos");
                  Application.Exit();
              }
          
          }
        }

        /// <summary>
        /// Obtiene la ruta de archivo que se debe de utilizar como origen de datos
        /// </summary>
        /// <returns></returns>
        private string GetRutaDatos()
        {

            string path;
            string[] commandLine = Environment.GetCommandLineArgs();
            // With "-appdirdb" the data folder sits next to the executable. Otherwise it sits
            // under the common application data folder.
            if (Array.IndexOf(commandLine, "-appdirdb") >= 0)
            {
                path = Assembly.GetExecutingAssembly().Location;
                path = Path.GetDirectoryName(path);
            }
            else
            {
                path = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            }
            // Either base gets "AIP" and then "data" appended, so the result ends in AIP/data on
            // every platform.
            path = Path.Combine(path, "AIP");
            path = Path.Combine(path, "data");

            return path;

        }

        /// <summary>
        /// Keeps the fixed items up to and including the first separator and drops everything after
        /// it. It then adds one item per local stream, so repeated calls never stack up channel
        /// entries. The separator is shown only when at least one local stream exists.
        /// </summary>
        private void CargarMenuCanales()
		{
			List<AipStream> canales = new List<AipStream>(this._aipHub.AudioStreamControl.LocalStreams);
			List<ToolStripItem> elementosMenu = new List<ToolStripItem>();
			for (int i = 0; i < _menuCanales.DropDownItems.Count; i++)
			{
			    elementosMenu.Add(_menuCanales.DropDownItems[i]);
			    // This is an exact type match, so a subclass of ToolStripSeparator does not end
			    // the fixed part.
			    if (_menuCanales.DropDownItems[i].GetType() == typeof(ToolStripSeparator))
			    {
			        _menuCanales.DropDownItems[i].Visible = canales.Count > 0;
			        break;
			    }
			}
			// Clear followed by AddRange puts back the same fixed item instances, together with
			// their handlers and images.
			_menuCanales.DropDownItems.Clear();
			_menuCanales.DropDownItems.AddRange(elementosMenu.ToArray());
		    foreach (AipStream canal in canales)
			{
		        ToolStripMenuItem menuItem = new ToolStripMenuItem(canal.Name);
		        // The stream's Guid is stored in Tag. MenuItemCanales_Click and
		        // MenuItemCanales_MouseEnter unbox it from there.
		        Guid item = canal.ID;
		        menuItem.Tag = item;
		        menuItem.Click += MenuItemCanales_Click;
		        menuItem.MouseEnter += MenuItemCanales_MouseEnter;
				_menuCanales.DropDownItems.Add(menuItem);
			}
		}

		/// <summary>
		/// Rebuilds the Areas menu the same way as the channel menu: the fixed items up to the
		/// first separator stay, and one item per area row follows. The separator is visible only
		/// when the table has rows.
		/// </summary>
		private void CargarMenuAreas()
		{
			var tablaAreas = ZenteToProvider.GetInstance().DataSet.Areas;
			List<ToolStripItem> elementosMenu = new List<ToolStripItem>();

			// The loop breaks before the collection is cleared, so the enumeration is never
			// modified while it runs.
			foreach (ToolStripItem item in _menuAreas.DropDownItems)
			{
				elementosMenu.Add(item);
				if (item.GetType() == typeof(ToolStripSeparator))
				{
					item.Visible = tablaAreas.Rows.Count > 0;
					break;
				}
			}
			_menuAreas.DropDownItems.Clear();
			_menuAreas.DropDownItems.AddRange(elementosMenu.ToArray());
		    foreach (var fila in tablaAreas)
			{
		        ZenteToSet.AreasRow areasRow = fila;

				// Deleted rows are skipped because reading Nombre from a deleted DataRow throws
				// DeletedRowInaccessibleException.
				if (areasRow.RowState == DataRowState.Deleted)
				{
					continue;
				}

		        ToolStripMenuItem menuItem = new ToolStripMenuItem(areasRow.Nombre);
		        // The ID is stored as a boxed int, which MenuItemAreas_Click unboxes back to int.
		        int item = (int) areasRow.ID;
		        menuItem.Tag = item;
		        menuItem.Click += MenuItemAreas_Click;
				_menuAreas.DropDownItems.Add(menuItem);
			}
		}

		/// <summary>
		/// Brings the form back from the tray in the state recorded at minimise time, hides the
		/// tray icon and, outside Mono, returns the taskbar button.
		/// </summary>
		private void OnSystemTrayDoubleClick()
		{
			this.SuspendLayout();
			this.Visible = true;
			this.WindowState = this._ultimoWindowState;
			this.Activate();
			this._systemTray.Visible = false;
			if (Type.GetType("Mono.Runtime") == null) this.ShowInTaskbar = true;
			this.ResumeLayout(true);
		}

		private void OnCanalesLocalesCambio()
		{
			this.CargarMenuCanales();
		}
        #region permiso de cierre
        private bool EsMinimizarNoCerrar()
		{
			return this.SettingsManager.CargarDatos().MinimizarNoCerrar;
		}

		private bool VerificarPasswordEntrada()
		{
		    // Elevate is only asked for when the entry password setting is on; otherwise the check
		    // passes at once.
		    return !this.SettingsManager.CargarDatos().PasswordEntrada
		           || ServiceLocator.Instancia().Resolve<IAuthService>().Elevate();
		}
        #endregion
        #region Workspace management

        /// <summary>
        /// Saves the layout when closing or before a backup. With the save-workspace setting off,
        /// it clears any stored workspace and returns. Otherwise it stores the main form's state
        /// and bounds and those of the four permanent views.
        /// </summary>
        private void GuardarWorkspace()
		{
			if(_ignorarGuardadoWorkspace)
				return;

			AppSettings settings = new AppSettingManager().CargarDatos();
			var winManager = WindowManager.Current;
			var wsMan = new WorkspaceManager();
			if (!settings.GuardarWorkspace)
			{
				if (!wsMan.EstaVacio())
				{
					wsMan.Reset();
				}
				return;
			}

			wsMan.InsertarDatos(FormStateBounds.Create(this), true);
			wsMan.InsertarDatos(FormStateBounds.CreateBounds(winManager.GetMdi<ListaCanalesView>()), true);
			wsMan.InsertarDatos(FormStateBounds.CreateBounds(winManager.GetMdi<ListaDispositivosView>()), true);
			// The areas view is stored with its window state, location and size written explicitly
			// after Create.
			AoComponents.Data.Settings.FormStateBounds vistaAreas = FormStateBounds.Create(winManager.GetMdi<VistaAreasFrm>(), false);
			vistaAreas.Estado = winManager.GetMdi<VistaAreasFrm>().WindowState;
			vistaAreas.Location = winManager.GetMdi<VistaAreasFrm>().Location;
			vistaAreas.Size = winManager.GetMdi<VistaAreasFrm>().Size;
			wsMan.InsertarDatos(vistaAreas, true);

			var sucesosWindow = FormStateBounds.CreateBounds(winManager.GetMdi<ListaSucesosRedView>());
			wsMan.InsertarDatos(sucesosWindow, true);
		}

		/// <summary>
		/// Restores the main form and the four permanent views from the stored workspace. When
		/// nothing at all was stored, it shows the devices, channels and events views in a default
		/// arrangement.
		/// </summary>
		private void CargarWorkspace()
		{
			bool algunWorkSpace = false;
            var winManager = WindowManager.Current;
			WorkspaceManager wsMan = new WorkspaceManager();
			FormStateBounds state = wsMan.ObtenerDatos(this.GetType());
			if (state != null)
			{
				algunWorkSpace = true;
				this.WindowState = state.Estado.GetValueOrDefault(this.WindowState);
				// A Manual start position is needed; otherwise WinForms ignores Location when the
				// form is first shown.
				this.StartPosition = FormStartPosition.Manual;
				this.Location = state.Location;
				this.Size = state.Size.GetValueOrDefault(this.Size);
			}

			// The call comes before "||" so that it runs for every view. With the operands
			// swapped, the first successful restore would skip the remaining views.
			algunWorkSpace = this.CargarWorkspaceParaFormulario(wsMan, winManager.GetMdi<ListaCanalesView>()) || algunWorkSpace;
			algunWorkSpace = this.CargarWorkspaceParaFormulario(wsMan, winManager.GetMdi<ListaDispositivosView>()) || algunWorkSpace;
            algunWorkSpace = this.CargarWorkspaceParaFormulario(wsMan, winManager.GetMdi<ListaSucesosRedView>()) || algunWorkSpace;
			algunWorkSpace = this.CargarWorkspaceParaFormulario(wsMan, winManager.GetMdi<VistaAreasFrm>()) || algunWorkSpace;

			// Default arrangement: if the devices view is 400 by 300, it sits at (0,0), channels
			// at (0,301) and events at (402,0).
			if (!algunWorkSpace)
			{
			    var dispos = winManager.GetMdi<ListaDispositivosView>();
                var canales = winManager.GetMdi<ListaCanalesView>();
                var sucesos = winManager.GetMdi<ListaSucesosRedView>();

		        dispos.Visible = true;
                dispos.Location = new Point(0, 0);
                canales.Visible = true;
                canales.Location = new Point(0, dispos.Height + 1);
                sucesos.Visible = true;
                sucesos.Location = new Point(dispos.Width + 2 , 0);

			}
		}

		/// <summary>
		/// Applies stored visibility, location, size and state to one form. A null size or state
		/// keeps the form's current value. It returns false when nothing is stored for the form or
		/// when reading the stored data raises InvalidCastException.
		/// </summary>
		private bool CargarWorkspaceParaFormulario(WorkspaceManager wsMan, Form form)
		{
			try
			{
				var state = wsMan.ObtenerDatos(form);

				if(state == null) return false;

				form.Visible = state.Visible;
				form.Location = state.Location;
				form.Size = state.Size.GetValueOrDefault(form.Size);
				form.WindowState = state.Estado.GetValueOrDefault(form.WindowState);
				return true;
			}
			catch (InvalidCastException)
			{
			}
			return false;
		}
        #endregion

		private void ConfigurarLogger(string nombreEquipo)
		{
			CliHelper cliHelper = new CliHelper(Environment.GetCommandLineArgs()); 
			if (cliHelper.IsDefined("--remote-logger"))
			{
				string ip = cliHelper.NextArgumentOf("--remote-logger");
				if (string.IsNullOrEmpty(ip))
				{
					ip = "127.0.0.1";
				}
				LogioHarvesterFactory.Initialize(ip, nombreEquipo);
			}
			else if (cliHelper.IsDefined("--file-logger"))
			{
				string filePath = cliHelper.NextArgumentOf("--file-logger");
				if(string.IsNullOrEmpty(filePath))
				{
					return;
				}
				LogioHarvesterFactory.InitializeForFile(filePath, nombreEquipo);
			}
			else
			{
				return;
			}
			Evbeto.AIP.LoggerFactory.Instance.ConfigureFactory(new AoCommLogioLoggerFactory());
		}

		/// <summary>
		/// Adds or removes a value named after the form's current Text under the current user's Run
		/// key. The value holds the executable's location. Any registry error is only logged as a
		/// warning.
		/// </summary>
		private void ConfigurarAutoRun(bool activar)
		{
			RegistryKey runKey = null;
			RegistryKey softRunKey = null;
			string aplicationName = this.Text;
			string registryValue = null;
			Exception error = null;
			try
			{
				softRunKey = Registry.CurrentUser;
				// Created when absent, as in a fresh Mono registry.
				runKey = softRunKey.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run");
				string[] registryValues = runKey.GetValueNames();
				// Sorting first is required because BinarySearch only works on a sorted array, and
				// Sort and BinarySearch use the same default string comparer.
				Array.Sort(registryValues);

				if(Array.BinarySearch(registryValues, aplicationName) >= 0)
				{
					if(!activar)
					{
						runKey.DeleteValue(aplicationName);
					}
				}
				else if(activar)
				{
					registryValue = Assembly.GetExecutingAssembly().Location;
					runKey.SetValue(aplicationName, registryValue);
				}
			}
			catch (Exception ex) 
			{
				error = ex;
				if (_logger.IsWarnEnabled)
				{
					_logger.WarnFormat("No se pudo {0} el AutoRun: {1}", activar ? "ACTIVAR" : "DESACTIVAR", error);
				}
			}
			// The keys are closed after the try block, so they are closed whether or not an error
			// happened.
			if (softRunKey != null) softRunKey.Close();
			if (runKey != null) runKey.Close();
		}

		private void ConfigurarPuertosComunicaciones()
		{
		    var appSetting = this.SettingsManager.CargarDatos();
		}

		private void ConfigurarNombreServidor()
		{
			
			AppSettings settings = this.SettingsManager.CargarDatos();
			// An empty name is the default one, the computer's name (as OpcionesFrm offers it).
			this._aipHub.Server.NetworkName = string.IsNullOrEmpty(settings.NombreServidor) ? Environment.MachineName : settings.NombreServidor;
		}

		#region DorteVik.Splash
		private void MostrarSplash()
		{
			// Reading Handle forces the form's window handle to be created before the splash is
			// shown.
			IntPtr handle = base.Handle;
			Assembly assembly = Assembly.GetExecutingAssembly();
			SplashController.Initialize(AoComponents.Branding.SplashImage);
			SplashController.GetInstance().Show();
		}

		private void OcultarSplash()
		{
			// After the splash closes, Activate brings the main form to the front.
			SplashController.GetInstance().Close();
			this.Activate();
		}

		#endregion

		private void CargarCanalesAutoiniciados()
		{
			// Permanent channels are opened on a thread-pool thread, so OnShown finishes and the
			// splash can close without waiting for them.
			ThreadPool.QueueUserWorkItem(new WaitCallback(AsyncInitCanal), new object());
		}

		#region ICulturizable members
		/// <summary>
		/// Sets the window title to the branded application name, then fills menu and toolbar texts
		/// and tooltips from keys under the "mainfrm" prefix. The exit items use the "common"
		/// prefix. The about text is formatted with the application name, and the sensors item uses
		/// a key read with no prefix.
		/// </summary>
		public virtual void CargarIdiomaActual()
		{
			//Cargar cadenas
			AppResourceManager resources = new AppResourceManager();
			this.Text = AoComponents.Branding.ApplicationName;
			resources.BeginPrefix("mainfrm");
			this._menuGeneral.Text = resources.GetString("_menugeneral.text");
			this._menuDispositivos.Text = resources.GetString("_menudispositivos.text");
			this._menuCanales.Text = resources.GetString("_menucanales.text");
			this._menuAreas.Text = resources.GetString("_menuareas.text");
			this._menuAcciones.Text = resources.GetString("_menuAcciones.Text");
			this._menuOpcionGestionarAreas.Text = resources.GetString("_menuopciongestionarareas.text");
			this._menuOpcionCrearCanal.Text = resources.GetString("_menuopcioncrearcanal.text");
			this._menuOpcionOpciones.Text = resources.GetString("_menuOpcionOpciones.text");
			this._menuOpcionBackup.Text = resources.GetString("_menuOpcionBackup.text");
			this._menuOpcionListasReproduccion.Text = resources.GetString("_menuOpcionListasReproduccion.text");
			this._menuOpcionEventos.Text = resources.GetString("_menuOpcionEventos.Text");
			this._menuOpcionListaGrupos.Text = resources.GetString("_menuOpcionListaGrupos.Text");
			this._menuOpcionSucesos.Text = resources.GetString("_menuOpcionSucesos.Text");
			this._menuListaAsignacionesSip.Text = resources.GetString("listsipassigment.menu.text");
			this._menuOpcionCanalesDispositivos.Text = resources.GetString("_menuOpcionCanalesDispositivos.Text");
			this._menuOpcionMensajesProgramados.Text = resources.GetString("_menuOpcionMensajesProgramados.Text");
			this._menuOpcionVistaAreas.Text = resources.GetString("_menuOpcionVistaAreas.Text");
			this._menuOpcionListaDispositivos.Text = resources.GetString("_menuOpcionListaDispositivos.Text");
			this._menuOpcionListaCanales.Text = resources.GetString("_menuOpcionListaCanales.Text");
			this._menuOpcionMensajeVoIP.Text = resources.GetString("_menuOpcionMensajeVoIP.Text");
			this._menuOpcionMensajeInstantaneo.Text = resources.GetString("_menuOpcionMensajeInstantaneo.Text");
			this._menuOpcionAvanzado.Text = resources.GetString("_menuOpcionAvanzado.text");
			this._menuOpcionConfiguradorConexiones.Text = resources.GetString("_menuOpcionConfiguradorConexiones.text");
			this._menuOpcionConfiguradorEmisor.Text = resources.GetString("_menuOpcionConfiguradorEmisor.text");
			this._menuOpcionHerramientas.Text = resources.GetString("_menuOpcionHerramientas.text");
			this._menuOpcionGrabadoraSonidos.Text = resources.GetString("_menuOpcionGrabadoraSonidos.text");

			this._accesoRapidoCaducarSesion.ToolTipText = resources.GetString("_accesoRapidoCaducarSesion.tooltip");
			this._accesoRapidoCanalesDispositivos.ToolTipText = resources.GetString("_accesorapidocanalesdispositivos.tooltip");
			this._accesoRapidoCanalesDispositivos.Text = resources.GetString("_accesorapidocanalesdispositivos.text");
			this._accesoRapidoMensajes.ToolTipText = resources.GetString("_accesorapidomensajes.tooltip");
			this._accesoRapidoMensajes.Text = resources.GetString("_accesorapidomensajes.text");
			this._accesoRapidoVistaAreas.ToolTipText = resources.GetString("_accesorapidovistaareas.tooltip");
			this._accesoRapidoVistaAreas.Text = resources.GetString("_accesorapidovistaareas.text");
			this._accesoRapidoCrearCanal.ToolTipText = resources.GetString("_accesorapidocrearcanal.tooltip");
			this._accesoRapidoCrearCanal.Text = resources.GetString("_accesorapidocrearcanal.tooltip");
			this._accesoRapidoDispositivos.ToolTipText = resources.GetString("_accesorapidodispositivos.tooltip");
			this._accesoRapidoDispositivos.Text = resources.GetString("_accesorapidodispositivos.text");
			this._accesoRapidoCanales.ToolTipText = resources.GetString("_accesorapidocanales.tooltip");
			this._accesoRapidoCanales.Text = resources.GetString("_accesorapidocanales.text");
			this._accesoRapidoVoIP.ToolTipText = resources.GetString("_accesoRapidoVoIP.ToolTip");
			this._accesoRapidoVoIP.Text = resources.GetString("_accesoRapidoVoIP.text");
			this._accesoRapidoVistaGrupos.ToolTipText = resources.GetString("_accesoRapidoVistaGrupos.ToolTip");
			this._accesoRapidoVistaGrupos.Text = resources.GetString("_accesoRapidoVistaGrupos.text");
			this._accesoRapidoInstantaneo.ToolTipText = resources.GetString("_accesoRapidoInstantaneo.ToolTip");
			this._accesoRapidoInstantaneo.Text = resources.GetString("_accesoRapidoInstantaneo.text");
			this._accesoRapidoEventos.ToolTipText = resources.GetString("_accesoRapidoEventos.Tooltip");
			this._accesoRapidoEventos.Text = resources.GetString("_accesoRapidoEventos.text");
			this._accesoRapidoSucesos.Text = resources.GetString("_accesoRapidoSucesos.Text");
			this._accesoRapidoSucesos.ToolTipText = resources.GetString("_accesoRapidoSucesos.ToolTip");
			this._accesoRapidoVisorLogs.Text = resources.GetString("_accesoRapidoVisorLogs.text");
			this._accesoRapidoMonitorSonometros.Text = resources.GetString("_accesoRapidoMonitorSonometros.Text");
			this._accesoRapidoMonitorSonometros.ToolTipText = resources.GetString("_accesoRapidoMonitorSonometros.ToolTip");
            this._accesoProgramacionAcciones.Text = resources.GetString("_accesoprogramacionacciones.text");
            this._accesoProgramacionAcciones.ToolTipText = resources.GetString("_accesoprogramacionacciones.tooltip");
            this._accesoRapidoListaTransferencias.Text = resources.GetString("_accesorapidolistatransferencias.text");
		    this._accesoRapidoListaDispositivosSip.Text = resources.GetString("_accesorapidolistadispositivossip.text");
			this._quickGuideToolStripMenuItem.Text = resources.GetString("_quickGuide.text");
			this._helpToolStripMenuItem.Text = resources.GetString("_help.text");
			this._aipFamilyToolStripMenuItem.Text = resources.GetString("_aipfamily.text");




			resources.EndPrefix();
			resources.BeginPrefix("common");
			this._menuBdrSystemTrayOpcionSalir.Text = resources.GetString("salir");
			this._menuOpcionSalir.Text = resources.GetString("salir");
			resources.EndPrefix();
			this._menuOpcionAbout.Text = resources.GetString("AboutFrm.text", AoComponents.Branding.ApplicationName);
            this._menuVistaSensores.Text = resources.GetString("devicewithsensorlist.text");

		}
        #endregion 

        #region IBoundsProvider members

        /// <summary>
        /// Returns the client area left for MDI children. The heights of the notifications panel
        /// (when visible), the toolbar and the menu are removed, then a frame border is added and a
        /// scrollbar is removed in each direction. Example: a 919 by 573 client with the panel
        /// hidden, a 54-pixel toolbar and a 24-pixel menu gives 495 before those system
        /// adjustments.
        /// </summary>
        public virtual Rectangle GetClearClientRectangle()
        {
            Rectangle area = this.ClientRectangle;
            if (this._notificacionesPanel.Visible)
            {
                area.Height -= this._notificacionesPanel.Height;
            }            
            area.Height -= this._accesosRapidos.Height;
            area.Height -= this._menu.Height;
            area.Height = SystemInformation.FrameBorderSize.Height + area.Height - SystemInformation.HorizontalScrollBarHeight;
            area.Width = SystemInformation.FrameBorderSize.Width + area.Width - SystemInformation.VerticalScrollBarWidth;
            return area;
        }
        #endregion

        #region IHandle<DeviceDialogRequest> members
        /// <summary>
        /// Both kinds of request (the SIP assignment's link asks for Configuration) open the
        /// device's configuration dialog.
        /// </summary>
        public virtual void Handle(DeviceDialogRequest message)
            {
            // The form stays null for any other dialog kind, and then nothing is shown.
            Form form = null;
            if (message.Dialog == DeviceDialog.Notifications || message.Dialog == DeviceDialog.Configuration)
            {
                form = DialogNavigator.Instancia().EditarConfiguracionDispositivo(message.Device.MAC);
            }

            if (form != null)
            {
                // The dialog is disposed once its modal run ends.
                form.ShowDialog();
                form.Dispose();
            }
        }
        #endregion

        #region IHandle<DispositivosSeleccionados> members
        public virtual void Handle(AoComponents.Model.Messages.DispositivosSeleccionados message)
        {
            // Stores the selection for later VoIP and instant-message sends; nothing else happens
            // here.
            _dispositivosSeleccionados = message.Dispositivos;
        }
        #endregion

        #region IHandle<AipStream> members

        public virtual void Handle(AipStream message)
            {
            // A stream published on the event aggregator brings up and highlights its player.
            var streamId = message.ID;
            MostrarReproductorCanal(streamId);
			}

		#endregion

        #region Overrides

        /// <summary>
        /// Runs the whole startup before the Load event fires, so Load subscribers see a started
        /// application. A failed entry password ends the process with exit code 2, without
        /// base.OnLoad.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            try
            {
                this.InitAplicacion();
            }
            catch (System.Security.VerificationException)
            {
                // Cierre de aplicación por verificación fallida
                System.Environment.Exit(2);
            }
            base.OnLoad(e);
        }

        /// <summary>
        /// The workspace is restored here because the MDI views it positions are created during
        /// OnLoad. Permanent channels are only queued here, which is why their timing entry covers
        /// just the queueing.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            MedidorTiempos.StartNew();
            CargarWorkspace();
			MedidorTiempos.StopAndLog("CargaWorkspace");
            MedidorTiempos.StartNew();

            this.CargarCanalesAutoiniciados();
            MedidorTiempos.StopAndLog("CargaCanalesAutoiniciados");
            this.OcultarSplash();
            base.OnShown(e);
        }

        /// <summary>
        /// Shows a modal spinner dialog while a worker releases the hub and disposes the XML
        /// appender. The dialog blocks until that work ends, and only then does base.OnFormClosing
        /// run.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            e.Cancel = false;
            AppResourceManager resourceManager = new AppResourceManager();

            BackgroundWorker backgroundWorker = new BackgroundWorker();

            backgroundWorker.DoWork += BackgroundWorker_DoWork_PararServicio;
            backgroundWorker.WorkerSupportsCancellation = false;

            BackgroundworkerDialog dialogoEspera = new BackgroundworkerDialog(
                backgroundWorker, null
                , BackgroundworkerDialog.TipoPreloader.Spinner);

            dialogoEspera.SuspendLayout();
            Rectangle bounds = dialogoEspera.Bounds;
            // Inflate(-100, -25) moves the corner 100 right and 25 down and shrinks the size by
            // 200 by 50. Example: (0,0,600,200) becomes (100,25,400,150), the same centre with a
            // smaller box.
            bounds.Inflate(-100, -25);
            dialogoEspera.Size = bounds.Size;
            dialogoEspera.Location = bounds.Location;
            dialogoEspera.ResumeLayout(true);
            dialogoEspera.Titulo = resourceManager.GetString("MainFrm.BackgroundWorkerLannetor.CerrandoAplicacion.Text");
            dialogoEspera.ShowDialog();

            
            base.OnFormClosing(e);
        }

        #endregion

        /// <summary>
        /// These are the standard Win32 codes for a system command, the minimise command, a close
        /// request and a quit message.
        /// </summary>
        const int WM_SYSCOMMAND = 0x0112;
		const int SC_MINIMIZE = 0xF020;
		const int WM_CLOSE = 0x10;
		const int WM_QUIT = 0x12;



		/// <summary>
		/// Intercepts close and quit messages before WinForms handles them. Returning without
		/// calling base.WndProc swallows the message, and that is how a close becomes a minimise or
		/// is refused for a wrong exit password.
		/// </summary>
		protected override void WndProc(ref Message msg)
		{
			bool verPassword = true;
			bool conGuardado = true;

			if(msg.Msg == WM_SYSCOMMAND)
			{
				if(msg.WParam == (IntPtr)SC_MINIMIZE)
				{
					// The state before minimising is kept, so OnSystemTrayDoubleClick can restore
					// a maximised window as maximised.
					_ultimoWindowState = this.WindowState; 
				}
			}
			if(msg.Msg == WM_CLOSE || msg.Msg == WM_QUIT)
			{
				bool minimizar = this.EsMinimizarNoCerrar();
				if(minimizar)
				{
					// A close that is not forced, with the minimise-instead setting on, only
					// minimises. Both flags turn false, so the message is dropped with no password
					// prompt and no workspace save.
					if(!this._forzarCierre)
					{
						_ultimoWindowState = this.WindowState;
						this.WindowState = FormWindowState.Minimized;
						// Mono raises no Resize for a minimise the program asks for itself.
						if (Type.GetType("Mono.Runtime") != null) this.OnMinimizar();
						conGuardado = false;
						verPassword = false;
					}
					// A forced close, from the exit items, backup or restart, still asks for the
					// exit password when that setting is on.
					if(this._forzarCierre)
					{
						verPassword = this.VerificarPassswordCerrarAplicacion();
					}
				}
				else
				{
					verPassword = this.VerificarPassswordCerrarAplicacion();
				}
				// A passed check saves the workspace, unless this was the minimise path, and lets
				// the message through, so the form closes.
				if (verPassword)
				{
					if (conGuardado)
					{
						GuardarWorkspace();
					}
				}
				else
				{
					return;
				}
			}

			base.WndProc(ref msg);
		}
		
		///<summary>
		///Listeners de los botones
		///</summary>
		private void MenuItemCanales_Click(object sender, EventArgs e)
		{
			// The Tag holds the stream Guid set in CargarMenuCanales.
			Guid idCanal = (Guid) ((ToolStripMenuItem) sender).Tag;
			this.MostrarReproductorCanal(idCanal);
		}

        /// <summary>
        /// Muestra el reproductor del canal perteneciente al id proporcionado.
        /// </summary>
        /// <param name="idCanal"></param>
        private void MostrarReproductorCanal(Guid idCanal)
        {
            // GetPlayer may return null, for example for a stream it cannot provide a player for.
            // In that case the click does nothing.
            IPlayerView reproductor = ServiceLocator.Instancia().Resolve<PlayerFactory>().GetPlayer(idCanal);

            if (reproductor != null)
            {
                reproductor.Show();
                reproductor.Resaltar();
            }
        }

        private void MenuItemCanales_MouseEnter(object sender, EventArgs e)
		{

			// Hovering over a channel item only highlights its player. Showing it is left to the
			// click.
			Guid idCanal = (Guid) ((ToolStripMenuItem) sender).Tag;

            IPlayerView reproductor = ServiceLocator.Instancia().Resolve<PlayerFactory>().GetPlayer(idCanal);

            if (reproductor != null)
            {
                reproductor.Resaltar();
            }
		}

		private void MenuItemAreas_Click(object sender, EventArgs e)
		{
			// The Tag is the boxed int set in CargarMenuAreas. The matching dataset row is
			// published on the event aggregator for whichever view handles area rows.
			int idArea = unchecked((int)((ToolStripMenuItem) sender).Tag);
			ZenteTo.ZenteToSet.AreasRow row = ZenteTo.ZenteToProvider.GetInstance().DataSet.Areas.FindByID(idArea);
			ServiceLocator.Instancia().Resolve<IEventAggregator>().Publish(row);
		}

        /// <summary>
        /// Rebuilds the channel menu and shows the new stream's player when the factory returns
        /// one.
        /// </summary>
        private void _dorteVik_StreamIniciado(object sender, AudioStreamEventArgs e)
		{
			this.OnCanalesLocalesCambio();

			Guid streamID = e.Stream.ID;

            IPlayerView player = ServiceLocator.Instancia().Resolve<PlayerFactory>().GetPlayer(streamID);
            if (player != null)
            {
                player.Show();
            }

		}

		private void _dorteVik_StreamBorrado(object sender, AudioStreamEventArgs e)
		{
			this.OnCanalesLocalesCambio();
		}

		private void authService_EnabledSuperChanged(object sender, EventArgs e)
		{
			this.OnAuthServiceEnabledSuperChanged();
		}

		#region Eventos de mensajes

		private void _gestorMensajes_MensajeManager_MensajeIniciado(object sender, AoMensajeProgramadoEventArgs e)
		{
			this.RefrescarContadorSucesosEnCurso();
		}

		private void _gestorMensajes_MensajeManager_MensajeTerminado(object sender, AoMensajeProgramadoTerminadoEventArgs e)
		{
			this.RefrescarContadorSucesosEnCurso();
		}

		private void _gestorMensajes_MensajeManager_MensajeFallado(object sender, AoMensajeProgramadoErrorEventArgs e)
		{
			// Failures are only counted while the events view is not the active MDI child, because
			// activating that view clears the count.
			if (this.ActiveMdiChild != WindowManager.Current.GetMdi<ListaSucesosRedView>())
			{
				// The count only grows by one. Math.Max keeps it from turning negative if the
				// unchecked addition wraps at int.MaxValue.
				_contadorSucesosFallados = Math.Max(0, this._contadorSucesosFallados + 1);
				_accesoRapidoSucesos.Invalidate();
			}
		}

		private void _gestorMensajes_MensajeManager_InstantaneoIniciado(object sender, AoInstantaneoEventArgs e)
		{
			this.RefrescarContadorSucesosEnCurso();
		}

		private void _gestorMensajes_MensajeManager_InstantaneoTerminado(object sender, AoInstantaneoTerminadoEventArgs e)
		{
			this.RefrescarContadorSucesosEnCurso();
		}
		#endregion

		private void _gestorEventos_EventoIniciado(object sender, AoEventoEventArgs e)
		{
			this.RefrescarContadorSucesosEnCurso();
		}

		private void _gestorEventos_EventoFallado(object sender, AoEventoErrorEventArgs e)
		{
			if (this.ActiveMdiChild != WindowManager.Current.GetMdi<ListaSucesosRedView>())
			{
				_contadorSucesosFallados = Math.Max(0, this._contadorSucesosFallados + 1);
				_accesoRapidoSucesos.Invalidate();
			}
		}

		private void _gestorEventos_EventoTerminado(object sender, AoEventoTerminadoEventArgs e)
		{
			this.RefrescarContadorSucesosEnCurso();
		}

		private void _gestorEventos_EventoSegundos(object sender, EventTimeProgressEventArgs e)
		{
		}

		#region Eventos form

		private void _accesoRapidoDispositivos_Click(object sender, EventArgs e)
		{
			WindowManager.Current.ToggleVisible<ListaDispositivosView>();
		}

		private void _accesoRapidoCanales_Click(object sender, EventArgs e)
		{
			WindowManager.Current.ToggleVisible<ListaCanalesView>();
		}
		private void _accesoRapidoVistaGrupos_Click(object sender, EventArgs e)
		{
			this.OnVistaGruposClick();
		}

		/// <summary>
		/// The groups view is created on demand as a disposable MDI child when it is not already
		/// open, and hidden when it is. The permanent views use ToggleVisible instead.
		/// </summary>
		private void OnVistaGruposClick()
		{
			WindowManager ventanasAbiertas = WindowManager.Current;
			if (!ventanasAbiertas.IsMdiChild<VistaGruposView>())
			{
				ventanasAbiertas.AddMdiDisposable(new VistaGruposView(_aipHub.DeviceControl, _aipHub.AudioStreamControl), true);
			}
			else
			{
				ventanasAbiertas.Hide<VistaGruposView>();
			}
		}

		private void _accesoRapidoVoIP_Click(object sender, EventArgs e)
		{

			List<string> lista = new List<string>();

			// Only the MAC addresses of the selected devices go to the VoIP dialog; with no
			// selection yet the list is empty.
			if (_dispositivosSeleccionados != null)
			{
				foreach (var device in _dispositivosSeleccionados)
				{
					lista.Add(device.MAC);
				}
			}


            DialogNavigator.Instancia().EnviarVoip(lista);
		}

		private void _accesoRapidoInstantaneo_Click(object sender, EventArgs e)
		{
			List<string> lista = new List<string>();

			if (_dispositivosSeleccionados != null)
			{
				foreach (var device in this._dispositivosSeleccionados)
				{
					lista.Add(device.MAC);
				}
			}

			// Same MAC list as the VoIP button, but the navigator is resolved here as
			// IDialogNavigator from ServiceLocator.
			ServiceLocator.Instancia().Resolve<IDialogNavigator>().EnviarInstantaneo(lista);
		}

		private void _accesoRapidoCaducarSesion_Click(object sender, EventArgs e)
		{
			// Calls Drop on the auth service. The button is only visible while authentication is
			// enabled and the session is super.
			ServiceLocator.Instancia().Resolve<IAuthService>().Drop();
		}

        private void _accesoRapidoCrearCanal_Click(object sender, EventArgs e)
        {
            this.OnCrearCanalClick();
        }

        private void _menuCanales_DropDownOpening(object sender, EventArgs e)
		{
			// The channel menu is rebuilt every time it opens, so it lists the streams that exist
			// at that moment.
			this.CargarMenuCanales();
		}

		private void _accesoRapidoVistaAreas_Click(object sender, EventArgs e)
		{
			WindowManager.Current.ToggleVisible<VistaAreasFrm>();
		}

		private void _accesoRapidoMensajes_Click(object sender, EventArgs e)
		{
			Form dialogo = DialogNavigator.Instancia().ListaMensajesProgramados("");
			dialogo.ShowDialog(this);
			dialogo.Dispose();
		}

		private void _accesoRapidoEventos_Click(object sender, EventArgs e)
		{
			this.AbrirListaEventos();
		}

		#endregion

		#region Menus

		private void _menuOpcionCrearCanal_Click(object sender, EventArgs e)
		{
		    this.OnCrearCanalClick();
		}

		private void _menuOpcionListasReproduccion_Click(object sender, EventArgs e)
		{
			new ListaPlaylistFrm().ShowDialog(this);
		}

		private void _menuOpcionGestionarAreas_Click(object sender, EventArgs e)
		{
		    this.OnGestionarAreasClick();
		}

		/// <summary>
		/// Settings are read before and after the options dialog. After OK, the culture and server
		/// name are reapplied only if they changed, and AutoRun is always reapplied.
		/// </summary>
		private void _menuOpcionOpciones_Click(object sender, EventArgs e)
		{
			OpcionesFrm opcionesFrm = new OpcionesFrm();

			AppSettings settingPreview = this.SettingsManager.CargarDatos();

			if (opcionesFrm.ShowDialog() == DialogResult.OK)
			{
				AppSettings settingValue = this.SettingsManager.CargarDatos();
				if (settingValue.Cultura != settingPreview.Cultura)
				{
					this.OnCambioCultura();
				}
				this.ConfigurarAutoRun(settingValue.AutoRun);
				if(settingValue.NombreServidor != settingPreview.NombreServidor)
				{
					this.ConfigurarNombreServidor();
				}
			}
			// LimpiarAlSalir is read even when the dialog was cancelled. Once the flag is true it
			// stays true for the rest of the session.
			if (!_ignorarGuardadoWorkspace)
			{
				this._ignorarGuardadoWorkspace = opcionesFrm.LimpiarAlSalir;
			}
		}

		private void _menuOpcionSalir_Click(object sender, EventArgs e)
		{
			// Forcing the close makes WndProc close for real instead of minimising.
			this._forzarCierre = true;
			this.Close();
		}

		private void _menuOpcionBackup_Click(object sender, EventArgs e)
		{
			BackupFrm backupFrm = new BackupFrm();
			// The workspace is saved before the backup dialog opens. If the dialog answers Yes,
			// the forced close that follows skips saving it again.
			GuardarWorkspace();
			if (backupFrm.ShowDialog(this) == DialogResult.Yes)
			{
				this._ignorarGuardadoWorkspace = true;
				this._forzarCierre = true;
				this.Close();
			}
		}

		private void _menuOpcionEventos_Click(object sender, EventArgs e)
		{
			this.AbrirListaEventos();
		}

		private void _menuOpcionListaGrupos_Click(object sender, EventArgs e)
		{
			this.OnVistaGruposClick();
		}

		private void _accesoRapidoSucesos_Click(object sender, EventArgs e)
		{
			this.MostrarOcultarListaSucesos();
		}
		/// <summary>
		/// Draws up to two circular badges at the button's top-left corner: green for items now
		/// playing and red for failures. The red badge takes the second slot when the green one is
		/// drawn, and the top slot otherwise.
		/// </summary>
		private void _accesoRapidoSucesos_Paint(object sender, PaintEventArgs e)
		{
			if (this._contadorSucesosEnCurso > 0 || this._contadorSucesosFallados > 0)
			{
				Graphics gph = e.Graphics;
				// Each badge is a square one third of the button height. With a 51-pixel button it
				// is 17 by 17, and the second slot starts at y = 18.
				SizeF cs = new SizeF(_accesoRapidoSucesos.Height / 3f, _accesoRapidoSucesos.Height / 3f);
				Font fuente = new Font(this.Font.FontFamily, 8, this.Font.Style);
				gph.SmoothingMode = SmoothingMode.AntiAlias;
				gph.CompositingQuality = CompositingQuality.HighSpeed;
				PointF[] posiciones = new PointF[2];
				posiciones[0] = PointF.Empty; 
				posiciones[1] = new PointF(0, cs.Height + 1);

				int numeroPosicionActual = 0;
				int numeroSucesosEnCurso = _contadorSucesosEnCurso;

				if(numeroSucesosEnCurso > 0)
				{
					string codigo = Convert.ToString(numeroSucesosEnCurso);
					Brush brush = new SolidBrush(Color.FromArgb(69, 190, 47));
					SizeF tam = gph.MeasureString(codigo, fuente);
					// The text is centred in the circle. For example, a count measuring 9 by 13 in
					// a 17-pixel square starts at (4, 2).
					PointF pos = new PointF((float)((cs.Width - tam.Width) * 0.5 + posiciones[0].X), (float)((cs.Height - tam.Height) * 0.5 + posiciones[0].Y));
					RectangleF rectangulo2 = new RectangleF(pos, tam);
					RectangleF rectangulo = new RectangleF(posiciones[0], cs);
					gph.FillEllipse(brush, rectangulo);
					Color color = Color.WhiteSmoke;
					gph.DrawString(codigo, fuente, new SolidBrush(color), rectangulo2);

					numeroPosicionActual = 1;
				}

				int numeroSucesosError = this._contadorSucesosFallados;
				if(numeroSucesosError > 0)
				{
					string codigo = Convert.ToString(numeroSucesosError);
					Brush brush = new SolidBrush(DorteVik.DalvaRel.RojoClaro);
					SizeF tam = gph.MeasureString(codigo, fuente);
					PointF pos = new PointF((float)((cs.Width - tam.Width) * 0.5 + posiciones[numeroPosicionActual].X), (float)((cs.Height - tam.Height) * 0.5 + posiciones[numeroPosicionActual].Y));
					RectangleF rectangulo2 = new RectangleF(pos, tam);
					RectangleF rectangulo = new RectangleF(posiciones[numeroPosicionActual], cs);
					gph.FillEllipse(brush, rectangulo);
					Color color = Color.WhiteSmoke;
					gph.DrawString(codigo, fuente, new SolidBrush(color), rectangulo2);
				}

			}

		}

		private void _accesoRapidoVisorLogs_Click(object sender, EventArgs e)
		{
			WindowManager.Current.ToggleVisible<VisorLog>();
		}

		private void _menuOpcionConfiguradorConexDispositivos_Click(object sender, EventArgs e)
        {
			
            // When the connection dialog confirms and asks for a restart, restart mode is prepared
            // and the form is closed by force without saving the workspace.
            AoComponents.Views.ConfiguradorConexionDialog frm = new AoComponents.Views.ConfiguradorConexionDialog(
                                                                  _aipHub.DeviceControl, _aipHub.Server.Connection);
            if(frm.ShowDialog(this) == DialogResult.OK)
            {
                if (frm.RequiereReiniciar)
                {
                    Utiles.InitAppRestartMode();
                    this._ignorarGuardadoWorkspace = true;
                    this._forzarCierre = true;
                    this.Close();
                }
            }
            if(frm != null) frm.Dispose();
		}

        private void _menuOpcionConfiguradorEmisor_Click(object sender, EventArgs e)
        {
            AoComponents.Views.ConfiguradorOfflineDialog frm 
                = new AoComponents.Views.ConfiguradorOfflineDialog(
                _aipHub.DeviceControl, new AoComponents.Data.Settings.ConexionSettingsManager());
            frm.ShowDialog(this);
            if(frm != null) frm.Dispose();
        }

		private void _menuOpcionAbout_Click(object sender, EventArgs e)
		{
			var about = new AoComponents.Views.AboutDialog();
			about.ShowDialog(this);
			if (about != null) about.Dispose();
		}

		private void _menuOpcionGrabadoraSonidos_Click(object sender, EventArgs e)
		{
			AoComponents.Helpers.PlaformLauncher.LaunchSoundRecorder();
			
		}

		#endregion

		/// <summary>
		/// Activating the events view clears the failure badge, repainting only when there was
		/// something to clear.
		/// </summary>
		private void this_MdiChildActivate(object sender, EventArgs e)
		{

			if (this.ActiveMdiChild == WindowManager.Current.GetMdi<ListaSucesosRedView>())
			{
				if (this._contadorSucesosFallados > 0)
				{
					this._contadorSucesosFallados = 0;
					this._accesoRapidoSucesos.Invalidate();
				}
			}
		}

	    private void _accesoProgramacionAcciones_Click(object sender, EventArgs e)
	    {
	        // The programming list opens with a null argument, modally over this form, and is
	        // disposed afterwards.
	        Form f = DialogNavigator.Instancia().ListaProgramaciones(null);
	        f.ShowDialog(this);
	        f.Dispose();
	    }

	    private void _menuListaAsignacionesSip_Click(object sender, EventArgs e)
	    {
	        var controller = new ListaAsignacionesSipController(_aipHub.DeviceControl);
	        var window = DialogNavigator.Instancia().InflateModal(controller);
	        window.Show();
	        if(window != null) window.Dispose();
	    }

		 private void _helpToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Opens a fixed web address through WebBrowserLauncher.
			WebBrowserLauncher.Open(new Uri("https://vendor.example/es/audio-ip"));
		}

		private void _quickGuideToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try 
			{
				// The guide is looked for in a documents folder beside the data folder, that is
				// AIP/documents/AIP_GUIDE.pdf. A Win32Exception while opening it is swallowed.
				WebBrowserLauncher.Open(new Uri(Path.Combine(Path.GetDirectoryName(this.GetRutaDatos()), "documents", "AIP_GUIDE.pdf")));
			}
			catch(Win32Exception) 
			{
				// Archivo no existe, no pasa nada
			}
		}

		private void _deviceModelToolStripMenuItem_Click(object sender, EventArgs e)
		{
		    ToolStripMenuItem modelItem = (ToolStripMenuItem)sender;
            // The item's text is the model name that was added to the family submenu in
            // InitMainForm.
            WebBrowserLauncher.OpenProductPage(modelItem.Text);
		}

		#region Eventos

		private void _aoDatos_AreasRowChanged(System.Object sender, ZenteTo.ZenteToSet.AreasRowChangeEvent e)
		{
			// Only change, add and commit actions rebuild the Areas menu.
			if ((e.Action == DataRowAction.Change) || (e.Action == DataRowAction.Add) || (e.Action == DataRowAction.Commit))
			{
				CargarMenuAreas();
			}
		}

		private void _aoDatos_AreasRowDeleted(System.Object sender, ZenteTo.ZenteToSet.AreasRowChangeEvent e)
		{
		}

		private void _menuBdr_Ordenar_Click(System.Object sender, System.EventArgs e)
		{
		}

		private void _systemTray_DoubleClick(object sender, EventArgs e)
		{
			this.OnSystemTrayDoubleClick();
		}

		#endregion Eventos

		private void _menuBdrSystemTrayOpcionSalir_Click(object sender, EventArgs e)
		{
			// Restoring the window before the forced close lets any close prompt appear over a
			// visible window.
			this.OnSystemTrayDoubleClick();
			this._forzarCierre = true;
			this.Close();
		}
		
		private void _tmrUnMinuto_Tick(object sender, System.EventArgs e)
		{
			this.OnTimerUnMinutoTick();
		}

		private void this_Resize(object sender, EventArgs e)
		{
			// This handler only acts when the form is minimised.
			if(this.WindowState == FormWindowState.Minimized)
			{
				this.OnMinimizar();
			}
		}

		private void AbrirListaEventos()
		{
			// The events list opens modally over this form and is disposed when it closes.
			Form dialogo = DialogNavigator.Instancia().ListaEventos("");
			dialogo.ShowDialog(this);
			dialogo.Dispose();
		}

		#region Backgroundworker Events

        /// <summary>
        /// Runs on the worker thread. The argument array holds the DbUpgradeManager and the data
        /// path. The result of AseguraArchivoDB becomes the dialog's result, and any exception
        /// becomes false, which LocalizarYAsegurarArchivoBD treats as failure.
        /// </summary>
        private void BackgroundWorker_DoWork_AsegurarArchivoDB(object sender, DoWorkEventArgs e)
        {
            
            AppResourceManager resourceManager = new AppResourceManager();

            object[] dataObject = (object[])e.Argument;
            DbUpgradeManager dataManager = (DbUpgradeManager)dataObject[0];
            string path = (string)dataObject[1];
            
            BackgroundWorker backgroundWorker = (BackgroundWorker)sender;
            // Progress is reported at 0 before the work starts and at 100 with the "completed"
            // text after it.
            backgroundWorker.ReportProgress(0, "");
            try
            {
                e.Result = dataManager.AseguraArchivoDB(path);
                backgroundWorker.ReportProgress(100, resourceManager.GetString("common.completado"));
            }
            catch (System.Exception)
            {
                e.Result = false;
                backgroundWorker.ReportProgress(0);
            }
        }



        /// <summary>
        /// Same pattern as above: false as the result on failure.
        /// </summary>
        private void BackgroundWorker_DoWork_ActualizarArchivoDB(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker backgroundWorker = (BackgroundWorker)sender;
            object[] parametros = (object[])e.Argument;

            DbUpgradeManager upgradeManager = (DbUpgradeManager)parametros[0];
            string path = (string)parametros[1];
            // The third element is the required version that LocalizarYAsegurarArchivoBD put in
            // the argument array.
            int version = (int) parametros[2];
            
            backgroundWorker.ReportProgress(0, "");
            try
            {
                e.Result = upgradeManager.Upgrade(path, version);
                backgroundWorker.ReportProgress(100, "");
            }
            catch (System.Exception)
            {
                e.Result = false;
                backgroundWorker.ReportProgress(0);
            }
        }



        private void BackgroundWorker_DoWork_PararServicio(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker behind the closing dialog: the hub is released first, then the
            // XML appender is disposed.
            this._aipHub.Release();
            // What the log holds in its buffer goes into the day's file before the program ends.
            _xmlAppender?.Dispose();
        }
		#endregion

		private void _accesoRapidoListaTransferencias_CheckedChanged(object sender, EventArgs e)
		{
			// The button's CheckedChanged drives the property. The setter's equality check keeps
			// this from looping.
			this.MostrarListaTransferencias = _accesoRapidoListaTransferencias.Checked;
		}

		private void _accesoRapidoMonitorSonometros_Click(object sender, EventArgs e)
		{
			DialogNavigator.Instancia().MostrarMonitorSonometros();
		}

        /// <summary>
        /// Runs on a pool thread. It launches each permanent channel by its UID and continues after
        /// a failure. Two known exception types are sent to the UI thread, where the user may
        /// remove that channel; any other exception is not caught here.
        /// </summary>
        private void AsyncInitCanal(object o)
        {
            var gestor = ServiceLocator.Instancia().GestorCanalesPermanentes;
            // ToArray takes a snapshot, so a removal made from the error prompt does not change
            // the collection while it is being walked.
            var permanentes = gestor.Permanentes.ToArray();

            for (var i = 0; i < permanentes.Length; i++)
            {
                var permanente = permanentes[i];
                try
                {
                    gestor.LanzarCanalPorUID(permanente);
                }
                catch (PermanenteNoCreadoException ex)
                {
                    SyncErrorAbrirCanalPermanete(ex.Permanente);
                }
                catch (FuentesNoValidasPermanenteException ex)
                {
                    SyncErrorAbrirCanalPermanete(ex.Permanente);
                }
                
            }
        }

        private void MostrarOcultarListaSucesos()
        {
            WindowManager.Current.ToggleVisible<ListaSucesosRedView>();
        }

        /// <summary>
        /// The running count is recomputed from what the three managers report as playing, instead
        /// of counting start and end events. Example: two messages, one instant message and no
        /// events give 3. The button is only repainted when the total changes.
        /// </summary>
        private void RefrescarContadorSucesosEnCurso()
        {
            var gestorMensajes = ServiceLocator.Instancia().Resolve<IProgramadosManager>();
            var gestorEventos = ServiceLocator.Instancia().Resolve<IEventosManager>();
            var icount = ServiceLocator.Instancia().Resolve<IInstantaneosManager>();

            int dimeNumeroSucesosSonando = gestorMensajes.MensajesSonando().Length;
            dimeNumeroSucesosSonando = icount.InstantaneosSonando().Length + dimeNumeroSucesosSonando;
            dimeNumeroSucesosSonando = gestorEventos.EventosSonando().Length + dimeNumeroSucesosSonando;

            if (dimeNumeroSucesosSonando != this._contadorSucesosEnCurso)
            {
                this._contadorSucesosEnCurso = dimeNumeroSucesosSonando;
                this._accesoRapidoSucesos.Invalidate();
            }
        }

        private void OnTimerUnMinutoTick()
        {
            // Starting from seven days, each one-minute tick lowers the countdown by a minute; it
            // is refilled when it reaches zero.
            _contadorComprobacionArchivosAudio = _contadorComprobacionArchivosAudio.Subtract(new TimeSpan(0, 1, 0));
            if (_contadorComprobacionArchivosAudio <= TimeSpan.Zero)
            {
                // Reiniciar el contador a 7 días
                _contadorComprobacionArchivosAudio = new TimeSpan(7, 0, 0, 0);
            }
        }

        private void SyncErrorAbrirCanalPermanete(object o)
        {

            // Puede venir  invocado por un thread así que se ha de reentrar en el control.
            if (this.InvokeRequired)
            {
                // Invoke is synchronous, so the pool thread waits until the user answers before it
                // tries the next permanent channel.
                this.Invoke(new Action<object>(SyncErrorAbrirCanalPermanete), new object[] { o });
            }
            else
            {
                AppResourceManager arm = new AppResourceManager();
                arm.BeginPrefix("mainFrm");
                AoComponents.Model.CanalPermanente p = (AoComponents.Model.CanalPermanente)o;
                // The message is formatted with the channel's name. Answering Yes removes that
                // permanent channel by its UID.
                if (MessageBox.Show(string.Format(arm.GetString("errorAbrirCanalPermanente.text"), p.Nombre),
                    "", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                {
                    var gestor = ServiceLocator.Instancia().GestorCanalesPermanentes;
                    gestor.RemoveCanalPermanente(p.UID);

                }
            }
        }

        private void _menuVistaSensores_Click(object sender, System.EventArgs e)
        {
            // The sensors list takes IDeviceControl from ServiceLocator rather than from _aipHub,
            // and is shown through DialogNavigator.InflateModal.
            var devicesWithSensors = new DevicesWithSensorsListController(ServiceLocator.Instancia().Resolve<IDeviceControl>());
            DialogNavigator.Instancia().InflateModal(devicesWithSensors).Show();
        }
    }
}
