/*
 * Edit form for a scheduled audio message. Each view property is mirrored onto WinForms controls,
 * and user edits are passed to the controller through ActualizarCambiosEnControlador, which asks
 * it to RefrescarCambios. While the controller loads values it sets CargandoDesdeControlador to
 * true, which holds back those refresh calls; setting it back to false sends a single refresh.
 * Validation arrives through Errores as a map from property name to messages. OnErroresChanged
 * shows the first message next to the matching control, marks the tabs with a trailing "!", and,
 * together with the local ding-dong checks, decides whether Aceptar is enabled. Init runs from the
 * constructor after InitializeComponent: it adds the audio picker, wires the remaining events and
 * bindings, and loads the localized texts.
 */
using AoComponents.Controllers;
using AoComponents.Data;
using AoComponents.Helpers;
using AoComponents.Model;
using AoComponents.Model.Devices;
using AoComponents.UI;
using TelveRel.Bindings;
using Extended;
using Evbeto.AIP.Helpers;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace AoComponents.Views
{
    public partial class EditorMensajeDialog : DialogBase, IEditorMensajeView
    {
        /// <summary>
        /// Choices behind the pre/post sound combo; Init binds only NoUsar and Personalizado, at
        /// indexes 0 and 1, and later code relies on that order.
        /// </summary>
        private enum UsoDingDong
        {
            NoUsar,
            PorDefecto,
            Personalizado,
        }

        /// <summary>
        /// Wraps a UsoDingDong for combo binding through ValueMember "Valor" and DisplayMember
        /// "Texto". Texto starts as the enum name and is replaced by a localized text in
        /// CargarIdiomaActual.
        /// </summary>
        private class BindedUsoDingDong
        {
            public BindedUsoDingDong(UsoDingDong uso)
            {
                this.Valor = uso;
                this.Texto = Enum.GetName(typeof(UsoDingDong), uso);
            }

            public String Texto { get; set; }
            public UsoDingDong Valor { get; set; }
        }

        /// <summary>
        /// Text/value pair with the same shape as BindedUsoDingDong, but holding a DiasSemana.
        /// </summary>
        private class BindedDiasSemana
        {
            public String Texto { get; set; }
            public DiasSemana Valor { get; set; }
        }


        /// <summary>
        /// InitializeComponent must come first, because Init reads and wires the controls it
        /// creates.
        /// </summary>
        public EditorMensajeDialog()
        {
            this.InitializeComponent();
            this.Init();
        }

        /// <summary>
        /// Null when the DialogBase InnerController does not implement IEditorMensajeController;
        /// ActualizarCambiosEnControlador checks for that case.
        /// </summary>
        public IEditorMensajeController Controller
        {
            get
            {
                return InnerController as IEditorMensajeController;
            }
        }

        #region IEditorMensajeView Members

        /// <summary>
        /// Assigning an equal value returns early, so OnAudioChanged and the AudioChanged event run
        /// only on a real change.
        /// </summary>
        public ArchivoAudio Audio
        {
            get => _audio;
            set
            {
                if (_audio == value)
                    return;

                _audio = value;
                OnAudioChanged();
            }
        }

        /// <summary>
        /// The getter returns "" unless the custom mode is active and the box is checked, while the
        /// stored path is kept; unchecking and rechecking the box therefore brings the path back.
        /// The setter goes through OnPathDingDongCambio, which during a load also sets the checkbox
        /// and the combo from whether the path is empty.
        /// </summary>
        public string AudioCierre
        {
            get
            {
                if (!DingDongPersonalizadoActivado)
                    return "";

                if (!_chkAudioCierre.Checked)
                    return "";

                return _pathAudioCierre;
            }
            set
            {
                _pathAudioCierre = value;
                OnPathDingDongCambio();
            }
        }

        public string AudioPrevio
        {
            get
            {
                if (!DingDongPersonalizadoActivado)
                    return "";

                if (!_chkAudioPrevio.Checked)
                    return "";

                return _pathAudioPrevio;
            }
            set
            {
                _pathAudioPrevio = value;
                OnPathDingDongCambio();
            }
        }

        /// <summary>
        /// SelectedValue holds a Calidad because CargarIdiomaActual binds the combo's ValueMember
        /// to "Value" of a BindableValueList&lt;Calidad&gt;.
        /// </summary>
        public Calidad Calidad
        {
            get
            {
                return (Calidad) this._cboxCalidad.SelectedValue;
            }
            set
            {
                this._cboxCalidad.SelectedValue = value;
            }
        }

        /// <summary>
        /// The controller sets this to true before pushing values and to false afterwards. Only the
        /// change to false calls ActualizarCambiosEnControlador, so one RefrescarCambios covers
        /// every edit that was held back during the load.
        /// </summary>
        public bool CargandoDesdeControlador
        {
            get { return _cargandoDesdeControlador; }
            set
            {
                if (_cargandoDesdeControlador == value)
                    return;

                _cargandoDesdeControlador = value;
                if (!_cargandoDesdeControlador) ActualizarCambiosEnControlador();
            }
        }

        /// <summary>
        /// Goes through the day picker's abbreviated storable string when read. When written, all
        /// seven days are set, so any day missing from the array is cleared.
        /// </summary>
        public DiasSemana[] Dias
        {
            get
            {
                return GetDiasSemana();
            }
            set
            {
                SetDiasSemana(value);
            }
        }

        /// <summary>
        /// The getter returns an array snapshot of the configurador's list. The setter hands the
        /// new set to BindingListExtensions.AddAndRemoveItems against that existing list instead of
        /// assigning a new one.
        /// </summary>
        public IEnumerable<DeviceWithActions> Acciones
        {
            get
            {
                return this._configurador.Dispositivos.ToArray();
            }
            set
            {
                BindingListExtensions.AddAndRemoveItems(this._configurador.Dispositivos, value);
            }
        }

        /// <summary>
        /// Keys are view property names such as "NombreMensaje", "Dias" or "Audio"; only the first
        /// message of each key is shown. The setter always redraws the errors, even when it
        /// receives the same instance.
        /// </summary>
        IDictionary<string, string[]> _errores = new Dictionary<string, string[]>();
        public IDictionary<string, string[]> Errores {
            get => _errores;
            set
            {
                _errores = value;
                OnErroresChanged();
            }
        }

        bool _esAudioLocal;
        /// <summary>
        /// Chooses between the embedded local picker panel and the remote-file button group;
        /// OnEsAudioLocalChanged shows exactly one of the two.
        /// </summary>
        public bool EsAudioLocal
        {
            get => _esAudioLocal;
            set
            {
                if (_esAudioLocal == value)
                    return;

                _esAudioLocal = value;
                OnEsAudioLocalChanged();
            }
        }

        bool _esCiclo;
        /// <summary>
        /// There is no equality check, so every assignment resets both radio buttons. The radio's
        /// own handler writes _esCiclo directly rather than calling this setter.
        /// </summary>
        public bool EsCiclo {
            get => _esCiclo;
            set
            {
                _esCiclo = value;
                OnEsCicloChanged();
            }
        }

        /// <summary>
        /// OnEsLimitadoFechasCambio is called explicitly because assigning an unchanged Checked
        /// raises no CheckedChanged, and the date pickers would otherwise keep a stale enabled
        /// state.
        /// </summary>
        public bool EsLimitadoEnFechas
        {
            get
            {
                return _chkLimiteFechaActivo.Checked;
            }
            set
            {
                _chkLimiteFechaActivo.Checked = value;
                OnEsLimitadoFechasCambio();
            }
        }

        public DateTime FechaFin
        {
            get
            {
                return this._dtpFin.Value;
            }
            set
            {
                this._dtpFin.Value = value;
            }
        }

        /// <summary>
        /// OnFechaInicioCambio keeps the end date from falling before the start: with a start of 10
        /// March and an end of 5 March, the end is moved to 10 March and its MinDate is raised to
        /// match.
        /// </summary>
        public DateTime FechaInicio
        {
            get
            {
                return this._dtpInicio.Value;
            }
            set
            {
                this._dtpInicio.Value = value;
                OnFechaInicioCambio();
            }
        }

        /// <summary>
        /// Only the time of day matters here; SetTimePickerValue places the span on today's date
        /// before it reaches the picker.
        /// </summary>
        public TimeSpan FinPeriodo
        {
            get
            {
                return this._tpFinPeriodo.Value;
            }
            set
            {
                SetTimePickerValue(this._tpFinPeriodo, value);
            }
        }

        bool _hayCambios;

        public bool HayCambios
        {
            get => _hayCambios;
            set
            {
                if (_hayCambios == value)
                    return;

                _hayCambios = value;
                OnHayCambiosChanged();
            }
        }
        public TimeSpan Inicio
        {
            get
            {
                return _tpHoraInicio.Value;
            }
            set
            {
                SetTimePickerValue(this._tpHoraInicio, value);
            }
        }

        public TimeSpan IntervaloPeriodo
        {
            get
            {
                return _tpPeriodo.Value;
            }
            set
            {
                SetTimePickerValue(_tpPeriodo, value);
            }
        }

        public string NombreMensaje
        {
            get
            {
                return _txNombre.Text;
            }
            set
            {
                _txNombre.Text = value;
            }
        }

        public bool SoportaAudioPrevioCierre
        {
            get => _gboxDingDong.Visible;
            set { _gboxDingDong.Visible = value; }
        }

        /// <summary>
        /// True only when the ding-dong group is shown and the combo is on Personalizado.
        /// AudioPrevio, AudioCierre and ValidarDingDong all depend on this mode.
        /// </summary>
        public bool DingDongPersonalizadoActivado
        {
            get
            {
                return SoportaAudioPrevioCierre &&
                     (UsoDingDong)this._comboDingDong.SelectedValue == UsoDingDong.Personalizado;
            }
        }


        /// <summary>
        /// A value of 0 means no special volume. The getter returns 0 while the box is unchecked,
        /// whatever the slider shows. The setter checks the box only for values above 0: writing 70
        /// reads back 70, and writing 0 unchecks the box.
        /// </summary>
        public int VolumenEspecial
        {
            get
            {
                if (!this._chkVolumenGeneral.Checked)
                    return 0;
                return this._sliderVolumenGeneral.Valor;
            }
            set
            {
                this._sliderVolumenGeneral.Valor = value;
                OnVolumenEspecialChanged();
            }
        }

        /// <summary>
        /// Null means no limit. Writing null unchecks the box and resets the picker to zero;
        /// writing 00:02:00 checks it and shows two minutes.
        /// </summary>
        public TimeSpan? LimiteDuracion
        {
            get
            {
                if ( !_chkUsarLimiteDuracion.Checked)
                    return null;

                return _timepickerDuracionLimite.Value;
            }

            set
            {
                _chkUsarLimiteDuracion.Checked = value.HasValue;
                _timepickerDuracionLimite.Value = value ?? TimeSpan.Zero;
            }
        }

        /// <summary>
        /// Read by the visibility binding of the duration-limit group, and only when that binding
        /// is evaluated, which happens when the binding is created or when Audio changes.
        /// </summary>
        public bool SoportaLimiteDuracion { get; set; }
        #endregion

        #region IEditorMensajeView Events 

        /// <summary>
        /// The bindings on "Audio" made in Init also depend on this event, since WinForms data
        /// binding refreshes a property through its matching &lt;Property&gt;Changed event.
        /// </summary>
        public event EventHandler AudioChanged;

        #endregion

        #region Eventos

        /// <summary>
        /// Whether the user picks a file or the picker reports an audio error, the controller is
        /// told to refresh.
        /// </summary>
        private void _apArchivo_ArchivoSeleccionado(object sender, EventArgs e)
        {
            this.ActualizarCambiosEnControlador();
        }

        private void _apArchivo_ErrorArchivoAudio(object sender, EventArgs e)
        {
            this.ActualizarCambiosEnControlador();
        }

        /// <summary>
        /// Shared by the local picker's select click and the remote button. The controller picks
        /// the audio. An equal Id, including both being null, counts as no change; otherwise
        /// assigning Audio updates the display and raises AudioChanged before the refresh.
        /// </summary>
        private async void _apArchivo_SeleccionarArchivoClick(object sender, EventArgs e)
        {
            var audio = await Controller.SeleccionarAudio(this.Audio);

            if (this.Audio?.Id == audio?.Id)
                return;

            this.Audio = audio;
            this.ActualizarCambiosEnControlador();
        }

        private void _btAceptar_Click(object sender, EventArgs e)
        {
            // The controller closes the dialog with OK itself. Under Mono setting DialogResult
            // closes a modal dialog at once and lets its controller go, so nothing is set before.
            this.Controller.AceptarCambios();
        }

        private void _btCancelar_Click(object sender, EventArgs e)
        {
            this.Controller.Cancelar();
        }

        /// <summary>
        /// After changing the day picker from code, the controller is notified explicitly through
        /// OnCambioDiasSemana.
        /// </summary>
        private void _btDiasLaborables_Click(object sender, EventArgs e)
        {
            _semanero.Laborables();
            OnCambioDiasSemana();
        }

        /// <summary>
        /// The controller opens the device selection.
        /// </summary>
        private void _btInsertarDispositivo_Click(object sender, EventArgs e)
        {
            Controller.SeleccionarAcciones();
        }

        private void _btNingunDia_Click(object sender, EventArgs e)
        {
            _semanero.Ninguno();
            OnCambioDiasSemana();
        }

        /// <summary>
        /// Cancelling the file dialog leaves everything as it was. On OK the path is stored in the
        /// field, and OnPathDingDongCambio updates the label, the enabled states and the
        /// validation, then notifies the controller.
        /// </summary>
        private void _btSeleccionarAudioCierre_Click(object sender, EventArgs e)
        {
            var openFileDialog = CrearDialogoSeleccionAudio(GetString("EditorMensajeDialog.SeleccionAudioCierre.text"));

            if (openFileDialog.ShowDialog(this) != DialogResult.OK )
                return;

            _pathAudioCierre = openFileDialog.FileName;
            OnPathDingDongCambio();
        }

        private void _btSeleccionarAudioPrevio_Click(object sender, EventArgs e)
        {
            var filtro = CrearDialogoSeleccionAudio(GetString("EditorMensajeDialog.SeleccionAudioPrevio.text"));

            if (filtro.ShowDialog(this) != DialogResult.OK)
                return;

            _pathAudioPrevio = filtro.FileName;
            OnPathDingDongCambio();
        }

        private void _btTodosDias_Click(object sender, EventArgs e)
        {
            _semanero.Todos();
            OnCambioDiasSemana();
        }

        /// <summary>
        /// Checking or unchecking re-evaluates which Browse button is enabled and re-runs ding-dong
        /// validation before the controller is told.
        /// </summary>
        private void _chkAudioCierre_CheckedChanged(object sender, EventArgs e)
        {
            OnTipoUsoDingDongCambio();
            ActualizarCambiosEnControlador();
        }

        private void _chkAudioPrevio_CheckedChanged(object sender, EventArgs e)
        {
            OnTipoUsoDingDongCambio();
            ActualizarCambiosEnControlador();
        }

        private void _chkLimiteFechaActivo_CheckedChanged(object sender, EventArgs e)
        {
            OnEsLimitadoFechasCambio();
        }

        /// <summary>
        /// Init hooks this to CheckedChanged, not Click, so the check made from code in
        /// OnVolumenEspecialChanged also shows or hides the slider and its value label.
        /// </summary>
        private void _chkVolumenGeneral_Click(object sender, EventArgs e)
        {
            var habilitado = this._chkVolumenGeneral.Checked;
            this._sliderVolumenGeneral.Visible = habilitado;
            this._lbValorVolumen.Visible = habilitado;
            ActualizarCambiosEnControlador();
        }

        /// <summary>
        /// Only recomputes enabled states and validation. The controller is not notified here,
        /// because AudioPrevio and AudioCierre are re-read on the next refresh.
        /// </summary>
        private void _comboDingDong_SelectedValueChanged(object sender, EventArgs e)
        {
            OnTipoUsoDingDongCambio();
        }

        private void _control_SomeChanged(object sender, EventArgs e)
        {
            ActualizarCambiosEnControlador();
        }

        /// <summary>
        /// Radio buttons in the same group box uncheck each other, so this also fires when Simple
        /// is chosen. _esCiclo is written directly so that OnEsCicloChanged does not set the radios
        /// again from inside their own event.
        /// </summary>
        private void _opReproduccionPeriodica_CheckedChanged(object sender, EventArgs e)
        {
            _esCiclo = _opReproduccionPeriodica.Checked;
            OnActivarRepeticionesCambio();
            ActualizarCambiosEnControlador();
        }

        private void _semanero_DiasCambio(object sender, EventArgs e)
        {
            OnCambioDiasSemana();
        }

        /// <summary>
        /// Keeps the end no earlier than the start. With a start of 10:00 and an end of 09:30, the
        /// end picker is set back to 10:00 and the handler stops. Otherwise the value is stored
        /// again through FinPeriodo, which places it on today's date.
        /// </summary>
        private void _tpFinPeriodo_ValueChanged(object sender, EventArgs e)
        {
            var inicio = this._tpHoraInicio.GetDateTime();
            var fin = this._tpFinPeriodo.GetDateTime();

            if ( inicio > fin)
            {
                this._tpFinPeriodo.SetDateTime(inicio);
                return;
            }

            this.FinPeriodo = this._tpFinPeriodo.GetDateTime().TimeOfDay;
        }

        #endregion

        #region Metodos Privados
        /// <summary>
        /// Single point through which edits reach the controller. Nothing is sent while no
        /// controller is attached or while the controller is loading values.
        /// </summary>
        private void ActualizarCambiosEnControlador()
        {
            if ( Controller == null )
                return;

            if (CargandoDesdeControlador)
                return;

            Controller.RefrescarCambios();
        }

        /// <summary>
        /// Aceptar is blocked by any key that holds at least one message: {"Dias": []} does not
        /// block, {"Dias": ["x"]} does. ValidarDingDong also refreshes its own error icons as a
        /// side effect.
        /// </summary>
        private void ActualizarEstadoBotonAceptar()
        {
            _btAceptar.Enabled = !_errores.Any( dic => dic.Value.Any()) && ValidarDingDong();
        }

        private void CargarIdiomaActual()
        {
            SuspendLayout();
            // The day picker takes the UI culture of the current thread, replacing the "es"
            // culture set in the designer.
            _semanero.Cultura = System.Threading.Thread.CurrentThread.CurrentUICulture;

            _gboxHorario.Text = GetString("edicionmensajedlg._gboxHorario.text");
            _chkLimiteFechaActivo.Text = GetString("edicionmensajedlg._chklimitefechaactivo.text");
            _lbFechaFin.Text = GetString("edicionmensajedlg._lbfechafin.text");
            _lbFechaInicio.Text = GetString("edicionmensajedlg._lbfechainicio.text");
            _gboxDiasSemana.Text = GetString("edicionmensajedlg._gboxDiasSemana.Text");
            _gboxVolumenGeneral.Text = GetString("edicionmensajedlg._gboxVolumenGeneral.Text");
            _ttip.SetToolTip(_chkVolumenGeneral, GetString("edicionmensajedlg._chkVolumenGeneral.tooltip"));
            _opReproduccionPeriodica.Text = GetString("edicionmensajedlg._chkRepeticiones.text");
            _lbRepeticionesFin.Text = GetString("edicionmensajedlg._lbRepeticionesFin.text");
            _lbRepeticionesPeriodo.Text = GetString("edicionmensajedlg._lbRepeticionesPeriodo.text");   
            _lbHoraInicio.Text = GetString("edicionmensajedlg._lbHoraInicio.text");
            _opReproduccionPeriodica.Text = GetString("edicionmensajedlg._opReproduccionPeriodica.text");
            _opReproduccionSimple.Text = GetString("edicionmensajedlg._opReproduccionSimple.text");


            _chkAudioPrevio.Text = GetString("edicionmensajedlg._chkAudioPrevio.text");
            _chkAudioCierre.Text = GetString("edicionmensajedlg._chkAudioCierre.text");
            _gboxDingDong.Text = GetString("edicionmensajedlg._gboxDingDong.text");
            _btNingunDia.Text = GetString("common.ninguno");
            _btDiasLaborables.Text = GetString("edicionMensajeLannetor._btDiasLaborables.Text");
            _btTodosDias.Text = GetString("common.todos");
            _btAceptar.Text = GetString("common.aceptar");
            _btCancelar.Text = GetString("common.cancelar");
            _lbNombre.Text = GetString("common.nombre");
            _tabDispositivos.Text = GetString("common.dispositivos");
            _tabConfiguracion.Text = GetString("common.configuracion");
            _tabAudio.Text = GetString("common.audio");
            _btInsertarDispositivo.Text = GetString("common.annadirquitardispositivos");
            _gboxDispositivos.Text = GetString("common.dispositivos");
            _chkVolumenGeneral.Text = GetString("common.activado");
            _lbCalidad.Text = GetString("common.calidad");
            _btSeleccionarAudioCierre.Text = GetString("common.examinar");
            _btSeleccionarAudioPrevio.Text = GetString("common.examinar");
            _chkUsarLimiteDuracion.Text = GetString("edicionmensajedlg.chkusarlimiteduracion.text");

            // The insertion order sets the display order: Alta, Media, Baja.
            var range = new BindableValueList<Calidad>();
            range.Add(GetString("enum.audioquality.high"), Model.Calidad.Alta);
            range.Add(GetString("enum.audioquality.normal"), Model.Calidad.Media);
            range.Add(GetString("enum.audioquality.low"), Model.Calidad.Baja);

            // DataSource is cleared before Items.Clear, because a ComboBox's Items cannot be
            // changed while it is data-bound.
            _cboxCalidad.DataSource = null;
            _cboxCalidad.Items.Clear();
            _cboxCalidad.DataSource = range.List;
            _cboxCalidad.ValueMember = "Value";
            _cboxCalidad.DisplayMember = "Text";

            // Reuses the array bound in Init, so Init must have set the combo's DataSource before
            // this runs; index 0 is NoUsar and index 1 is Personalizado. Assigning the array again
            // makes the combo show the new texts.
            var bindiables = ((BindedUsoDingDong[])this._comboDingDong.DataSource);
            bindiables[0].Texto = GetString("enum.usodingdong.nousar");
            bindiables[1].Texto = GetString("enum.usodingdong.personalizado");
            this._comboDingDong.DataSource = bindiables;
            this._comboDingDong.ValueMember = "Valor";
            this._comboDingDong.DisplayMember = "Texto";

            this._gboxArchivoRemoto.Text = GetString("edicionmensajedlg._gboxarchivo.text");
            this._buttonDisplayRemoteFile.ButtonText = GetString("common.seleccionar");
            this._buttonDisplayRemoteFile.HintText = GetString("edicioneventodlg.error.noaudio");
            ResumeLayout();
        }

        private OpenFileDialog CrearDialogoSeleccionAudio(string caption)
        {
            return CrearDialogoSeleccionAudio(caption, "");
        }

        /// <summary>
        /// A single-file dialog with three extension filters; the first one, MP3, is selected by
        /// default. An empty selected argument means no file is preselected.
        /// </summary>
        private OpenFileDialog CrearDialogoSeleccionAudio(string caption, string selected)
        {
            return new OpenFileDialog()
            {
                Title = caption,
                Multiselect = false,
                Filter = "MP3|*.mp3|Wave|*.wav|OGG|*.ogg",
                FileName = selected
            };
        }

        /// <summary>
        /// Binding converter that turns the combo's UsoDingDong into a bool that is true only for
        /// Personalizado.
        /// </summary>
        private void DingDong_Enabled_Format(object sender, ConvertEventArgs e)
        {
            e.Value = (UsoDingDong) e.Value == UsoDingDong.Personalizado;
        }

        /// <summary>
        /// The window title comes from the controller's DisplayName through IHaveDisplayName.
        /// </summary>
        private void EditorMensajeDialog_DisplayNameChanged(object sender, EventArgs e)
        {
            this.Text = (this.Controller as TelveRel.IHaveDisplayName).DisplayName;
        }

        /// <summary>
        /// A connected device passes only if its type can play music. A disconnected device passes
        /// only when its MAC is already among Acciones.
        /// </summary>
        private bool FiltroDispositivosDestino(Dispositivo dispositivo)
        {
            return dispositivo.IsConnected ?
                Evbeto.AIP.Skills.CanPlayMusic(dispositivo.Type) :
                Acciones.Any( d => d.MAC == dispositivo.MAC);
        }

        /// <summary>
        /// Returns null both when the key is absent and when its list is empty, and
        /// SetErrorForControlIfExists treats either as "no error".
        /// </summary>
        private string FirstErrorOf(string name)
        {
            if ( !_errores.ContainsKey(name))
                return null;

            return _errores[name].FirstOrDefault();
        }

        private DiasSemana[] GetDiasSemana()
        {
            var selected = _semanero.GetDiasAbreviados();
            return DiasSemanaHelper.FromStorableString(selected);
        }

        private void Init()
        {
            // Cancel is the default result, so closing the window without Aceptar counts as a
            // cancel.
            DialogResult = DialogResult.Cancel;
            _lbAudioPrevio.Text = "";
            _lbAudioCierre.Text = "";

            // The legacy picker is created here and docked into the placeholder panel. Its select
            // click and the remote button's click share one handler.
            _apArchivo = new AoComponents.UI.Legacy.AudioPicker();
            this._panelAudioPicker.Controls.Add(this._apArchivo);
            this._apArchivo.Dock = DockStyle.Fill;
            this._apArchivo.SeleccionArchivoPorUsuario = true;
            _apArchivo.ArchivoSeleccionado += _apArchivo_ArchivoSeleccionado;
            _apArchivo.ErrorArchivoAudio += _apArchivo_ErrorArchivoAudio;
            _apArchivo.SeleccionarArchivoClick += _apArchivo_SeleccionarArchivoClick;
            this._buttonDisplayRemoteFile.ButtonClick += _apArchivo_SeleccionarArchivoClick;
            _lbAudioErrorLocator.Text = "";
            // Called directly because EsAudioLocal starts false and its setter returns early on an
            // equal value, so the remote group would otherwise never be shown.
            OnEsAudioLocalChanged();

            this._chkVolumenGeneral.CheckedChanged += _chkVolumenGeneral_Click;
            this._sliderVolumenGeneral.EtiquetaIzquierdaArriba = true;

            this._dtpInicio.MinDate = new DateTime(1981, 1, 1);
            this._dtpFin.MinDate = new DateTime(1981, 1, 1);

            this._sliderVolumenGeneral.ColorFondoBarra = DorteVik.DalvaRel.FondoGrisOscuro;
            this._sliderVolumenGeneral.ColorFrenteBarra = DorteVik.DalvaRel.RojoClaro;

            this._sliderVolumenGeneral.Visible = false;
            this._lbValorVolumen.Visible = false;

            this._semanero.DiasChanged += _semanero_DiasCambio;

            // Selects NoUsar at index 0. This binding must exist before CargarIdiomaActual, which
            // casts the combo's DataSource back to this array.
            var bindableDingDong = new BindedUsoDingDong[2];
            bindableDingDong[0] = new BindedUsoDingDong(UsoDingDong.NoUsar);
            bindableDingDong[1] = new BindedUsoDingDong(UsoDingDong.Personalizado);
            this._comboDingDong.DataSource = bindableDingDong;
            this._comboDingDong.ValueMember = "Valor";
            this._comboDingDong.DisplayMember = "Texto";
            this._comboDingDong.SelectedIndex = 0;

            // Overrides the designer's MaxLength of 30.
            this._txNombre.MaxLength = 32;

            this._btAceptar.Click += _btAceptar_Click;
            this._btCancelar.Click += _btCancelar_Click;
            this._btInsertarDispositivo.Click += _btInsertarDispositivo_Click;
            this._opReproduccionPeriodica.CheckedChanged += _opReproduccionPeriodica_CheckedChanged;
            this._tpFinPeriodo.ValueChanged += _tpFinPeriodo_ValueChanged;

            this._btSeleccionarAudioPrevio.Click += _btSeleccionarAudioPrevio_Click;
            this._btSeleccionarAudioCierre.Click += _btSeleccionarAudioCierre_Click;
            this._comboDingDong.SelectedValueChanged += _comboDingDong_SelectedValueChanged;
            this._chkAudioPrevio.CheckedChanged += _chkAudioPrevio_CheckedChanged;
            this._chkAudioCierre.CheckedChanged += _chkAudioCierre_CheckedChanged;

            this._chkLimiteFechaActivo.CheckedChanged += _chkLimiteFechaActivo_CheckedChanged;
            // Sets the first enabled state of the date pickers, since no CheckedChanged has fired
            // yet.
            OnEsLimitadoFechasCambio();

            this.CargarIdiomaActual();

            this.OnCambioDiasSemana();
            // Simple is checked in the designer, so this starts with both period pickers disabled.
            this.OnActivarRepeticionesCambio();

            // Shows the slider value with a percent sign, for example 55 becomes "55 %".
            this._lbValorVolumen.DataBindings.Add("Text", _sliderVolumenGeneral, "Valor")
                .FormatAs<string>(value => $"{value} %");
            // Both checkboxes are enabled only in the custom mode; OnTipoUsoDingDongCambio applies
            // the same rule imperatively.
            this._chkAudioCierre.AddBinding("Enabled", _comboDingDong, "SelectedValue").FormatAs<bool>(
                value => (UsoDingDong)value == UsoDingDong.Personalizado);
            this._chkAudioPrevio.AddBinding("Enabled", _comboDingDong, "SelectedValue").FormatAs<bool>(
                value => (UsoDingDong)value == UsoDingDong.Personalizado);
            // The quality group shows only when there is an Audio. The duration group also needs
            // SoportaLimiteDuracion.
            this._gboxCalidad.AddBinding("Visible", this, "Audio").FormatAsNotNull();
            this._gboxDuracionLimite.AddBinding("Visible", this, "Audio").FormatAs<bool,ArchivoAudio>( audio => this.SoportaLimiteDuracion && this.Audio != null);
            this._timepickerDuracionLimite.AddBinding("Enabled", _chkUsarLimiteDuracion, "Checked");
        }

        /// <summary>
        /// Any trailing '!' is stripped before one is added again, so repeated calls do not stack
        /// marks: "Audio!" becomes "Audio" and then "Audio!" only while an error remains.
        /// </summary>
        private void MarcarTabSiAlgunControlEnError(TabPage tab, params Control[] controls)
        {
            var tieneError = controls.Any(c => _controlesConError.Contains(c));

            var text = tab.Text.TrimEnd(new char[] { '!' });
            tab.Text = text + (tieneError ? "!" : "");
        }

        private void OnActivarRepeticionesCambio()
        {
            var activa = _opReproduccionPeriodica.Checked;
            this._tpFinPeriodo.Enabled = activa;
            this._tpPeriodo.Enabled = activa;
        }

        /// <summary>
        /// A local audio goes to the picker by Id. For a remote audio, the button text is set to
        /// empty and then to the name. After AudioChanged, an active limit is capped at the audio's
        /// length: a 02:30 audio with a 05:00 limit gives 02:30, while a 01:00 limit stays 01:00.
        /// </summary>
        private void OnAudioChanged()
        {
            if (EsAudioLocal)
            {
                _apArchivo.Archivo = _audio?.Id;
            }
            else
            {
                _buttonDisplayRemoteFile.Text = "";
                _buttonDisplayRemoteFile.Text = this.Audio?.Nombre;
            }
            AudioChanged?.Invoke(this, EventArgs.Empty);
            if(LimiteDuracion.HasValue && Audio != null)
            {
                LimiteDuracion = TimeSpan.FromMilliseconds(Math.Min(Audio.Duracion.TotalMilliseconds, LimiteDuracion.Value.TotalMilliseconds));
            }
        }

        private void OnCambioDiasSemana()
        {
            ActualizarCambiosEnControlador();
        }

        /// <summary>
        /// Controls that currently show an error icon; the tab marks are computed from this list.
        /// </summary>
        List<Control> _controlesConError = new List<Control>();
        /// <summary>
        /// Each key is routed to its control. "Audio" goes to both the remote button and the
        /// locator label, because only one of them is visible depending on EsAudioLocal.
        /// </summary>
        void OnErroresChanged()
        {
            SetErrorForControlIfExists(_txNombre, FirstErrorOf("NombreMensaje"));
            SetErrorForControlIfExists(_semanero, FirstErrorOf("Dias"), ErrorIconAlignment.TopRight);
            SetErrorForControlIfExists(_dtpFin, FirstErrorOf("FinPeriodo"));
            SetErrorForControlIfExists(_lbRepeticionesPeriodo, FirstErrorOf("IntervaloPeriodo"));
            SetErrorForControlIfExists(_buttonDisplayRemoteFile, FirstErrorOf("Audio"));
            SetErrorForControlIfExists(_lbAudioErrorLocator, FirstErrorOf("Audio"), ErrorIconAlignment.MiddleLeft);
            SetErrorForControlIfExists(_timepickerDuracionLimite, FirstErrorOf("LimiteDuracion"));
            SetErrorForControlIfExists(_configurador, FirstErrorOf("Acciones"));

            MarcarTabSiAlgunControlEnError(_tabConfiguracion, _txNombre, _gboxDiasSemana, _dtpFin, _lbRepeticionesPeriodo);
            MarcarTabSiAlgunControlEnError(_tabAudio, _buttonDisplayRemoteFile, _lbAudioErrorLocator);
            MarcarTabSiAlgunControlEnError(_tabDispositivos, _configurador);

            ActualizarEstadoBotonAceptar();
        }

        private void OnEsAudioLocalChanged()
        {
            this._panelAudioPicker.Visible = EsAudioLocal;
            this._gboxArchivoRemoto.Visible = !EsAudioLocal;
        }

        void OnEsCicloChanged()
        {
            // Setting the radios raises the periodic radio's CheckedChanged, which updates the
            // period pickers and notifies the controller.
            _opReproduccionSimple.Checked = !EsCiclo;
            _opReproduccionPeriodica.Checked = EsCiclo;
        }

        void OnEsLimitadoFechasCambio()
        {
            var activo = this._chkLimiteFechaActivo.Checked;

            this._dtpFin.Enabled = activo;
            this._dtpInicio.Enabled = activo;
        }

        /// <summary>
        /// With a start of 1 June and an end of 20 May, the end first becomes 1 June and then
        /// cannot be set before it.
        /// </summary>
        void OnFechaInicioCambio()
        {
            if (FechaInicio > _dtpFin.Value)
                _dtpFin.Value = FechaInicio;

            _dtpFin.MinDate = FechaInicio;
        }

        void OnHayCambiosChanged()
        {
        }

        /// <summary>
        /// During a load, the checkboxes and the combo are derived from the paths: a previo path
        /// with an empty cierre checks only Previo and selects Personalizado, and two empty paths
        /// select NoUsar. User picks leave the checkboxes as they are. The labels show only the
        /// file name.
        /// </summary>
        void OnPathDingDongCambio()
        {
            if(CargandoDesdeControlador)
            {
                var haycierre = !String.IsNullOrEmpty(_pathAudioCierre);
                var hayprevio = !String.IsNullOrEmpty(_pathAudioPrevio);

                _chkAudioPrevio.Checked = hayprevio;
                _chkAudioCierre.Checked = haycierre;

                _comboDingDong.SelectedValue = (hayprevio || haycierre) ? UsoDingDong.Personalizado : UsoDingDong.NoUsar;
            }

            _lbAudioCierre.Text = Path.GetFileName(_pathAudioCierre);
            _lbAudioPrevio.Text = Path.GetFileName(_pathAudioPrevio);

            OnTipoUsoDingDongCambio();
            ActualizarCambiosEnControlador();
        }

        /// <summary>
        /// The first assignments to the Browse buttons are overridden further down. Each Browse
        /// button ends up enabled only in the custom mode and when its own checkbox is checked.
        /// </summary>
        void OnTipoUsoDingDongCambio()
        {
            var esPersonalizado = (UsoDingDong)this._comboDingDong.SelectedValue == UsoDingDong.Personalizado;

            _chkAudioPrevio.Enabled = esPersonalizado;
            _lbAudioPrevio.Enabled = esPersonalizado;
            _btSeleccionarAudioPrevio.Enabled = esPersonalizado;

            _chkAudioCierre.Enabled = esPersonalizado;
            _lbAudioCierre.Enabled = esPersonalizado;
            _btSeleccionarAudioCierre.Enabled = esPersonalizado;

            _btSeleccionarAudioPrevio.Enabled = esPersonalizado && _chkAudioPrevio.Checked;
            _btSeleccionarAudioCierre.Enabled = esPersonalizado && _chkAudioCierre.Checked;

            ActualizarEstadoBotonAceptar();
        }

        /// <summary>
        /// Any volume above 0 checks the box, which shows the slider through the CheckedChanged
        /// handler.
        /// </summary>
        private void OnVolumenEspecialChanged()
        {
            _chkVolumenGeneral.Checked = this._sliderVolumenGeneral.Valor > 0;
        }

        /// <summary>
        /// dias must not be null. Each day is set on or off explicitly, so any previous selection
        /// is fully replaced.
        /// </summary>
        private void SetDiasSemana(DiasSemana[] dias)
        {
            _semanero.SetDia(DayOfWeek.Monday, dias.Contains(DiasSemana.Lunes));
            _semanero.SetDia(DayOfWeek.Tuesday, dias.Contains(DiasSemana.Martes));
            _semanero.SetDia(DayOfWeek.Wednesday, dias.Contains(DiasSemana.Miercoles));
            _semanero.SetDia(DayOfWeek.Thursday, dias.Contains(DiasSemana.Jueves));
            _semanero.SetDia(DayOfWeek.Friday, dias.Contains(DiasSemana.Viernes));
            _semanero.SetDia(DayOfWeek.Saturday, dias.Contains(DiasSemana.Sabado));
            _semanero.SetDia(DayOfWeek.Sunday, dias.Contains(DiasSemana.Domingo));
        }

        /// <summary>
        /// A null or empty error clears the icon and removes the control from _controlesConError. A
        /// message sets the icon and the alignment, and adds the control only once.
        /// </summary>
        private void SetErrorForControlIfExists(Control control, string error, ErrorIconAlignment alignment = ErrorIconAlignment.MiddleRight)
        {
            if(!String.IsNullOrEmpty(error))
            {
                _errorProvider.SetIconAlignment(control, alignment);
                _errorProvider.SetError(control, error);
                if ( !_controlesConError.Contains(control))
                    _controlesConError.Add(control);
            }
            else
            {
                _errorProvider.SetError(control, "");
                _controlesConError.Remove(control);
            }
        }

        /// <summary>
        /// Places the span on today's date for the picker, so 01:30 becomes today at 01:30.
        /// </summary>
        private void SetTimePickerValue(TimePickerEx picker, TimeSpan value)
        {
            picker.SetDateTime(DateTime.Today.Add(value));
        }

        /// <summary>
        /// Only the custom mode is checked. At least one box must be checked, and each checked box
        /// needs a path. All three icons are set on every call, which clears any stale icons. For
        /// example, Previo checked with a path and Cierre checked without one gives only the cierre
        /// error and returns false.
        /// </summary>
        private bool ValidarDingDong()
        {
            var dingdongSeleccionado = (UsoDingDong)this._comboDingDong.SelectedValue;

            string dingdongGlobalError = null;
            string cierreError = null;
            string previoError = null;
            if (dingdongSeleccionado == UsoDingDong.Personalizado)
            {
                if((!_chkAudioCierre.Checked && !_chkAudioPrevio.Checked))
                {
                    dingdongGlobalError = GetString("EditorMensajeDialog.AudioPrevioCierre.MarcaUno.Error");
                }
                else
                {
                    if (_chkAudioPrevio.Checked && string.IsNullOrEmpty(_pathAudioPrevio))
                    {
                        previoError = GetString("EditorMensajeDialog.AudioPrevio.Error");
                    }

                    if (_chkAudioCierre.Checked && string.IsNullOrEmpty(_pathAudioCierre))
                    {
                        cierreError = GetString("EditorMensajeDialog.AudioCierre.Error");
                    }
                }
            }

            SetErrorForControlIfExists(_comboDingDong, dingdongGlobalError);
            SetErrorForControlIfExists(_chkAudioCierre, cierreError);
            SetErrorForControlIfExists(_chkAudioPrevio, previoError);

            return String.IsNullOrEmpty(dingdongGlobalError) && String.IsNullOrEmpty(previoError) && String.IsNullOrEmpty(cierreError);
        }
        #endregion

        /// <summary>
        /// Toggling the limit changes what LimiteDuracion returns, so the controller is refreshed.
        /// </summary>
        private void _chkUsarLimiteDuracion_CheckedChanged(object sender, EventArgs e)
        {
            ActualizarCambiosEnControlador();
        }

        private void _timepickerDuracionLimite_ValueChanged(object sender, EventArgs e)
        {
            ActualizarCambiosEnControlador();
        }

        /// <summary>
        /// Device list edits in the configurador reach the controller through the same refresh
        /// path.
        /// </summary>
        private void _configurador_DispositivosStateChanged(object sender, EventArgs e)
        {
            ActualizarCambiosEnControlador();
        }
    }
}
