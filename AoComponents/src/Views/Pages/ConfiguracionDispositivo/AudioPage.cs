/*
 * Implements the audio settings page as a WinForms user control that a controller drives through
 * IAudioView. The constructor fills the latency, volume-mode and aux-mode combos from value/text
 * pairs. It then wires data bindings so that the page's ModoVolumen and EntradaAuxiliarVisible
 * properties decide which controls are shown. The controller reads and writes settings through the
 * public properties, each of which maps onto one or more controls, and most user edits call
 * RefrescarCambios back on the controller. SetController must run before the SPL button or a chime
 * button is clicked, because those handlers call the controller directly rather than through ?.
 */
using AoComponents.Controllers.ConfiguracionDispositivo;
using TelveRel;
using TelveRel.Bindings;
using TelveRel.Localization;
using Evbeto.AIP;
using System;
using System.Windows.Forms;

namespace AoComponents.Views.Pages.ConfiguracionDispositivo
{
    /// <summary>
    /// Panel de configuración de la página de AUDIO. Usado en la configuración del DISPOSITIVO AIP y de los PRESETS DE GRUPO.
    /// </summary>
    public partial class AudioPage : UserControlBase, IAudioView, IView
    {
        #region PROPIEDADES

        /// <summary>
        /// List of audio file names offered by the chime file picker in GetFileMicFileFromDialog.
        /// It starts as an empty array, so the dialog always receives a list, even when the
        /// controller never assigns one.
        /// </summary>
        public string[] ArchivosMicrofono { get; set; } = new string[] { };

        #endregion PROPIEDADES

        // Controlador al que le pasaremos las ordenes desde la vista
        private IAudioController _controller;

        /// <summary>
        /// Propiedad que indica que volúmenes se usan.
        /// </summary>
        private ModoVolumenReceptor _modoVolumen;

        /// <summary>
        /// Propiedad para indicar si se debe mostrar los volumenes
        /// </summary>
        private bool _mostrarVolumenes = true;

        /// <summary>
        /// Nombre de la medida SPL que estará asociada a este receptor.
        /// </summary>
        private string _nombreSplAsociado = "";

        /// <summary>
        /// Constructor
        /// </summary>
        public AudioPage()
        {
            // Must run first: every control field used below is created here, and until then each
            // of them is null.
            InitializeComponent();

            // Inicializamos los datasource
            ValueString<LatencyLevel>[] latencySource = new ValueStringBuilder<LatencyLevel>()
                .Add(LatencyLevel.High, "voipcomponent.latenciaalta")
                .Add(LatencyLevel.Medium , "voipcomponent.latenciamedia")
                .Add(LatencyLevel.Low , "voipcomponent.latenciabaja")
                .Build(ResourceManager);
            // Assigning DataSource selects the first item (High) and fires SelectedIndexChanged,
            // which the designer wired to Control_AlgoCambio; that handler uses ?. because no
            // controller is attached yet at this point.
            _cboxLatenciaVoip.DataSource = latencySource;
            _cboxLatenciaVoip.DisplayMember = "Text";
            // ValueMember "Value" makes SelectedValue hold the LatencyLevel itself, which is what
            // LatenciaVoIP casts and assigns.
            _cboxLatenciaVoip.ValueMember = "Value";

            // Atamos la visibilidad de la etiqueta de ganancia sonometro a su control
            _lbGananciaSonometro.DataBindings.Add(nameof(Visible), _nudGananciaSonometro, nameof(Visible));

            // Atamos la visibilidad de la latencia voip al combo
            _lbLatenciaVoip.DataBindings.Add(nameof(Visible), _cboxLatenciaVoip, nameof(Visible));

            // Atamos la visibilidad del modo volumen a la caja
            _lbModoVolumen.DataBindings.Add(nameof(Visible), _cboxModoVolumen, nameof(Visible));

            // On a NumericUpDown, ReadOnly only blocks typing in the text box, so the arrows still
            // step the capture volume by IncrementosVolumenCaptura.
            _nudVolumenCaptura.ReadOnly = true;


            #region BINDINGS DE MODO VOLUMEN Y VOLUMENES

            // Establecemos las opciones del combo
            var volumeModeSource = new ValueStringBuilder<ModoVolumenReceptor>()
                 .Add(ModoVolumenReceptor.SoloGeneral, "configuraciondispositivofrm.modovolumenreceptor_sologeneral.text")
                 .Add(ModoVolumenReceptor.PorAcciones, "configuraciondispositivofrm.modovolumenreceptor_poracciones.text")
                 .Add(ModoVolumenReceptor.AutomaticoPorSpl, "configuraciondispositivofrm.modovolumenreceptor_autospl.text")
                 .Build(ResourceManager);
            // Same pattern as the latency combo: SelectedValue holds the ModoVolumenReceptor, and
            // the first entry (SoloGeneral) is selected as soon as DataSource is set.
            _cboxModoVolumen.DataSource = volumeModeSource;
            _cboxModoVolumen.DisplayMember = "Text";
            _cboxModoVolumen.ValueMember = "Value";
            // Attached after DataSource, so the selection made by the DataSource assignment does
            // not run the mode handler during construction; only later changes do.
            _cboxModoVolumen.SelectedValueChanged += _cboxModoVolumen_SelectedValueChanged;

            // Bindings del controlador con la vista (page)
            DataBindings.Add(nameof(ModoVolumen), _cboxModoVolumen, "SelectedValue", false, DataSourceUpdateMode.OnPropertyChanged);

            // Bindings de la visibilidad de los tipos de volumenes
            _gboxVolumenesAccion.AddBinding(nameof(_gboxVolumenesAccion.Visible), this, nameof(ModoVolumen)).FormatAs<bool, ModoVolumenReceptor>(
                value => value == ModoVolumenReceptor.PorAcciones);
            // The SPL name label and its configure button are visible only in AutomaticoPorSpl
            // mode; the same rule is repeated imperatively in OnCheckAutoVolumenChanged.
            _lbSonometroSeleccionado.AddBinding(nameof(_lbSonometroSeleccionado.Visible), this, nameof(ModoVolumen)).FormatAs<bool, ModoVolumenReceptor>(
                value => value == ModoVolumenReceptor.AutomaticoPorSpl);
            _btConfigurarSonometro.AddBinding(nameof(_btConfigurarSonometro.Visible), this, nameof(ModoVolumen)).FormatAs<bool, ModoVolumenReceptor>(
                value => value == ModoVolumenReceptor.AutomaticoPorSpl);
            // The general volume appears only in general-only mode. In per-action mode, the
            // mirrored background music field inside the group takes its place.
            // A page whose controller hides the general volume (emitter, microphone, SPL meter)
            // keeps it hidden when the bindings are read again as the page loads.
            _nudVolumenGeneral.AddBinding(nameof(_nudVolumenGeneral.Visible), this, nameof(ModoVolumen)).FormatAs<bool, ModoVolumenReceptor>(
                value => value == ModoVolumenReceptor.SoloGeneral && _volumenGeneralPermitido);
            // The lambda reads _volumenGeneralPermitido each time the binding formats, so a later
            // VolumenGeneralVisible = false still holds when the mode returns to SoloGeneral.
            _lbVolumenGeneral.AddBinding(nameof(_lbVolumenGeneral.Visible), this, nameof(ModoVolumen)).FormatAs<bool, ModoVolumenReceptor>(
                value => value == ModoVolumenReceptor.SoloGeneral && _volumenGeneralPermitido);

            //Parcheo el BGM para que apunte al volumen del general
            _nudBgmDummy.DataBindings.Add("Value", _nudVolumenGeneral, "Value",
                                          true, DataSourceUpdateMode.OnPropertyChanged);

            #endregion BINDINGS DE MODO VOLUMEN Y VOLUMENES

            #region BINDINGS DEL SPL ASOCIADO

            // Goes through the property setter instead of the field so the label gets its
            // localized placeholder text from the start.
            NombreSplAsociado = "";

            #endregion BINDINGS DEL SPL ASOCIADO

            #region BINDINGS DINGDONG

            // Both chime panels start hidden; only DingDongVisible shows them, and it always
            // switches the two together.
            _dingdongMensajes.Visible = false;
            _dingdongVoz.Visible = false;

            // The message and voice chimes share the same handlers; each handler casts sender to
            // find out which panel raised the event.
            _dingdongMensajes.PrevAudioClicked += _announcementChime_PrevAudioClicked;
            _dingdongMensajes.PostAudioClicked += _announcementChime_PostAudioClicked;
            _dingdongVoz.PrevAudioClicked += _announcementChime_PrevAudioClicked;
            _dingdongVoz.PostAudioClicked += _announcementChime_PostAudioClicked;

            // Ticking or unticking a prev/post checkbox only notifies the controller; the file
            // name stored in the chime is left as it is.
            _dingdongMensajes.PrevEnabledChanged += _announcementChime_PrevPostEnabledChanged;
            _dingdongMensajes.PostEnabledChanged += _announcementChime_PrevPostEnabledChanged;
            _dingdongVoz.PrevEnabledChanged      += _announcementChime_PrevPostEnabledChanged;
            _dingdongVoz.PostEnabledChanged      += _announcementChime_PrevPostEnabledChanged;

            #endregion BINDINGS DINGDONG

            #region BINDING MODO AUX / MIC

            // Bool-valued combo: true means the auxiliary input is on, false means it is off and
            // the SPL meter is on. Unlike the other combos, Build is called here without a
            // ResourceManager.
            var modeSource = new ValueStringBuilder<bool>()
                 .Add(true,  "AUX ON. SPL OFF")
                 .Add(false, "AUX OFF. SPL ON")
                 .Build();
            _cboxAuxMode.DataSource    = modeSource;
            _cboxAuxMode.DisplayMember = "Text";
            _cboxAuxMode.ValueMember   = "Value";
            // Defaults to the false entry, so EntradaAuxiliarActivada reads false until the
            // controller sets it.
            _cboxAuxMode.SelectedValue = false;

            // The hint text follows the selected value: Convert.ToBoolean(true) picks the
            // aux-input text, and false picks the internal-mic-as-meter text.
            _lbAuxModeHint.AddBinding(nameof(Label.Text), _cboxAuxMode, "SelectedValue")
                .FormatAs<string>(value => Convert.ToBoolean(value)
                                        ? "_USA EL AUDIO DE LA ENTRADA AUXIALIAR_"
                                        : "_USA AUX CON EL MICRO INTERNO COMO SONOMETRO_");

            // The caption, hint and combo all follow EntradaAuxiliarVisible, whose setter goes
            // through SetProperty, so one assignment shows or hides all three.
            _lbAuxModeCaption.AddBinding("Visible", this, nameof(EntradaAuxiliarVisible));
            _lbAuxModeHint   .AddBinding("Visible", this, nameof(EntradaAuxiliarVisible));
            _cboxAuxMode     .AddBinding("Visible", this, nameof(EntradaAuxiliarVisible));

            #endregion BINDING MODO AUX / MIC
        }

        /// <summary>
        /// Ganancia del sonometro
        /// </summary>
        public int GananciaSonometro
        {
            // Convert.ToInt32 on a decimal rounds to the nearest integer, with ties to even, so
            // 2.5 would read as 2; with the default Increment of 1, values stay whole anyway.
            get { return Convert.ToInt32(this._nudGananciaSonometro.Value); }
            // NumericUpDown.Value throws ArgumentOutOfRangeException when the value lies outside
            // the control's Minimum..Maximum, so callers must stay inside the range the designer
            // set.
            set { this._nudGananciaSonometro.Value = value; }
        }

        /// <summary>
        /// Propiedad que indica que sistema de volumenes se usa.
        /// </summary>
        public ModoVolumenReceptor HayVolumesPorAccion
        {
            // Reads the same backing field as ModoVolumen, so both properties always report the
            // same mode.
            get { return _modoVolumen; }
            set
            {
                // Goes through ModoVolumen, so the controls bound to the mode follow it and the
                // combo is set as well.
                ModoVolumen = value;
            }
        }

        public LatencyLevel LatenciaVoIP
        {
            // The cast assumes a selected item; SelectedValue is the LatencyLevel stored through
            // ValueMember.
            get { return (LatencyLevel)_cboxLatenciaVoip.SelectedValue; }
            set { _cboxLatenciaVoip.SelectedValue = value; }
        }

        /// <summary>
        /// Muestra u oculta el corrector de ganancia del sonómetro
        /// </summary>
        public bool GananciaSonometroVisible
        {
            get { return _nudGananciaSonometro.Visible; }
            // The gain label follows this through the Visible binding made in the constructor, so
            // only the numeric control has to be switched here.
            set { _nudGananciaSonometro.Visible = value; }
        }

        /// <summary>
        /// Muestra u oculta la selección de latencia de VoIP
        /// </summary>
        public bool LatenciaVoIPVisible
        {
            get { return _cboxLatenciaVoip.Visible; }
            // As with the gain control, the latency label follows the combo through a binding.
            set { _cboxLatenciaVoip.Visible = value; }
        }

        /// <summary>
        /// Propiedad para indicar si se debe mostrar los volumenes
        /// </summary>
        public bool VolumenesVisibles
        {
            get
            {
                return _mostrarVolumenes;
            }
            set
            {
                // Skips the work when the value has not changed; otherwise
                // OnMostrarVolumenesChanged reapplies the flag to the per-action group box.
                if (_mostrarVolumenes == value) return;

                _mostrarVolumenes = value;

                OnMostrarVolumenesChanged();
            }
        }

        /// <summary>
        /// Volumen de eventos
        /// </summary>
        public int VolumenEventos
        {
            get { return Convert.ToInt32(this._nudVolumenEventos.Value); }
            // The volume spinners keep the NumericUpDown defaults of 0..100, so for example 150
            // would throw here.
            set { this._nudVolumenEventos.Value = value; }
        }

        /// <summary>
        /// Volumen general
        /// </summary>
        public int VolumenGeneral
        {
            // _nudBgmDummy is bound to this control's Value, so the background-music field inside
            // the per-action group shows the same number.
            get { return Convert.ToInt32(this._nudVolumenGeneral.Value); }
            set { this._nudVolumenGeneral.Value = value; }
        }

        /// <summary>
        /// Volumen de mensajes
        /// </summary>
        public int VolumenMensajes
        {
            get { return Convert.ToInt32(this._nudVolumenMensajes.Value); }
            set { this._nudVolumenMensajes.Value = value; }
        }

        /// <summary>
        /// Volumen de VoIP
        /// </summary>
        public int VolumenVoIP
        {
            get { return Convert.ToInt32(this._nudVolumenVoz.Value); }
            set { this._nudVolumenVoz.Value = value; }
        }

        /// <summary>
        /// Hay volumen de captura
        /// </summary>
        public bool HayVolumenCaptura
        {
            // Control.Visible returns false while any parent is hidden, so this can read false
            // even after being set to true, for example before the page is shown.
            get { return _lbVolumenCaptura.Visible; }
            set
            {
                // Label and spinner are switched together because, unlike the gain and latency
                // labels, this label has no visibility binding.
                _lbVolumenCaptura.Visible = value;
                _nudVolumenCaptura.Visible = value;
            }
        }

        /// <summary>
        /// Volumen de captura de mensajes
        /// </summary>
        public int VolumenCaptura
        {
            get { return Convert.ToInt32(this._nudVolumenCaptura.Value); }
            set { this._nudVolumenCaptura.Value = value; }
        }

        /// <summary>
        /// Volumen automático por SPL habilitado
        /// </summary>
        public bool EsVolumenAutomaticoPorSpl
        {
            get
            {
                // Derived from the stored mode, not from the combo, so it reflects the last value
                // that reached ModoVolumen.
                return _modoVolumen.Equals(ModoVolumenReceptor.AutomaticoPorSpl);
            }
            set
            {
                // Setting false always selects SoloGeneral, never PorAcciones, so a page in
                // per-action mode switches to general-only mode.
                if (value == true)
                {
                    // Changing SelectedValue raises SelectedValueChanged, which runs the mode
                    // handler and, through the binding made in the constructor, pushes the new
                    // value into ModoVolumen.
                    this._cboxModoVolumen.SelectedValue = ModoVolumenReceptor.AutomaticoPorSpl;
                }
                else
                {
                    this._cboxModoVolumen.SelectedValue = ModoVolumenReceptor.SoloGeneral;
                }
            }
        }

        public ModoVolumenReceptor ModoVolumen
        {
            get { return _modoVolumen; }
            set
            {
                // SetProperty receives the backing field, the new value, the name that the Visible
                // bindings watch and a callback. The callback keeps the combo in step when the
                // mode is set from code and notifies the controller.
                SetProperty(ref _modoVolumen, value, nameof(ModoVolumen), () =>
                {
                    _cboxModoVolumen.SelectedValue = value;
                    _controller?.RefrescarCambios();
                });
            }
        }

        /// <summary>
        /// The mode label follows the combo through its binding, so hiding the combo hides both.
        /// </summary>
        public bool ModoVolumenVisible
        {
            get { return _cboxModoVolumen.Visible; }
            set { _cboxModoVolumen.Visible = value; }
        }

        public decimal IncrementosVolumenCaptura
        {
            // Sets the step for the read-only capture spinner, which can only change through its
            // arrows; with an increment of 5, a value of 10 goes to 15 or 5.
            get { return _nudVolumenCaptura.Increment; }
            set { _nudVolumenCaptura.Increment = value; }
        }

        /// <summary>
        /// Nombre de la ganancia SPL asociada
        /// </summary>
        public string NombreSplAsociado
        {
            get { return _nombreSplAsociado; }
            set
            {
                _nombreSplAsociado = value;
                // Null and empty are treated alike: both show the localized placeholder instead of
                // a blank label.
                if (string.IsNullOrEmpty(_nombreSplAsociado))
                {
                    this._lbSonometroSeleccionado.Text = GetString("ConfiguracionDispositivoFrm.sonometroseleccionado.text_vacio");
                }
                else
                {
                    this._lbSonometroSeleccionado.Text = _nombreSplAsociado;
                }
            }
        }

        /// <summary>
        /// Volumen automático por SPL seleccionado
        /// </summary>
        public bool VolumenAutomaticoPorSplVisible
        {
            get
            {
                // Same logic as EsVolumenAutomaticoPorSpl: the getter checks the stored mode, and
                // the setter picks AutomaticoPorSpl for true and SoloGeneral for false.
                return _modoVolumen.Equals(ModoVolumenReceptor.AutomaticoPorSpl);
            }
            set
            {
                if (value == true)
                {
                    this._cboxModoVolumen.SelectedValue = ModoVolumenReceptor.AutomaticoPorSpl;
                }
                else
                {
                    this._cboxModoVolumen.SelectedValue = ModoVolumenReceptor.SoloGeneral;
                }
            }
        }

        /// <summary>
        /// Volumen general habilitado
        /// </summary>
        private bool _volumenGeneralPermitido = true;
        /// <summary>
        /// The getter reports whether the mode is SoloGeneral, while the setter stores the
        /// permission flag read by the visibility bindings and also switches both controls at once.
        /// </summary>
        public bool VolumenGeneralVisible
        {
            get
            {
                return _modoVolumen.Equals(ModoVolumenReceptor.SoloGeneral);
            }
            set
            {
                _volumenGeneralPermitido = value;
                _lbVolumenGeneral.Visible = value;
                _nudVolumenGeneral.Visible = value;
            }
        }

        /// <summary>
        /// Establece un mensaje de error en el botón de configurar SPL
        /// </summary>
        public bool ErrorRelacionNoDefinida
        {
            // Write-only. A non-empty message makes the ErrorProvider show its icon beside the SPL
            // label, and an empty string removes it.
            set
            {
                if (value)
                {
                    _error.SetError(_lbSonometroSeleccionado, this.GetString("ConfiguracionDispositivoFrm.error.nosplseleccionado"));
                }
                else
                {
                    _error.SetError(_lbSonometroSeleccionado, "");
                }
            }
        }

        public bool DingDongVisible
        {
            // Reads only the message chime; the setter keeps both panels equal, so it stands for
            // both.
            get { return _dingdongMensajes.Visible; }
            set
            {
                _dingdongMensajes.Visible = value;
                _dingdongVoz.Visible      = value;
            }
        }

        /// <summary>
        /// Nombre del archivo de audio para el sonido de comienzo de mensaje.
        /// </summary>
        public string PrevMensajeChime
        {
            get
            {
                // A disabled chime reads as "" even when a name is still stored, so the controller
                // never sees a file whose checkbox is off.
                if (!_dingdongMensajes.PrevEnabled) return "";
                return _dingdongMensajes.PrevName;
            }
            set
            {
                _dingdongMensajes.PrevName = value;
                // A null or empty name disables the chime; setting "x" enables it, and later
                // setting "" disables it while PrevName keeps "".
                _dingdongMensajes.PrevEnabled = !String.IsNullOrEmpty(value);
            }
        }

        /// <summary>
        /// Nombre del archivo de audio para el sonido de cierre de mensaje.
        /// </summary>
        public string PostMensajeChime
        {
            get
            {
                // Same rule as PrevMensajeChime, applied to the closing sound of messages.
                if (!_dingdongMensajes.PostEnabled) return "";
                return _dingdongMensajes.PostName;
            }
            set
            {
                _dingdongMensajes.PostName = value;
                _dingdongMensajes.PostEnabled = !String.IsNullOrEmpty(value);
            }
        }

        /// <summary>
        /// Nombre del archivo de audio para el sonido de comienzo de voz.
        /// </summary>
        public string PrevVozChime
        {
            get
            {
                // Same rule, applied to the opening sound of voice.
                if (!_dingdongVoz.PrevEnabled) return "";
                return _dingdongVoz.PrevName;
            }
            set
            {
                _dingdongVoz.PrevName = value;
                _dingdongVoz.PrevEnabled = !String.IsNullOrEmpty(value);
            }
        }

        /// <summary>
        /// Nombre del archivo de audio para el sonido de cierre de voz.
        /// </summary>
        public string PostVozChime
        {
            get
            {
                // Same rule, applied to the closing sound of voice.
                if (!_dingdongVoz.PostEnabled) return "";
                return _dingdongVoz.PostName;
            }
            set
            {
                _dingdongVoz.PostName = value;
                _dingdongVoz.PostEnabled = !String.IsNullOrEmpty(value);
            }
        }

        /// <summary>
        /// Starts true, so the aux controls bound to EntradaAuxiliarVisible are visible until a
        /// controller hides them.
        /// </summary>
        private bool _entradaAuxiliarVisible = true;
        public bool EntradaAuxiliarVisible
        {
            get => _entradaAuxiliarVisible;
            set => SetProperty(ref _entradaAuxiliarVisible, value, nameof(EntradaAuxiliarVisible));
        }

        public bool EntradaAuxiliarActivada
        {
            // Reads false when no item is selected; otherwise it is the bool stored in the
            // selected entry's Value.
            get { return _cboxAuxMode.SelectedItem != null && Convert.ToBoolean(_cboxAuxMode.SelectedValue); }
            set { _cboxAuxMode.SelectedValue = value; }
        }

        /// <summary>
        /// Desacopla el controlador de la vista
        /// </summary>
        public void DisposeController()
        {
            // After this call the handlers that use ?. no longer reach a controller.
            _controller = null;
        }

        /// <summary>
        /// Usada para atar el controlador a esta vista.
        /// </summary>
        /// <param name="controller">Controlador a usar</param>
        public void SetController(object controller)
        {
            // A direct cast, so an object that does not implement IAudioController throws
            // InvalidCastException here.
            this._controller = (IAudioController)controller;
        }

        /// <summary>
        /// Muestra u oculta el panel de volúmenes por acción
        /// </summary>
        private void OnMostrarVolumenesChanged()
        {
            // Drives the group box from the VolumenesVisibles flag; the mode handler calls this
            // after every mode change so the flag is applied again.
            _gboxVolumenesAccion.Visible = _mostrarVolumenes;
        }

        /// <summary>
        /// Actualizar contenido en función del culture.
        /// </summary>
        protected override void LoadCultureResources()
        {
            // The base runs first, then the labels are reloaded from the current culture. The
            // latency and mode combo items were built once in the constructor and are not rebuilt
            // here.
            base.LoadCultureResources();

            this._lbVolumenCaptura.Text = ResourceManager.GetString("ConfiguracionDispositivoFrm._lbvolumengeneral.text_captura");
            this._lbVolumenGeneral.Text = ResourceManager.GetString("ConfiguracionDispositivoFrm._lbvolumengeneral.text");
            this._lbVolumenVoz.Text = ResourceManager.GetString("ConfiguracionDispositivoFrm._lbvolumenVoz.text");
            this._lbVolumenEventos.Text = ResourceManager.GetString("ConfiguracionDispositivoFrm._lbVolumenEventos.text");
            this._lbVolumenMensajes.Text = ResourceManager.GetString("ConfiguracionDispositivoFrm._lbVolumenMensajes.text");
            this._gboxVolumenesAccion.Text = ResourceManager.GetString("ConfiguracionDispositivoFrm._chkVolumenesAccion.text");
            this._lbLatenciaVoip.Text = ResourceManager.GetString("ConfiguracionDispositivoFrm.latencia.text");
            // The background-music label reuses a common key because that field mirrors the
            // general volume.
            this._lbBgmDummy.Text = GetString("common.musicafondo");
            this._lbModoVolumen.Text = GetString("configuraciondispositivofrm.modovolumenreceptor.text");
            this._cboxModoVolumen.Text = GetString("ConfiguracionDispositivoFrm._chkautovolumen.text");
            this._lbGananciaSonometro.Text = GetString("ConfiguracionDispositivoFrm._lbgananciasonometro.text");
            this._btConfigurarSonometro.Text = GetString("ConfiguracionDispositivoFrm._btconfigurarsonometro.text");
            this._dingdongMensajes.Text = GetString("ConfiguracionDispositivoFrm.chimes_mensaje.text");
            this._dingdongVoz.Text = GetString("ConfiguracionDispositivoFrm.chimes_voz.text");
        }

        /// <summary>
        /// Shared by the volume and gain spinners, the latency combo and the aux combo, all wired
        /// in the designer. It uses ?. because these events can fire before SetController and after
        /// DisposeController.
        /// </summary>
        private void Control_AlgoCambio(object sender, EventArgs e)
        {
            _controller?.RefrescarCambios();
        }

        private void _btConfigurarSonometro_Click(object sender, EventArgs e)
        {
            // Asks the controller to edit the SPL relation; this needs a controller to be
            // attached.
            _controller.EditarRelacionSonometro();
        }

        private void OnCheckAutoVolumenChanged()
        {
            // SelectedValue is a boxed enum, so Equals compares enum values. For example,
            // PorAcciones hides the SPL label and button and shows the per-action table.
            if (_cboxModoVolumen.SelectedValue.Equals(ModoVolumenReceptor.SoloGeneral))
            {
                _lbSonometroSeleccionado.Visible = false;
                _btConfigurarSonometro.Visible = false;

                _tableVolumenesPorAccion.Visible = false;
            }
            else if (_cboxModoVolumen.SelectedValue.Equals(ModoVolumenReceptor.PorAcciones))
            {
                _lbSonometroSeleccionado.Visible = false;
                _btConfigurarSonometro.Visible = false;

                _tableVolumenesPorAccion.Visible = true;
            }
            else
            {
                // Falls through to this branch for AutomaticoPorSpl and for any other value: the
                // SPL controls are shown and the per-action table is hidden.
                _lbSonometroSeleccionado.Visible = true;
                _btConfigurarSonometro.Visible = true;

                _tableVolumenesPorAccion.Visible = false;
            }
        }

        private void _cboxModoVolumen_SelectedValueChanged(object sender, EventArgs e)
        {
            // Order matters: the controller is notified first, then the controls for the three
            // modes are switched, and finally the VolumenesVisibles flag is applied to the group
            // box again.
            _controller?.RefrescarCambios();
            OnCheckAutoVolumenChanged();
            OnMostrarVolumenesChanged();
        }

        private void _announcementChime_PostAudioClicked(object sender, EventArgs e)
        {
            AnnouncementChime chime  = (AnnouncementChime)sender;

            // The dialog starts on the current file only when the chime is enabled; otherwise it
            // opens with "".
            string postFileSelected  = chime.PostEnabled ? chime.PostName : "";
            postFileSelected         = GetFileMicFileFromDialog(postFileSelected);
            // Cancel returns the previous name, which leaves the state unchanged. A null or empty
            // result disables the closing sound and stores "".
            chime.PostEnabled        = !String.IsNullOrEmpty(postFileSelected);
            chime.PostName           = postFileSelected;

            // Runs after both Enabled and Name are assigned, so the controller sees the final
            // pair.
            _controller.RefrescarCambios();
        }

        private void _announcementChime_PrevAudioClicked(object sender, EventArgs e)
        {
            AnnouncementChime chime = (AnnouncementChime)sender;

            // Mirrors the post handler for the opening sound: the current file is preselected only
            // when the chime is enabled.
            string prevFileSelected  = chime.PrevEnabled ? chime.PrevName : "";
            prevFileSelected         = GetFileMicFileFromDialog(prevFileSelected);
            chime.PrevEnabled       = !String.IsNullOrEmpty(prevFileSelected);
            chime.PrevName           = prevFileSelected;

            _controller.RefrescarCambios();
        }

        /// <summary>
        /// Every checkbox change on either chime reaches the controller.
        /// </summary>
        private void _announcementChime_PrevPostEnabledChanged  (object sender, EventArgs e) => _controller.RefrescarCambios();

        private string GetFileMicFileFromDialog(string selected)
        {
            // The using block disposes the dialog whether it was confirmed or cancelled.
            using (var searchFileDialog = new AoComponents.UI.Dialogs.ListaSeleccionDialog())
            {
                searchFileDialog.StartPosition = FormStartPosition.CenterParent;
                searchFileDialog.Titulo = this.ResourceManager.GetString("common.archivos");
                searchFileDialog.Items = this.ArchivosMicrofono;
                searchFileDialog.SelectedItem = selected;

                // Cancel keeps the caller's selection. Otherwise the chosen item is returned as a
                // string, which is null if the item is not a string.
                return searchFileDialog.ShowDialog(this) == DialogResult.Cancel
                    ? selected
                    : searchFileDialog.SelectedItem as string;
            }
        }
    }
}
