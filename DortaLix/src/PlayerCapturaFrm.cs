using AoComponents;
using AoComponents.Model;
using AoComponents.Services;
using AoComponents.Services.Auth;
using AoComponents.UI;
using AoComponents.UI.Legacy;
using AoComponents.Views;
using DorteVik;
using Evbeto.AIP;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace DortaLix
{
    /// <summary>
    /// Versión de PlayerDynamicLayoutForm diseñado eclusivamente para la reproducción
    /// de canales de captura.
    /// </summary>
    public class PlayerCapturaFrm : SecureForm, ICulturizable, IPlayerView
    {

        #region Miembros - Captura

        private IOutputDeviceStreamPlayer _streamPlayer;
        private IAudioStreamControl _streamControl;
        private IDeviceControl _deviceControl;
        private Boolean _fuenteAudioIniciada = false, _eventosEnganchados = false;
        private List<Panel> _ordenPaneles;
        //modalidad: -1 sin defindir, 0 Compacta, 1 Normal, 2 Normal+Media Info, 3 Normal+Todos Info
        private sbyte _modoVista = -1;
        private AoListViewDragHelper _ayudanteDragDispositivos;

        private ActionContainer _acDispositivos;


        // Regiones para los dos modos del control, calculadas en el constructor
        private static Region _regionNormal, _regionCompacta;
        private static Region _regionTodaInfo, _regionMediaInfo;
        private static Bitmap _imgBgCompacta, _imgBgNormal, _imgBgMediaInfo, _imgBgTodaInfo;
        private static Bitmap _imgMonitorizar, _imgMonitorizando;

        // posiciones conocidas de los players por canal
        private static Dictionary<Guid, Point> _dicEstadoPosiciones;

        private Boolean _autoiniciado = false;
        // último punto recibido en el manejador MouseDown, para el arrastre
        private Point _ultimoPuntoMovido;
        // indica si como mínimo una vez desde el MouseDown se ha movido el ratón al estar un botón pulsado
        private Boolean _moviendo;
        // Index de la lista de dispositivos del último en el que el ratón ha pasado sobre durante
        // la operación de drag and drop, subrayado de items en la lista de dispositivos
        private int _itIndexDragDestinoActual = -1;
        // control PlayerControl que ha entrado en espera
        private ListViewItem _itemReproduciendose;
        // flags e información de los helpers del modoEsperaListaReproduccion y el hilo de vibración
        private volatile bool _vibracionActiva;
        private Point _vibraBaseLocation;
        private volatile int _diffVibracion;
        private Label _panelEspera;
        // panel flotante con las opciones persistentes del canal de captura
        private ToolStripDropDown _popupOpcionesPermanate;
        // flag que cuando es cierto indica que el control de opciones de restauración devolvió
        // un fragmento distinto de xml de configuración por tanto el estado de los permanentes
        // ha variado y es preciso persistirlos.
        Boolean _hayCambioOpcionesPermanentes = false;
        private OpcionesPermanente _opcionesPermanenteComponent;

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="player"></param>
        public PlayerCapturaFrm(IOutputDeviceStreamPlayer player, IAudioStreamControl streamControl,
            IDeviceControl deviceControl)
            : base(false)
        {
            try
            {
                InitializeComponent();
                _streamPlayer = player;
                _streamControl = streamControl;
                _deviceControl = deviceControl;
                _modoVista = -1;

                Init();
                CambiarModoVistaNormal();
                // Se uliza menú contextual de windows solo, este control no lo tiene propio
                this.ContextMenu = new ContextMenu();
            }
            catch
            {
                // If construction fails partway, the form and its handles are released before the
                // exception is rethrown.
                base.Dispose(true);
                throw;
            }
        }

        #region Componentes
        private System.Windows.Forms.ImageList _listaImagenes;
        private System.Windows.Forms.Label _lbInfoTitulo;
        private System.Windows.Forms.Label _lbNombreCanal;
        private System.Windows.Forms.Button _btCerrar;
        private System.Windows.Forms.Button _btDescartarCanal;
        private System.Windows.Forms.Button _btOpciones;
        private System.Windows.Forms.ListView _listaDispositivos;
        private System.Windows.Forms.ColumnHeader _colMAC;
        private System.Windows.Forms.Label _lbTitulo;
        private System.ComponentModel.IContainer components;
        #endregion

        #region Propiedades

        /// <summary>
        /// Id del canal capturado asociado al player
        /// </summary>
        public virtual Guid IDCanal
        {
            get
            {
                return ((IStreamPlayer)_streamPlayer).Stream.ID;
            }
        }

        /// <summary>
        /// Indica si el reproductor esta waiting por una lista vacia o no
        /// </summary>
        public Boolean EsperandoPistas
        {
            get { return _panelEspera.Visible; }
            set { ModoEsperaListaReproduccion(value); }
        }

        #endregion


        #region Código generado por el Diseñador de Windows Forms

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PlayerCapturaFrm));
            this._listaImagenes = new System.Windows.Forms.ImageList(this.components);
            this._lbInfoTitulo = new System.Windows.Forms.Label();
            this._lbNombreCanal = new System.Windows.Forms.Label();
            this._btCerrar = new System.Windows.Forms.Button();
            this._btDescartarCanal = new System.Windows.Forms.Button();
            this._btOpciones = new System.Windows.Forms.Button();
            this._listaDispositivos = new System.Windows.Forms.ListView();
            this._colMAC = new System.Windows.Forms.ColumnHeader();
            this._lbTitulo = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // _listaImagenes
            // 
            this._listaImagenes.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_listaImagenes.ImageStream")));
            this._listaImagenes.TransparentColor = System.Drawing.Color.Transparent;
            this._listaImagenes.Images.SetKeyName(0, "opciones");
            this._listaImagenes.Images.SetKeyName(1, "dispositivos");
            // 
            // _lbInfoTitulo
            // 
            this._lbInfoTitulo.BackColor = System.Drawing.Color.Transparent;
            this._lbInfoTitulo.Location = new System.Drawing.Point(10, 57);
            this._lbInfoTitulo.Name = "_lbInfoTitulo";
            this._lbInfoTitulo.Size = new System.Drawing.Size(230, 14);
            this._lbInfoTitulo.TabIndex = 0;
            this._lbInfoTitulo.Text = "label1";
            // 
            // _lbNombreCanal
            // 
            this._lbNombreCanal.BackColor = System.Drawing.Color.Transparent;
            this._lbNombreCanal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lbNombreCanal.ForeColor = System.Drawing.Color.White;
            this._lbNombreCanal.Location = new System.Drawing.Point(11, 13);
            this._lbNombreCanal.Name = "_lbNombreCanal";
            this._lbNombreCanal.Size = new System.Drawing.Size(183, 17);
            this._lbNombreCanal.TabIndex = 27;
            this._lbNombreCanal.Text = "_NOMBRE_DEL_CANAL_";
            this._lbNombreCanal.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _btCerrar
            // 
            this._btCerrar.BackColor = System.Drawing.Color.Transparent;
            this._btCerrar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_btCerrar.BackgroundImage")));
            this._btCerrar.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this._btCerrar.FlatAppearance.BorderSize = 0;
            this._btCerrar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btCerrar.Location = new System.Drawing.Point(225, 13);
            this._btCerrar.Name = "_btCerrar";
            this._btCerrar.Size = new System.Drawing.Size(26, 17);
            this._btCerrar.TabIndex = 32;
            this._btCerrar.UseVisualStyleBackColor = false;
            // 
            // _btDescartarCanal
            // 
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
            // 
            // _btOpciones
            // 
            this._btOpciones.BackColor = System.Drawing.Color.Transparent;
            this._btOpciones.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this._btOpciones.FlatAppearance.BorderSize = 0;
            this._btOpciones.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btOpciones.ImageKey = "opciones";
            this._btOpciones.ImageList = this._listaImagenes;
            this._btOpciones.Location = new System.Drawing.Point(246, 37);
            this._btOpciones.Name = "_btOpciones";
            this._btOpciones.Size = new System.Drawing.Size(33, 33);
            this._btOpciones.TabIndex = 34;
            this._btOpciones.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this._btOpciones.UseVisualStyleBackColor = false;
            // 
            // _listaDispositivos
            // 
            this._listaDispositivos.AllowDrop = true;
            this._listaDispositivos.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._listaDispositivos.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._colMAC});
            this._listaDispositivos.FullRowSelect = true;
            this._listaDispositivos.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this._listaDispositivos.HideSelection = false;
            this._listaDispositivos.Location = new System.Drawing.Point(10, 76);
            this._listaDispositivos.Name = "_listaDispositivos";
            this._listaDispositivos.Size = new System.Drawing.Size(269, 141);
            this._listaDispositivos.TabIndex = 41;
            this._listaDispositivos.UseCompatibleStateImageBehavior = false;
            this._listaDispositivos.View = System.Windows.Forms.View.Details;
            // 
            // _colMAC
            // 
            this._colMAC.Text = "MAC";
            this._colMAC.Width = 175;
            // 
            // _lbTitulo
            // 
            this._lbTitulo.BackColor = System.Drawing.Color.Transparent;
            this._lbTitulo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lbTitulo.Location = new System.Drawing.Point(10, 37);
            this._lbTitulo.Name = "_lbTitulo";
            this._lbTitulo.Size = new System.Drawing.Size(230, 14);
            this._lbTitulo.TabIndex = 42;
            this._lbTitulo.Text = "_CAPTURANDO_SALIDA_AUDIO_";
            // 
            // PlayerCapturaFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = Type.GetType("Mono.Runtime") != null ? System.Windows.Forms.AutoScaleMode.None : System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = new System.Drawing.Size(286, 537);
            this.Controls.Add(this._lbTitulo);
            this.Controls.Add(this._listaDispositivos);
            this.Controls.Add(this._btOpciones);
            this.Controls.Add(this._btDescartarCanal);
            this.Controls.Add(this._btCerrar);
            this.Controls.Add(this._lbNombreCanal);
            this.Controls.Add(this._lbInfoTitulo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "PlayerCapturaFrm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "PlayerCapturaFrm";
            this.ResumeLayout(false);

        }
        #endregion

        #region Init

        ///<Descripción>Inicialización del control</Descripción>
        private void Init()
        {
            EsModoEstricto = false;

            // The map is static and shared by all players, and it is never cleared by disposing a
            // form.
            if (_dicEstadoPosiciones == null)
            {
                _dicEstadoPosiciones = new Dictionary<Guid, Point>();
            }
            // Obtenemos el nombre del canal
            Text = _streamPlayer.Stream.Name;
            _lbNombreCanal.Text = Text;

            DoubleBuffered = true;
            AllowDrop = true;

            // Panel de espera de pistas, oculto por defecto
            _panelEspera = new Label();
            _panelEspera.Visible = false;

            // Cargamos toda la geometría para los modos del control
            CargarRegionesPintado();

            // Inicializamos flag de "arrastre del formulario"
            _moviendo = false;

            // Obtenemos la ultima posición conocida del player
            _ultimoPuntoMovido = Location;

            // Inicialización del componente de ayuda para el drag&drop de items de la lista 
            // de dispositivos
            _itIndexDragDestinoActual = -1;
            _ayudanteDragDispositivos = new AoListViewDragHelper(_listaDispositivos);
            _ayudanteDragDispositivos.NuevoTipo(typeof(System.Windows.Forms.ListViewItem),
                (Bitmap)Interop.GetShell32Icon(229).ToBitmap());

            //
            // _popupOpcionesPermanate
            // 
            this._popupOpcionesPermanate = new ToolStripDropDown();
            this._popupOpcionesPermanate.Margin = Padding.Empty;
            this._popupOpcionesPermanate.Padding = Padding.Empty;
            // 
            // _opcionesPermanenteComponent
            // 
            _opcionesPermanenteComponent = new OpcionesPermanente();
            ToolStripControlHost cp = new ToolStripControlHost(_opcionesPermanenteComponent);
            cp.Margin = Padding.Empty;
            cp.Padding = Padding.Empty;
            _popupOpcionesPermanate.Items.Add(cp);
            this._popupOpcionesPermanate.Closed += new ToolStripDropDownClosedEventHandler(this._popupOpcionesPermanate_Closed);
            this._popupOpcionesPermanate.Opening += new System.ComponentModel.CancelEventHandler(this._popupOpcionesPermanate_Opening);
            _opcionesPermanenteComponent.CambioConfiguracion +=new EventHandler(_opcionesPermanenteComponent_CambioConfiguracion);
            _opcionesPermanenteComponent.PermanenteChanging += _opcionesPermanenteComponent_PermanenteChanging;
            //--
            AppResourceManager r = new AppResourceManager();

            SuspendLayout();

            // ContenedorAcciones dispositivos
            Font fuenteConfigurada = new Font(Font.FontFamily, 14);
            _acDispositivos = new ActionContainer();
            // The designer bounds are saved before the list is docked inside the container, and
            // then given to the container, so the container takes the list's place.
            Rectangle boundsDispositivos = _listaDispositivos.Bounds;
            _acDispositivos.ControlesContenidos.Add(_listaDispositivos);
            _listaDispositivos.Dock = DockStyle.Fill;
            _acDispositivos.Titulo = "Dispositivos";
            _acDispositivos.AccionDesplegar = ActionContainerDespliegue.Izquierda;
            _acDispositivos.TituloFuente = fuenteConfigurada;
            _acDispositivos.TituloCustomBackground = true;
            _acDispositivos.TituloColor = Color.WhiteSmoke;
            // The container starts folded. Unfolding it raises DesplegadoCambio, which swaps
            // between the normal and compact region.
            _acDispositivos.Desplegado = false;
            _acDispositivos.ImagenBotonIzquierdo = _listaImagenes.Images["dispositivos"];
            _acDispositivos.BotonIzquierdoColorFondo = Color.FromArgb(147, 146, 146);
            _acDispositivos.BotonDerechoVisible = false;
            _acDispositivos.BackColor = Color.Transparent;
            _acDispositivos.PintarFondoCabecera
                += new PaintEventHandler(ActionContainer_PintaFondoCabecera);
            _acDispositivos.DesplegadoCambio
                += new EventHandler(ActionContainer_DesplegadoCambio);
            _acDispositivos.AccionIzquierdaClick
                += new EventHandler(this._acDispositivos_AccionIzquierdaClick);
            Controls.Add(_acDispositivos);
            _acDispositivos.Bounds = boundsDispositivos;


            // Mostramos el player según la posición del anterior cerrado, o donde lo han dejado
            Guid idTmp = IDCanal;
            // On the first open of a channel in this process, the permanent-channel position is
            // used if one exists; otherwise the current Location is used. Later opens always take
            // the position from the static map instead.
            if (!_dicEstadoPosiciones.ContainsKey(idTmp))
            {
                CanalPermanente perm = ServiceLocator.Instancia().GestorCanalesPermanentes[IDCanal];
                Point location = Location;
                if (perm != null)
                {
                    location = perm.PosicionFormulario;
                    Location = location;
                }
                _dicEstadoPosiciones.Add(IDCanal, location);
            }
            else
            {
                Point posicion = _dicEstadoPosiciones[IDCanal];
                Location = posicion;

            }

            ResumeLayout();

            // Enganchar manejadores de eventos
            EngancharManejadores();

            // Textos del idioma actual
            CargarIdiomaActual();

            _lbInfoTitulo.Text = "";


        }

        /// <summary>
        /// Enganchar manejadores del player
        /// </summary>
        private void EngancharManejadores()
        {
            this.FormClosing += new FormClosingEventHandler(this_FormClosing);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this_MouseUp);
            _lbNombreCanal.MouseDown += new System.Windows.Forms.MouseEventHandler(this_MouseDown);
            _lbNombreCanal.MouseMove += new System.Windows.Forms.MouseEventHandler(this_MouseMove);
            _lbNombreCanal.MouseUp += new System.Windows.Forms.MouseEventHandler(this_MouseUp);
            _lbInfoTitulo.MouseDown += new System.Windows.Forms.MouseEventHandler(this_MouseDown);
            _lbInfoTitulo.MouseMove += new System.Windows.Forms.MouseEventHandler(this_MouseMove);
            _lbInfoTitulo.MouseUp += new System.Windows.Forms.MouseEventHandler(this_MouseUp);
            this.DragEnter += new DragEventHandler(this_DragEnter);
            this.Load += new System.EventHandler(this_Load);

            // The SuperChanged subscription is made outside the guarded block, but it is only
            // removed when the block is unhooked. It is released together with the core events.
            AoComponents.ServiceLocator.Instancia().Resolve<IAuthService>().SuperChanged += new EventHandler(authService_SuperChanged);

            // botones
            _btOpciones.Click += new System.EventHandler(this._btOpciones_Click);
            _btDescartarCanal.Click += new System.EventHandler(this._btDescartarCanal_Click);
            _btCerrar.Click += new System.EventHandler(this._btCerrar_Click);

            // lista de dispositivos
            this._listaDispositivos.ItemSelectionChanged += new ListViewItemSelectionChangedEventHandler(_listaDispositivos_ItemSelectionChanged);
            this._listaDispositivos.DragDrop += new DragEventHandler(_listaDispositivos_DragDrop);
            this._listaDispositivos.DragOver += new DragEventHandler(_listaDispositivos_DragOver);

            // eventos de flujo de audio
            EngancharEventosAoCore();
        }

        /// <summary>
        /// Registra manejadores de eventos de aoCore. Puede ocurrir que el player se cree con la página
        /// quieta (y las LPs sin streams que reproducir), en este caso los eventos se enganchan aquí. Si la
        /// creación del player sucede por eventos de flujo de audio también se llama aquí para asegurarse
        /// </summary>
        private void EngancharEventosAoCore()
        {
            // The flag makes hooking idempotent, so a second call does not register the handlers
            // twice, and unhooking runs only once.
            if (!_eventosEnganchados)
            {
                _streamPlayer.Destroyed += new EventHandler(_streamPlayer_Destroyed);
                _deviceControl.DeviceDisconnected += new DeviceEventHandler(_dorteVik_DispositivoDesconectado);
                _streamControl.DeviceJoinedStream += new DeviceStreamEventHandler(_dorteVik_DispositivoAsignado);
                _streamControl.DeviceLeftStream += new DeviceStreamEventHandler(_dorteVik_DispositivoLiberado);
                _eventosEnganchados = true;
            }
        }

        /// <summary>
        /// Cargar mapas de bits y regiones asociados al skin del player dispuestos en la aplicación
        /// </summary>
        private void CargarRegionesPintado()
        {

            Assembly ac = Assembly.GetExecutingAssembly();
            //-cargar mapa de bits
            string nombreApp = this.GetType().Name;
            // Regions and background bitmaps are static and built only once. The first pixel gives
            // the transparent colour, and 50 is passed to Utiles.getRegion with it. Later
            // instances only clone the region.
            if (_regionCompacta == null)
            {
                _imgBgCompacta = new Bitmap(ac.GetManifestResourceStream("r_colapsado.png"));
                Color colorTransparente = _imgBgCompacta.GetPixel(0, 0);
                _regionCompacta = Utiles.getRegion(_imgBgCompacta, colorTransparente, 50);
            }
            if (_regionNormal == null)
            {
                _imgBgNormal = new Bitmap(ac.GetManifestResourceStream("r_online_normal.png"));
                Color colorTransparente = _imgBgNormal.GetPixel(0, 0);
                _regionNormal = Utiles.getRegion(_imgBgNormal, colorTransparente, 50);
            }

        }

        #endregion

        #region Funcionaliad externalizable GUI

        /// <summary>
        /// Cierra el PlayerControl
        /// </summary>
        private void OnCerrar()
        {
            Close();
        }

        /// <summary>
        /// Despliega o contrae el ContenedorAcciones de opciones del canal segun el estado
        /// anterior
        /// </summary>
        private void OnOpcionesClick()
        {
            _popupOpcionesPermanate.Show(_btOpciones, new Point(0,_btOpciones.Height));
        }

        /// <summary>
        /// Invoca al dialogo de asignación manual de dispositivos, aplicando los resultados
        /// de la operación
        /// </summary>
        private void EditarDispositivosPorDialogo()
        {
            IEditorDispositivosDestinoView editor = ServiceLocator.Instancia().Resolve<IDialogNavigator>().EditorDispositivosDestino();
            editor.SoloConectados = true;
            editor.SoloReproductores = true;
            editor.Titulo = _lbNombreCanal.Text;
            List<string> asignados = new List<string>();
            // The list is read from the core rather than from the ListView, so the dialog starts
            // from the actual server state.
            foreach (IDevice dev in _streamControl.GetDevicesJoinedToStream(IDCanal))
            {
                asignados.Add(dev.MAC);
            }
            editor.MacsSeleccionadas = asignados.ToArray();
            DialogResult resultado = editor.ShowDialog();
            if (DialogResult.OK == resultado)
            {
                // Para los agregados
                foreach (string nuevoMAC in Utiles.ItemsAdded(asignados, editor.MacsSeleccionadas))
                {
                    _streamControl.JoinToAudioStream(nuevoMAC, IDCanal);
                }

                // Para los eliminados
                foreach (string unfollowMAC in Utiles.ItemsRemoved(asignados, editor.MacsSeleccionadas))
                {
                    // The release needs only the MAC, which suggests the core finds the device's
                    // current stream by itself.
                    _streamControl.ReleaseFromAudioStream(unfollowMAC);
                }

                // en ambos casos se expande el editor de los dispositivos para que el operador
                // visualice los cambios actuales.
                _acDispositivos.Desplegado = true;
            }

        }

        /// <summary>
        /// Con la seleccion actual de dispositivos saca al o los dispositivos seleccionados de la lista,
        /// retirán el reproductor/PC del canal
        /// </summary>
        private void LiberarDispositivosSeleccionados()
        {
            if (_listaDispositivos.SelectedItems.Count > 0)
            {
                // Only the first selected row is released, even when several rows are selected.
                string mac=(string)_listaDispositivos.SelectedItems[0].Tag;
                try
                {
                    _streamControl.ReleaseFromAudioStream(mac);
                }
                catch (DeviceNotFoundException)
                {
                    MessageBox.Show(new AppResourceManager().GetString("PlayerFrm.MessageBox.errorDispositivoNoLiberado.text"),
                        _lbNombreCanal.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                
            }
        }

        /// <summary>
        /// Consulta el gestor de dortaLix para comprobar si el canal actual es permanente,
        /// modificando los valores del control interno de usuario para reflejar el estado.
        /// </summary>
        private void ActualizarComponenteCanalPermanente()
        {
            CanalPermanente cp = ServiceLocator.Instancia().GestorCanalesPermanentes[IDCanal];
            if (cp != null)
            {
                _opcionesPermanenteComponent.Permanente = true;
                _opcionesPermanenteComponent.ResturarDispositivos = cp.RestaurarDispositivos;
                _opcionesPermanenteComponent.ResturarReproduccion = cp.RestaurarReproduccion;
            }
            else
            {
                // When the channel is not permanent, the restore checkboxes keep their last
                // values.
                _opcionesPermanenteComponent.Permanente = false;
            }

        }

        #endregion

        #region Manejadores de eventos GUI/Desktop

        /// <summary>
        /// Despliega los controles de opciones del canal
        /// </summary>
        private void _btOpciones_Click(object sender, EventArgs e)
        {
            OnOpcionesClick();
        }

        /// <summary>
        /// Descarta el canal borrándolo del repositorio de canales
        /// </summary>
        private void _btDescartarCanal_Click(object sender, EventArgs e)
        {
            // The channel is deleted only after PruebaAcceso succeeds. The window closes later
            // through the Destroyed event if the stream is removed.
            if (PruebaAcceso())
            {
                ServiceLocator.Instancia().RepositorioCanales.Borrar(IDCanal);
            }
        }

        /// <summary>
        /// Evento: asignado dispositivo a stream recibido desde el core
        /// </summary>
        private void _dorteVik_DispositivoAsignado(object sender, DeviceStreamEventArgs e)
        {
            // The filter uses the device's current stream type, not e.Stream. When a
            // console-output device joins another channel, its row is removed here because a
            // device can belong to only one stream.
            if (e.Device.CurrentStream.Type == StreamType.BackgroundMusic)
            {
                Guid idCanal = e.Stream.ID;
                // Si el dispositivo es mío
                if (_streamPlayer.Stream.ID == idCanal)
                {
                    // Actualizar la lista de dispositivos
                    RefrescarListaDispositivos();
                }
                else
                {
                    // Si es de otro canal en la lista
                    BuscarBorrarDispositivo(e.Device.MAC);
                }
            }
        }

        /// <summary>
        /// Evento: liberado dispositivo de stream recibido desde el core
        /// </summary>
        private void _dorteVik_DispositivoLiberado(object sender, DeviceStreamEventArgs e)
        {
            Guid idCanal = _streamPlayer.Stream.ID;
            if (e.Stream.ID == idCanal)
            {
                RefrescarListaDispositivos();
            }
        }

        /// <summary>
        /// Evento de desconexion de dispositivos
        /// </summary>
        private void _dorteVik_DispositivoDesconectado(object sender, DeviceEventArgs e)
        {
            // Matching here is by StreamNumber, unlike the join and leave handlers, which compare
            // stream IDs.
            if (e.Device.IsPlayingStream && e.Device.CurrentStream.StreamNumber == _streamPlayer.Stream.StreamNumber)
            {
                RefrescarListaDispositivos();

            }
        }

        /// <summary>
        /// Evento: el stream asociado al player ha sido eliminado del servidor. El player ha de
        /// desaparecer
        /// </summary>
        private void _streamPlayer_Destroyed(object sender, EventArgs e)
        {
            // The entry is removed before closing so that a new stream reusing this ID does not
            // inherit the old position. Closing by the button keeps the entry.
            Guid idTmp = IDCanal;
            _dicEstadoPosiciones.Remove(idTmp);
            OnCerrar();
        }

        /// <summary>
        /// Maneja la selección de la lista de dispositivos
        /// </summary>
        private void _listaDispositivos_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            OnDispositivoSeleccionadoCambio();
        }

        /// <summary>
        /// esringir comportamiento de una operación drag&drop sobre la lista de dispositivos destino
        /// </summary>
        private void _listaDispositivos_DragOver(object sender, DragEventArgs e)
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

        /// <summary>
        /// Recibir drop de la lista de dispositivos destino
        /// </summary>
        private void _listaDispositivos_DragDrop(object sender, DragEventArgs e)
        {
            // A drop is accepted only for IDevice data, which matches the Link effect set in
            // DragOver. The list then refreshes through the DeviceJoinedStream event, not here.
            IDevice objData = (IDevice)e.Data.GetData(typeof(IDevice));
            if (objData != null)
            {
                AsignarDispositivo(objData);
            }
        }

        /// <summary>
        /// Acciones a realizar cuando se cierra el formurario el player
        /// </summary>
        private void this_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Desenganchamos a AIPCore
            DesengancharEventosAoCore();
            // Closing is never vetoed. The core events are unhooked first, so no device event
            // reaches a form that is being destroyed.
            e.Cancel = false;
        }

        /// <summary>
        /// Cuando el control carga
        /// </summary>
        void this_Load(object sender, EventArgs e)
        {
            // The output device name is set on Load and replaces the empty text left by Init.
            _lbInfoTitulo.Text = _streamPlayer.SoundOutputDevice.Name;
            RefrescarListaDispositivos();
            CambiarModoVistaCompacta();

        }

        ///<Descripción>Maneja la pulsación del botón cerrar</Descripción>
        private void _btCerrar_Click(object sender, EventArgs e)
        {
            OnCerrar();
        }

        /// <summary>
        /// Comienza el proceso de arrastre 
        /// </summary>
        private void this_MouseDown(object sender, MouseEventArgs e)
        {
            _ultimoPuntoMovido = new Point(e.X, e.Y);
            _moviendo = true;
        }

        /// <summary>
        /// Arrastrando, actualiza posicion
        /// </summary>
        private void this_MouseMove(object sender, MouseEventArgs e)
        {
            if (_moviendo && e.Button == MouseButtons.Left)
            {
                // e.X and e.Y are relative to the control that raised the event. The name and info
                // labels share this handler, but their offsets are taken as if they were form
                // coordinates. Each move adds the cursor shift since MouseDown to Left and Top.
                // Example: pressing at 10 and moving to 15 shifts the form 5 px.
                int diffLeft = Left - _ultimoPuntoMovido.X;
                Left = e.X + diffLeft;
                int diffTop = Top - _ultimoPuntoMovido.Y;
                Top = e.Y + diffTop;
            }
        }

        /// <summary>
        /// Termina la operación de arrastre guardando la posición actual del formulario
        /// </summary>
        void this_MouseUp(object sender, MouseEventArgs e)
        {
            if (_moviendo)
            {
                // The position is stored per channel in a static map, so a player reopened for the
                // same channel in this process appears where this one was left.
                _dicEstadoPosiciones[IDCanal] = Location;

                // The stored form position is only written when the popup shows the channel as
                // permanent and the manager still has an entry for it.
                if (_opcionesPermanenteComponent.Permanente)
                {
                    CanalPermanente cp = ServiceLocator.Instancia().GestorCanalesPermanentes[IDCanal];
                    if (cp != null)
                    {
                        cp.PosicionFormulario = Location;
                        ServiceLocator.Instancia().GestorCanalesPermanentes.ModificarCanalPermanente(IDCanal, cp);
                    }
                }
                _moviendo = false;
            }
        }

        /// <summary>
        /// Recibe el foco al arrastrar un objeto sobre el control, y reacciona a ello para la
        /// operación de DragAndDrop de dispositivos
        /// </summary>
        private void this_DragEnter(object sender, DragEventArgs e)
        {
            // Acepta los IDevice, para usar en Drag&drop
            if (e.Data.GetDataPresent(typeof(IDevice)))
            {
                // Unfolding the container on DragEnter makes the device list visible and able to
                // take the drop.
                _acDispositivos.Desplegado = true;
            }
        }

        /// <summary>
        /// Recibe evento de este componente interno al principio de cambio de configuración
        /// de las opciones de restauración para impedir la operación si el canal pertenece a
        /// un multicanal.
        /// </summary>
        private void _opcionesPermanenteComponent_PermanenteChanging(object sender, CancelEventArgs e)
        {
            bool nuevoEstado=_opcionesPermanenteComponent.Permanente;
            IProgramacionesService ps = ServiceLocator.Instancia().Resolve<IProgramacionesService>();
            // This veto only applies when the permanent flag is being cleared while the channel
            // belongs to an action.
            if (System.Threading.Tasks.Task.Run(() => ps.EsCanalDeAccion(this.IDCanal)).Result && nuevoEstado == true)
            {
                AppResourceManager rm=new AppResourceManager();
                e.Cancel = true;
                MessageBox.Show(rm.GetString("playerfrm.message.canalpermanenteasociado.text"),
                    rm.GetString("playerfrm.message.canalpermanenteasociado.title"),
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk); 
            }
        }

        /// <summary>
        /// Recibe evento de este componente interno que marca la operación de cambio de
        /// configuración de persistenvia para que sea sometida a la operación de apply.
        /// </summary>
        private void _opcionesPermanenteComponent_CambioConfiguracion(object sender, EventArgs e)
        {
            _hayCambioOpcionesPermanentes = true;
        }

        /// <summary>
        /// Evento recibido del popup con información de configuración de permanencia
        /// </summary>
        private void _popupOpcionesPermanate_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            // Si hubo cambios en las opciones de restauración aplicarlas
            if (_hayCambioOpcionesPermanentes)
            {
                // The flag is cleared first, so a popup that is closed again without changes is
                // not written to storage again.
                _hayCambioOpcionesPermanentes = false;
                OpcionesPermanente opcPer = _opcionesPermanenteComponent;
                IGestorCanalesPermanentes gcp=ServiceLocator.Instancia().GestorCanalesPermanentes;
                CanalPermanente perm = gcp[_streamPlayer.Stream.ID];

                // When the popup is closed, its state is reconciled with the manager. A checked
                // box with no entry adds one, a checked box with an existing entry updates it, and
                // an unchecked box removes any existing entry.
                if (opcPer.Permanente)
                {
                    if (perm == null)
                    {
                        // faltaba, añadir
                        gcp.AddCanalPermanente(_streamPlayer, Location, opcPer.ResturarReproduccion, opcPer.ResturarDispositivos);
                    }
                    else
                    {
                        // existia, modificar
                        perm.Autoinicio = true;
                        perm.RestaurarReproduccion = opcPer.ResturarReproduccion;
                        perm.RestaurarDispositivos = opcPer.ResturarDispositivos;
                        gcp.ModificarCanalPermanente(perm.UID, perm);
                    }
                }
                else
                {
                    if (perm != null)
                    {
                        // existia, eliminar
                        gcp.RemoveCanalPermanente(perm.UID);
                    }
                }
            }

        }

        /// <summary>
        /// Evento recibido del popup con información de configuración de permanencia
        /// </summary>
        private void _popupOpcionesPermanate_Opening(object sender, CancelEventArgs e)
        {
            // The component is refreshed from the manager each time the popup opens. An edit that
            // was never applied is therefore dropped.
            ActualizarComponenteCanalPermanente();
        }

        /// <summary>
        /// Evento recibido de la cabecera del ActionContainer de dispositivos para pintado
        /// personalizado
        /// </summary>
        private void ActionContainer_PintaFondoCabecera(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle rect = e.ClipRectangle;
            LinearGradientBrush brush = new LinearGradientBrush(rect, DalvaRel.FrenteGrisOscuro,
                DalvaRel.FrenteGrisClaro, 0f);
            g.FillRectangle(brush, rect);
        }

        /// <summary>
        /// Evento recibido de los contenedores de acciones cuando su despliegue cambia, para
        /// recalcular la región del control y adaptarla al estado nuevo.
        /// </summary>
        private void ActionContainer_DesplegadoCambio(object sender, EventArgs e)
        {

            AjustarRegionControlesDesplegados();
            // deshabilitar el botón de acción derecho
            ActionContainer ac = (ActionContainer)sender;
            if (ac == _acDispositivos)
            {
                // The right action, release, is enabled only while the list is unfolded and a row
                // is selected.
                _acDispositivos.BotonDerechoEnabled = ((_acDispositivos.Desplegado) && (_listaDispositivos.SelectedItems.Count > 0)) ? true : false;
            }
        }

        /// <summary>
        /// Ajusta el tamaño de la región de la ventana según el estado de despliegue de los contenedores
        /// de acciones y su tipo de despliegue
        /// </summary>
        private void AjustarRegionControlesDesplegados()
        {
            if ((_acDispositivos.Desplegado))
            {
                CambiarModoVistaNormal();
            }
            else
            {
                CambiarModoVistaCompacta();
            }
        }

        /// <summary>
        /// Evento recibido del contenedor de acciones de dispositivos al pulsar en la accion izquierda
        /// del mismo
        /// </summary>
        private void _acDispositivos_AccionIzquierdaClick(object sender, EventArgs e)
        {
            this.EditarDispositivosPorDialogo();
        }

        /// <summary>
        /// Evento recibido del contenedor de acciones de dispositivos al pulsar en la accion derecha
        /// del mismo
        /// </summary>
        private void _acDispositivos_AccionDerechaClick(object sender, EventArgs e)
        {
            this.LiberarDispositivosSeleccionados();
        }



        /// <summary>
        /// Evento recibido del servicio de autenticación cuando cambia el permiso de super usuario.
        /// Si el permiso se ha perdido, se vuelve a la vista compacta del control.
        /// </summary>
        void authService_SuperChanged(object sender, EventArgs e)
        {

            // Losing super-user rights always folds the window back to compact view. Gaining them
            // changes nothing.
            if (!AoComponents.ServiceLocator.Instancia().Resolve<IAuthService>().Super)
            {
                CambiarModoVistaCompacta();
            }
        }
        #endregion


        #region Administración de la vista del player
        /// <summary>
        /// Cambiar a modo de vista compacta
        /// </summary>
        private void CambiarModoVistaCompacta()
        {
            // _modoVista starts at -1, and the constructor forces normal mode before Load switches
            // to compact. The guard skips work when the mode is already set.
            if (_modoVista != 0)
            {
                SuspendLayout();

                Region _r = new Region();
                // The region is cloned because the form takes ownership of the Region it is given,
                // while the static original must stay alive for other players.
                Region _r2 = _regionCompacta.Clone();
                this.Region = _r2;
                BackgroundImage = _imgBgCompacta;
                // The form size follows the background bitmap of the current mode, so the region
                // and the size change together.
                AjustarDimensionesImagenFondo();

                _modoVista = 0;
                ResumeLayout();
            }
        }

        /// <summary>
        /// Cambiar a modo de vista normal
        /// </summary>
        private void CambiarModoVistaNormal()
        {
            if (_modoVista != 1)
            {
                SuspendLayout();

                Region _r = new Region();
                Region _r2 = _regionNormal.Clone();
                this.Region = _r2;
                BackgroundImage = _imgBgNormal;
                AjustarDimensionesImagenFondo();

                _modoVista = 1;

                ResumeLayout();
            }
        }
        #endregion


        #region Funcionalidades del Player

        /// <summary>
        /// Consulta los dispositivos conectados al stream actual e invoca a la función
        /// de refresco con ellos
        /// </summary>
        private void RefrescarListaDispositivos()
        {
            _listaDispositivos.BeginUpdate();
            // The list is rebuilt in full from the core on each event. Selection is lost, and the
            // release button state is updated through ItemSelectionChanged.
            _listaDispositivos.Items.Clear();
            foreach (IDevice disp in _streamControl.GetDevicesJoinedToStream(IDCanal))
            {
                ListViewItem lvi = new ListViewItem(disp.Name);
                lvi.Tag = disp.MAC;
                _listaDispositivos.Items.Add(lvi);
            }
            _listaDispositivos.EndUpdate();
        }
        #endregion
        #region Funcionalidad GUI del Player

        /// <summary>
        /// Comportamiento a realizar cuando cambia el item seleccionado en la lista de dispositivos
        /// </summary>
        protected void OnDispositivoSeleccionadoCambio()
        {
            _acDispositivos.BotonDerechoEnabled = (_listaDispositivos.SelectedItems.Count > 0) ? true : false;
        }

        /// <summary>
        /// Ajusta el tamaño del control al mapa de bits disponible para fondo
        /// </summary>
        protected void AjustarDimensionesImagenFondo()
        {
            Size _s = new Size(this.BackgroundImage.Width, this.BackgroundImage.Height);
            Size = _s;
        }

        /// <summary>
        /// Poner el player en modo de espera de pistas entrantes a su lista de reproducción 
        /// </summary>
        protected void ModoEsperaListaReproduccion(Boolean estado)
        {
            if (_panelEspera.Visible != estado)
            {
                _panelEspera.Visible = estado;
            }
        }

        /// <summary>
        /// Asigna un dispositivo al stream actualmente visualizado
        /// </summary>
        protected void AsignarDispositivo(IDevice disp)
        {
            _streamControl.JoinToAudioStream(disp.MAC, IDCanal);
        }

        /// <summary>
        /// Desenganchar evento de aoCore para liberar memoria
        /// </summary>
        protected void DesengancharEventosAoCore()
        {
            if (_eventosEnganchados)
            {
                _streamPlayer.Destroyed -= new EventHandler(_streamPlayer_Destroyed);
                _deviceControl.DeviceDisconnected -= new DeviceEventHandler(_dorteVik_DispositivoDesconectado);
                _streamControl.DeviceJoinedStream -= new DeviceStreamEventHandler(_dorteVik_DispositivoAsignado);
                _streamControl.DeviceLeftStream -= new DeviceStreamEventHandler(_dorteVik_DispositivoLiberado);
                // This has to stay paired with the subscription in EngancharManejadores, or the
                // service keeps this form reachable.
                AoComponents.ServiceLocator.Instancia().Resolve<IAuthService>().SuperChanged -= new EventHandler(authService_SuperChanged);
                _eventosEnganchados = false;
            }
        }
        #endregion

        /// <summary>
        /// Método de servicio para iniciar el hilo de vibración del componente en la pantalla.
        /// el método de creacion del hilo exige que el método ha invocar no sea un método de instancia
        /// por tanto hemos de seleccionar la instancia del player como un parámetro, obteniendo
        /// y ejecutando el método desde esa instancia
        /// </summary>
        /// <param name="so"></param>
        protected static void HiloVibracion(object so)
        {
            // The loop runs for i = 5 down to 0, six steps in all. The offset alternates -2, +2,
            // -2, +2, -2, +2 around the base location. A final step with offset 0 then puts the
            // form back exactly at the base location.
            int i = 5;
            int inc = 2;
            PlayerCapturaFrm playCtrl = (PlayerCapturaFrm)so;
            // This is set on the pool thread, so Resaltar can start a second vibration in the
            // short gap before the flag turns true.
            playCtrl._vibracionActiva = true;
            do
            {
                inc = -inc;
                playCtrl._diffVibracion = inc;
                i--;
                // Usamos invoke porque hay que realizar una operación no segura con hilos multiples
                playCtrl.VibracionInvoke();
                Thread.Sleep(50);
            } while (i >= 0);
            // Zero is the signal for VibracionInvoke to restore Location instead of adding an
            // offset, so it has to be set before the last call.
            playCtrl._diffVibracion = 0;
            playCtrl.VibracionInvoke();
            playCtrl._vibracionActiva = false;

        }

        /// <summary>
        /// Método de sincronización con el thread principal. Es el ejecutado por los threads 
        /// múltiples del  método de vibración
        /// </summary>
        protected void VibracionInvoke()
        {
            if (InvokeRequired)
            {
                // Invoke blocks the pool thread until the UI thread has moved the form, so each 50
                // ms step is applied before the next offset is set. If the UI thread waits on the
                // vibration thread, this call deadlocks.
                this.Invoke(new MethodInvoker(VibracionInvoke));
            }
            else
            {
                if (_diffVibracion != 0)
                {
                    // The same offset is added to both axes, so the form moves diagonally. The
                    // movement is always relative to the location saved in Resaltar, so a drag
                    // during the vibration is overwritten.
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
        /// Busca y borra un dispositivo por su MAC
        /// </summary>
        protected void BuscarBorrarDispositivo(String mac)
        {
            ListViewItem itemABorrar = null;
            foreach (ListViewItem item in _listaDispositivos.Items)
            {
                // The comparison is an exact ordinal match with the MAC string stored in Tag by
                // RefrescarListaDispositivos.
                if ((String)item.Tag == mac)
                {
                    itemABorrar = item;
                    break;
                }
            }
            if (itemABorrar != null)
            {
                _listaDispositivos.BeginUpdate();
                _listaDispositivos.Items.Remove(itemABorrar);
                _listaDispositivos.EndUpdate();
            }
        }

        /// <summary>
        /// Incluir un método para pasar el listado de MACs asociados a este PLayer al filtro de la base
        /// de datos puesto en modo QBE
        /// </summary>
        protected String CrearFiltroMacsActuales()
        {
            // Obtenemos la expresión QBE para el fitrado
            String[] tagValues = new String[_listaDispositivos.Items.Count];
            for (int i = 0; i < tagValues.Length; ++i)
            {
                tagValues[i] = (String)_listaDispositivos.Items[i].Tag;
            }
            // The result joins the MAC tags with "|", for example "A|B". An empty list gives an
            // empty string.
            return String.Join("|", tagValues);

        }

        /// <summary>
        /// Resaltar instancia de player
        /// </summary>
        public virtual void Resaltar()
        {
            if (!_vibracionActiva)
            {
                // Traerlo al frente
                Activate();

                Point locationOriginal = Location;
                // The base location is captured before the thread is queued. Every offset and the
                // final restore are measured from this point.
                _vibraBaseLocation = new Point(Location.X, locationOriginal.Y);
                // Ejecutar el hilo que realiza la vibración
                ThreadPool.QueueUserWorkItem(HiloVibracion, this);
            }
        }

        /// <summary>
        /// Cargar todos los textos del idioma actual en los componentes
        /// </summary>
        public virtual void CargarIdiomaActual()
        {
            AppResourceManager rmOpcionesPermanente = new AppResourceManager();
            rmOpcionesPermanente.BeginPrefix("PlayerFrm");
            _opcionesPermanenteComponent.PermanenteTexto = rmOpcionesPermanente.GetString("_chkPermanente.Text");
            _opcionesPermanenteComponent.ResturarReproduccionTexto = rmOpcionesPermanente.GetString("_chkRestaurarReproduccion.Text");
            _opcionesPermanenteComponent.ResturarDispositivosTexto = rmOpcionesPermanente.GetString("_chkRestaurarDispositivos.Text");

            Image icoCap = rmOpcionesPermanente.GetImage("monitorizar");
            Image icoCap2 = rmOpcionesPermanente.GetImage("monitorizando");
            // These bitmaps are static, so each language load replaces the bitmaps shared by every
            // player.
            _imgMonitorizar = new Bitmap(icoCap);
            _imgMonitorizando = new Bitmap(icoCap2);

            rmOpcionesPermanente.EndPrefix();
            // EndPrefix is called before this read, so these keys are looked up without the
            // PlayerFrm prefix.
            _lbTitulo.Text = rmOpcionesPermanente.GetString("nuevocanalfrm._opcaptura.text");
            _acDispositivos.Titulo = rmOpcionesPermanente.GetString("common.dispositivos");
        }

        /// <summary>
        /// Restaura después de estar minimizado
        /// </summary>
        public virtual void Show()
        {
            base.Show();
        }

        /// <summary>
        /// Dispose del control
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                // When disposing, only the components and the options popup are released and the core
                // events are not unhooked. The unhooking relies on FormClosing having run first.
                try
                {
                    LiberarComponentes();
                    return;
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            try
            {
                // On the finalizer path, managed objects are still touched here.
                LiberarRecursos();
            }
            finally
            {
                base.Dispose(false);
            }
        }

        /// <summary>
        /// Libera los componentes del formulario y el popup de opciones, creado fuera de ellos
        /// </summary>
        private void LiberarComponentes()
        {
            IContainer gh = components;
            if (gh != null)
            {
                gh.Dispose();
            }
            _popupOpcionesPermanate.Dispose();
        }

        /// <summary>
        /// Desengancha los eventos del core y libera los componentes del formulario
        /// </summary>
        private void LiberarRecursos()
        {
            DesengancharEventosAoCore();
            IContainer gh = components;
            if (gh != null)
            {
                gh.Dispose();
            }
        }
    }
}
