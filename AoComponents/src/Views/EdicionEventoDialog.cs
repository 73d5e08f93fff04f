/*
 * Edits one event through a dialog with tabs for general settings, audio and target devices. Its
 * properties read and write control state for the controller taken from InnerController. Nearly
 * every user edit goes through RefrescarControlador, which queues a single
 * Controller.RefrescarCambios with BeginInvoke, so a burst of synchronous control events produces
 * only one refresh. The controller answers by assigning Errores, which places ErrorProvider icons,
 * appends "!" to affected tab titles and enables Aceptar only when the dictionary is empty. Audio
 * and EsAudioLocal decide whether the local AudioPicker or the remote button shows the audio, and
 * the remote description is fetched asynchronously.
 */
using AoComponents.Controllers;
using AoComponents.Helpers;
using AoComponents.Model;
using AoComponents.Model.Devices;
using AoComponents.Model.Events;
using AoComponents.UI;
using AoComponents.UI.Legacy;
using AoComponents.Views.Sensores;
using TelveRel.Bindings;
using TelveRel.Localization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace AoComponents.Views
{
    public partial class EdicionEventoDialog : DialogBase, IEditorEventosView
    {
        /// <summary>
        /// Maps an error key to its messages, and only the first message of each key is displayed.
        /// Any key, including one not mapped to a control in OnErroresChanged, still disables
        /// Aceptar.
        /// </summary>
        private IDictionary<string, string[]> _errores = new Dictionary<string, string[]>();
        /// <summary>
        /// Created in Init and docked inside _panelArchivoLocal. It is the audio display when
        /// EsAudioLocal is true.
        /// </summary>
        private AudioPicker _apAudioEvento;
        private bool _cargandoDesdeControlador;
        /// <summary>
        /// Starts as an empty array rather than null, so the SequenceEqual in the setter has a
        /// receiver on the first assignment.
        /// </summary>
        private string[] _sensoresDisponibles = new string[0];
        private string _sensorActual;
        /// <summary>
        /// True from the moment a refresh is queued with BeginInvoke until that refresh has run.
        /// While it is true, RefrescarControlador queues nothing more.
        /// </summary>
        private bool _refrescoControladorPendiente;
        private bool _hayCambios;

        /// <summary>
        /// Holds the current audio value. EsAudioLocal decides whether it goes to the local picker
        /// or is described through the controller.
        /// </summary>
        private string _archivo;
        private bool _esAudioLocal;
        /// <summary>
        /// Set while _cbSensor's DataSource is rebuilt, so the SelectedIndexChanged events raised
        /// by the rebinding neither overwrite _sensorActual nor queue a refresh.
        /// </summary>
        private bool _estaCambiandoSensores;

        /// <summary>
        /// Null until InnerController holds an IEditorEventosController. Only OnArchivoChanged
        /// checks for null, and the other handlers assume it is already set.
        /// </summary>
        private IEditorEventosController Controller
        {
            get
            {
                return InnerController as IEditorEventosController;
            }
        }

        /// <summary>
        /// Controls that got an error icon in the latest OnErroresChanged pass, read by
        /// MarcarTabSiAlgunControlEnError to decide which tabs get the "!".
        /// </summary>
        private List<Control> _controlesConError = new List<Control>();

        public EdicionEventoDialog()
        {
            InitializeComponent();
            // Must run after InitializeComponent because it wires, binds and localizes the
            // designer's controls.
            Init();
        }

        public bool HayCambios
        {
            get
            {
                return _hayCambios;
            }

            set
            {
                if (_hayCambios == value)
                {
                    return;
                }

                _hayCambios = value;
                OnHayCambiosChanged();
            }
        }

        /// <summary>
        /// The getter returns a snapshot array of the configurator's list. The setter empties that
        /// list and adds each item in order, and a null value throws in the foreach.
        /// </summary>
        public DeviceWithActions[] Acciones
        {
            get
            {
                return _configurador.Dispositivos.ToArray();
            }
            set
            {
                _configurador.Dispositivos.Clear();

                foreach (var it in value)
                {
                    _configurador.Dispositivos.Add(it);
                }
            }
        }

        /// <summary>
        /// Casts the combo's SelectedValue, which comes from the "Value" member of the enum
        /// bindable set up in CargarIdiomaActual, so an item must be selected.
        /// </summary>
        public Calidad Calidad
        {
            get
            {
                return (Calidad)_cboxCalidad.SelectedValue;
            }

            set
            {
                _cboxCalidad.SelectedValue = value;
            }
        }

        /// <summary>
        /// When this drops to false while a refresh is queued, RefrescarCambios runs at once
        /// instead of waiting for the queued call.
        /// </summary>
        public bool CargandoDesdeControlador
        {
            get
            {
                return _cargandoDesdeControlador;
            }

            set
            {
                if (_cargandoDesdeControlador == value)
                {
                    return;
                }

                _cargandoDesdeControlador = value;

                if (!_cargandoDesdeControlador
                    && _refrescoControladorPendiente)
                {
                    Controller.RefrescarCambios();
                }
            }
        }

        public TimeSpan Duracion
        {
            get
            {
                return _tpickDuracion.Value;
            }

            set
            {
                _tpickDuracion.Value = value;
            }
        }

        /// <summary>
        /// The setter replaces the dictionary and redraws every error mark. Changing the returned
        /// dictionary in place does not update the UI.
        /// </summary>
        public IDictionary<string, string[]> Errores
        {
            get
            {
                return _errores;
            }

            set
            {
                _errores = value;
                OnErroresChanged();
            }
        }

        public bool EsNuevoEvento
        {
            get;
            set;
        }

        public string Nombre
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

        public string NombreDispositivoSensor
        {
            get
            {
                return _txDispSensor.Text;
            }

            set
            {
                _txDispSensor.Text = value;
            }
        }

        public string NombreEmisor
        {
            get
            {
                return _buttonDisplayEmisor.Text;
            }

            set
            {
                _buttonDisplayEmisor.Text = value;
            }
        }


        /// <summary>
        /// The setter rebuilds the sensor combo so its selection follows the new value. Selecting
        /// in the combo writes the field directly, without coming back here.
        /// </summary>
        public string SensorActual
        {
            get
            {
                return _sensorActual;
            }

            set
            {
                if (_sensorActual == value)
                {
                    return;
                }

                _sensorActual = value;
                OnNumeroSensorChanged();
            }
        }

        /// <summary>
        /// A changed value is pushed at once to the local picker or to the remote description.
        /// </summary>
        public string Audio
        {
            get
            {
                return _archivo;
            }

            set
            {
                if (_archivo == value)
                {
                    return;
                }

                _archivo = value;
                OnArchivoChanged();
            }
        }

        public bool EsAudioLocal
        {
            get { return _esAudioLocal; }
            set
            {
                if (_esAudioLocal == value)
                {
                    return;
                }

                _esAudioLocal = value;
                OnEsAudioLocalChanged();
            }
        }

        /// <summary>
        /// Rebuilds the combo only if the content or order differs, so {"A","B"} followed by
        /// {"A","B"} does nothing, while {"B","A"} rebuilds. A null value throws from
        /// SequenceEqual.
        /// </summary>
        public string[] SensoresDisponibles
        {
            get
            {
                return _sensoresDisponibles;
            }

            set
            {
                if (_sensoresDisponibles.SequenceEqual(value))
                {
                    return;
                }

                _sensoresDisponibles = value;
                OnNumeroSensorChanged();
            }
        }

        /// <summary>
        /// Nivel wins whenever it is checked. Otherwise the pulse kind follows the duration option,
        /// and when neither duration option is checked the result is PulsoDuracionTiempo.
        /// </summary>
        public TipoDisparoEvento TipoDisparo
        {
            get
            {
                if (_opNivel.Checked)
                {
                    return TipoDisparoEvento.Nivel;
                }
                else
                {
                    if (_opDuracionAudio.Checked)
                    {
                        return TipoDisparoEvento.PulsoDuracionAudio;
                    }
                    else
                    {
                        return TipoDisparoEvento.PulsoDuracionTiempo;
                    }
                }
            }

            // For PulsoDuracionAudio this leaves Nivel unchecked, Pulso checked, DuracionAudio
            // checked and DuracionTiempo unchecked. For Nivel both duration options end unchecked.
            // Each change fires CheckedChanged handlers, which coalesce into a single refresh.
            set
            {
                _opNivel.Checked = value == TipoDisparoEvento.Nivel;
                _opPulso.Checked = value != TipoDisparoEvento.Nivel;

                _opDuracionAudio.Checked = value == TipoDisparoEvento.PulsoDuracionAudio;
                _opDuracionTiempo.Checked = value == TipoDisparoEvento.PulsoDuracionTiempo;
            }
        }

        /// <summary>
        /// The three source radios sit in different containers and are tied together only by
        /// _optionGroupProvider under the group "audio". When reading, Emisor takes precedence,
        /// then Archivo, otherwise Nada.
        /// </summary>
        public TipoFuenteEvento TipoFuente
        {
            get
            {
                if (_opFuenteEmisor.Checked)
                {
                    return TipoFuenteEvento.Emisor;
                }
                else if (_opFuenteArchivo.Checked)
                {
                    return TipoFuenteEvento.ArchivoAudio;
                }
                else
                {
                    return TipoFuenteEvento.Nada;
                }
            }

            set
            {
                _opFuenteArchivo.Checked = value == TipoFuenteEvento.ArchivoAudio;
                _opFuenteEmisor.Checked = value == TipoFuenteEvento.Emisor;
                _opFuenteNada.Checked = value == TipoFuenteEvento.Nada;
            }
        }

        /// <summary>
        /// Zero means the special volume is off. The getter returns 0 while the checkbox is
        /// unchecked, whatever the slider shows. The setter with 75 checks the box and moves the
        /// slider to 75, while 0 or a negative value unchecks it.
        /// </summary>
        public int VolumenGeneral
        {
            get
            {
                if (!_chkVolumenGeneral.Checked)
                {
                    return 0;
                }

                return _volumenGeneral.Valor;
            }

            set
            {
                _chkVolumenGeneral.Checked = value > 0;
                _volumenGeneral.Valor = value;
            }
        }

        /// <summary>
        /// OnArchivoChanged returns early while Controller is null, so the audio is shown again
        /// once a controller arrives.
        /// </summary>
        protected override void OnInnerControllerChanged()
        {
            base.OnInnerControllerChanged();
            OnArchivoChanged();
        }

        private async void _apAudioEvento_SeleccionarArchivoClick(object sender, EventArgs e)
        {
            await SeleccionarArchivoParaEvento();
        }

        /// <summary>
        /// Shared by the local picker and the remote button. The controller receives the current
        /// audio, and a returned value equal to it changes nothing. A different value updates the
        /// display through the Audio setter and queues a refresh.
        /// </summary>
        private async Task SeleccionarArchivoParaEvento()
        {
            var archivo = await Controller.SeleccionarAudio(Audio);

            if (Audio == archivo)
            {
                return;
            }

            Audio = archivo;
            RefrescarControlador();
        }

        private void _btAceptar_Click(object sender, EventArgs e)
        {
            // Mono leaves the focus on Aceptar when the load disables it, and Space still clicks it.
            if (_btAceptar.Enabled)
            {
                Controller.Aceptar();
            }
        }

        private void _btCancelar_Click(object sender, EventArgs e)
        {
            Controller.Cancelar();
        }

        private void _btInsertarQuitarDispositivos_Click(object sender, EventArgs e)
        {
            Controller.SeleccionarAcciones();
        }

        private void _btSeleccionarDispositivo_Click(object sender, EventArgs e)
        {
            Controller.SeleccionarDispositivoSensor();
        }

        private void _btSeleccionEmisor_Click(object sender, EventArgs e)
        {
            Controller.SeleccionarEmisor();
        }

        private void _cbSensor_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_estaCambiandoSensores)
            {
                return;
            }

            // Writes the field and not the property, so the combo is not rebuilt from inside its
            // own selection event. SelectedValue is the item's Name, following the ValueMember set
            // in OnNumeroSensorChanged.
            _sensorActual = Convert.ToString(_cbSensor.SelectedValue);
            RefrescarControlador();
        }

        private void _chkVolumenGeneral_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking hides both the slider and its percentage label, and the getter of
            // VolumenGeneral then reports 0.
            _volumenGeneral.Visible = _chkVolumenGeneral.Checked;
            _lbValorVolumen.Visible = _chkVolumenGeneral.Checked;
            RefrescarControlador();
        }

        /// <summary>
        /// Wired to both duration radios, and it may also change the audio source options.
        /// </summary>
        private void _opDuracionAudio_CheckedChanged(object sender, EventArgs e)
        {
            OnOpcionesNivelCambio();
            RefrescarControlador();
        }

        private void _tpickDuracion_ValueChanged(object sender, EventArgs e)
        {
            RefrescarControlador();
        }

        private void _opFuenteArchivo_CheckedChanged(object sender, EventArgs e)
        {
            RefrescarControlador();
        }

        private void _opFuenteEmisor_CheckedChanged(object sender, EventArgs e)
        {
            RefrescarControlador();
        }

        /// <summary>
        /// Wired to both _opNivel and _opPulso.
        /// </summary>
        private void _opNivel_CheckedChanged(object sender, EventArgs e)
        {
            OnOpcionesDisparoCambio();
        }

        private void _txDispSensor_MouseDown(object sender, MouseEventArgs e)
        {
            // Clears any text selection when the read-only sensor box is clicked.
            _txDispSensor.SelectionLength = 0;
        }

        private void _txNombre_TextChanged(object sender, EventArgs e)
        {
            RefrescarControlador();
        }

        private void _volumenGeneral_ValorChanged(object sender, EventArgs e)
        {
            RefrescarControlador();
        }

        /// <summary>
        /// Loads every localized caption. It also writes the "none" text into the sensor box, which
        /// overwrites any device name set before it runs.
        /// </summary>
        private void CargarIdiomaActual()
        {
            _btAceptar.Text = GetString("common.aceptar");
            _btCancelar.Text = GetString("common.cancelar");
            _lbNombre.Text = GetString("common.nombre");

            _gboxSensor.Text = GetString("common.sensor");
            _gboxConfiguracion.Text = GetString("common.configuracion");

            _tabGeneral.Text = GetString("common.configuracion");
            _tabDispositivos.Text = GetString("common.dispositivos");

            _btInsertarQuitarDispositivos.Text = GetString("common.annadirquitardispositivos");
            _txDispSensor.Text = GetString("common.ninguno");
            _btSeleccionarDispositivo.Text = GetString("common.seleccionar");
            _buttonDisplayEmisor.ButtonText = GetString("common.seleccionar");
            _buttonDisplayArchivoRemoto.ButtonText = GetString("common.seleccionar");

            _gboxDispositivos.Text = GetString("common.dispositivos");

            _chkVolumenGeneral.Text = GetString("common.activado");

            _lbCalidad.Text = GetString("common.calidad");

            _tabAudio.Text = GetString("common.audio");

            _opNivel.Text = GetString("EdicionEventoLannetor._opNivel.Text");
            _opPulso.Text = GetString("EdicionEventoLannetor._opPulso.Text");
            _opDuracionAudio.Text = GetString("EdicionEventoLannetor._opDuracionAudio.Text");
            _opDuracionTiempo.Text = GetString("EdicionEventoLannetor._opDuracionTiempo.Text");
            _ttip.SetToolTip(_chkVolumenGeneral, GetString("EdicionEventoLannetor._chkVolumenGeneral.tooltip"));
            _gboxVolumenGeneral.Text = GetString("EdicionEventoLannetor._gboxVolumenGeneral.Text");
            _opFuenteNada.Text = GetString("EdicionEventoLannetor._opFuenteNada.Text");
            _opFuenteEmisor.Text = GetString("EdicionEventoLannetor._opFuenteEmisor.Text");
            _opFuenteArchivo.Text = GetString("EdicionEventoLannetor._opFuenteArchivo.Text");

            var calidadesBindable = GetBindableFromEnum<Calidad>();
            // The DataSource is detached first because Items cannot be cleared while a DataSource
            // is set.
            _cboxCalidad.DataSource = null;
            _cboxCalidad.Items.Clear();
            _cboxCalidad.DataSource = calidadesBindable.Get();
            _cboxCalidad.ValueMember = "Value";
            _cboxCalidad.DisplayMember = "Text";
            _buttonDisplayArchivoRemoto.HintText = GetString("edicioneventodlg.error.noaudio");
            _buttonDisplayEmisor.HintText= GetString("edicioneventodlg.error.noemisor");
        }

        /// <summary>
        /// Shows only the first message of the key and records the control so its tab can be
        /// marked. A key that is absent leaves the control untouched.
        /// </summary>
        private void SetErrorForControlIfExists(
            string nombreError,
            Control control,
            ErrorIconAlignment alignment = ErrorIconAlignment.MiddleLeft)
        {
            if (!Errores.ContainsKey(nombreError))
            {
                return;
            }

            var primerError = Errores[nombreError].First();
            _errorProvider.SetIconAlignment(control, alignment);
            _errorProvider.SetError(control, primerError);
            _controlesConError.Add(control);
        }

        private void Init()
        {
            // Defaults to Cancel, so closing the dialog any other way than through the controller
            // counts as a cancel.
            DialogResult = DialogResult.Cancel;

            _txNombre.MaxLength = 32;

            _chkVolumenGeneral.CheckedChanged += _chkVolumenGeneral_CheckedChanged;
            _volumenGeneral.ValorChanged += _volumenGeneral_ValorChanged;
            _volumenGeneral.EtiquetaIzquierdaArriba = true;
            _volumenGeneral.ColorFondoBarra = DorteVik.DalvaRel.FondoGrisOscuro;
            _volumenGeneral.ColorFrenteBarra = DorteVik.DalvaRel.RojoClaro;

            _apAudioEvento = new AudioPicker();
            _panelArchivoLocal.Controls.Add(_apAudioEvento);
            _apAudioEvento.Dock = DockStyle.Fill;
            _apAudioEvento.SeleccionarArchivoClick +=
                new EventHandler(_apAudioEvento_SeleccionarArchivoClick);

            _apAudioEvento.SeleccionArchivoPorUsuario = true;
            _cbSensor.DisplayMember = "Text";
            _cbSensor.ValueMember = "Value";

            // Builds the sensor combo from the initially empty list, replacing the Text/Value
            // members set just above with Name/LocalizedName.
            OnNumeroSensorChanged();

            // The duration radios are enabled only while Pulso is checked, the file layout only
            // while Archivo is checked, and the emitter button only while Emisor is checked.
            _opDuracionTiempo.DataBindings.Add("Enabled", _opPulso, "Checked");
            _opDuracionAudio.DataBindings.Add("Enabled", _opPulso, "Checked");

            _archivoAudioEventoTableLayout.DataBindings.Add("Enabled", _opFuenteArchivo, "Checked");
            _buttonDisplayEmisor.DataBindings.Add("Enabled", _opFuenteEmisor, "Checked");


            // The label follows the slider value, so a value of 75 displays as "75%".
            _lbValorVolumen.DataBindings.Add("Text", _volumenGeneral, "Valor")
                .Format += (
                    (s, e) =>
                    {
                        e.Value = string.Format("{0}%", e.Value);
                    });
            _lbValorVolumen.DataBindings.Add("Enabled", _chkVolumenGeneral, "Checked");

            _volumenGeneral.DataBindings.Add("Enabled", _chkVolumenGeneral, "Checked");

            _configurador.AddBinding(nameof(_configurador.ReproducirAudioCheckBoxEnabled), _opFuenteNada, "Checked")
                .FormatAsIsFalse();

            _tpickDuracion.ValueChanged += _tpickDuracion_ValueChanged;
            _configurador.DecorandoDispositivo += _configurador_DecorandoDispositivo;
            // Captions load after the bindings. OnEsAudioLocalChanged then sets the first
            // visibility, so with EsAudioLocal false the remote button shows and the local panel
            // is hidden.
            CargarIdiomaActual();
            OnEsAudioLocalChanged();
        }

        private void OnErroresChanged()
        {
            // Clears every icon and the control list first, so marks from the previous dictionary
            // do not remain.
            _errorProvider.Clear();
            _controlesConError.Clear();
            SetErrorForControlIfExists("Nombre", _txNombre);
            SetErrorForControlIfExists("NombreDispositivoSensor", _txDispSensor);
            SetErrorForControlIfExists("TipoDisparo", _opNivel);
            SetErrorForControlIfExists("Duracion", _tpickDuracion);
            SetErrorForControlIfExists("ArchivoAudio", _opFuenteArchivo);
            SetErrorForControlIfExists("Emisor", _opFuenteEmisor);
            SetErrorForControlIfExists("Acciones", _configurador, ErrorIconAlignment.TopRight);

            // The "Audio" error goes to whichever audio control is currently visible.
            if (EsAudioLocal)
            {
                SetErrorForControlIfExists("Audio", _apAudioEvento);
            }
            else
            {
                SetErrorForControlIfExists("Audio", _buttonDisplayArchivoRemoto);
            }

            MarcarTabSiAlgunControlEnError(_tabGeneral, _txNombre, _txDispSensor, _opNivel, _tpickDuracion);

            MarcarTabSiAlgunControlEnError(_tabAudio, _apAudioEvento, _buttonDisplayArchivoRemoto, _opFuenteArchivo,
                _opFuenteEmisor);

            MarcarTabSiAlgunControlEnError(_tabDispositivos, _configurador);

            // Any key at all disables Aceptar, even one that produced no icon.
            _btAceptar.Enabled = (Errores.Count == 0);
        }

        private void MarcarTabSiAlgunControlEnError(
            TabPage tab,
            params Control[] controls)
        {
            // Strips the trailing "!" and then adds it back only when needed, so calling it again
            // gives the same title, and "Audio!" with no errors becomes "Audio".
            var huboErrores = controls.Any(c => _controlesConError.Contains(c));
            var textSinError = tab.Text.TrimEnd(new char[] { '!' });
            tab.Text = textSinError + (huboErrores ? "!" : "");
        }

        private void OnNumeroSensorChanged()
        {
            // Raised while the DataSource and SelectedValue change, so the selection handler
            // ignores the events these assignments fire.
            _estaCambiandoSensores = true;

            _cbSensor.DataSource = SensoresDisponibles
                .Select(sensor => new SensorItemView(sensor)
                {
                    StringResources = ResourceManager
                }).ToArray();
            _cbSensor.ValueMember = "Name";
            _cbSensor.DisplayMember = "LocalizedName";
            // A null SensorActual is turned into "" before it is matched against the items' Name.
            _cbSensor.SelectedValue = (SensorActual ?? "");

            _estaCambiandoSensores = false;
        }

        private void OnOpcionesDisparoCambio()
        {
            OnOpcionesNivelCambio();
        }

        /// <summary>
        /// The time picker is enabled only for Pulso together with DuracionTiempo. Pulso with
        /// DuracionAudio disables the emitter source and, if it was selected, switches the source
        /// to Nada. Nivel, or Pulso with DuracionTiempo, enables the emitter source again.
        /// </summary>
        private void OnOpcionesNivelCambio()
        {
            var habilitarTiempo = _opDuracionTiempo.Checked && _opPulso.Checked;
            _tpickDuracion.Enabled = habilitarTiempo;

            if (_opPulso.Checked)
            {
                if (!habilitarTiempo)
                {
                    if (_opFuenteEmisor.Checked)
                    {
                        _opFuenteNada.Checked = true;
                    }
                    _opFuenteEmisor.Enabled = false;
                }
                else
                {
                    _opFuenteEmisor.Enabled = true;
                }
            }
            else
            {
                _opFuenteEmisor.Enabled = true;
            }

            RefrescarControlador();
        }

        private void OnHayCambiosChanged()
        {
        }

        /// <summary>
        /// A local value goes straight to the picker. A remote value marks the button busy and asks
        /// the controller for a description. The continuation runs on the UI thread, clears the
        /// busy state and shows the text.
        /// </summary>
        private void OnArchivoChanged()
        {
            if (Controller == null)
            {
                return;
            }

            if (EsAudioLocal)
            {
                _apAudioEvento.Archivo = Audio;
            }
            else
            {
                SetControlArchivoRemotoOcupado(true);
                Controller.DescribirAudio(Audio)
                    .ContinueOnUI((t) =>
                    {
                        SetControlArchivoRemotoOcupado(false);
                        _buttonDisplayArchivoRemoto.Text = t.Result;
                    });
            }
        }

        private void SetControlArchivoRemotoOcupado(bool ocupado)
        {
            // Disables the remote button and shows the wait cursor while a description is pending.
            _buttonDisplayArchivoRemoto.Enabled = !ocupado;
            _buttonDisplayArchivoRemoto.UseWaitCursor = ocupado;
        }

        /// <summary>
        /// Several synchronous events collapse into one refresh. For example, the TipoDisparo
        /// setter fires several CheckedChanged handlers, but only the first one queues, and a
        /// single RefrescarCambios runs after the current message.
        /// </summary>
        private void RefrescarControlador()
        {
            // BeginInvoke needs a window handle, so edits made before the handle exists are not
            // forwarded.
            if (!IsHandleCreated)
            {
                return;
            }

            if (!_refrescoControladorPendiente)
            {
                _refrescoControladorPendiente = true;
                BeginInvoke(new Action(() =>
                {
                    Controller.RefrescarCambios();
                    _refrescoControladorPendiente = false;
                }));
            }
        }

        private async void _btSelectRemoteFile_Click(object sender, EventArgs e)
        {
            await SeleccionarArchivoParaEvento();
        }

        /// <summary>
        /// Switches which audio control is visible, then shows the current audio in it.
        /// </summary>
        private void OnEsAudioLocalChanged()
        {
            _panelArchivoLocal.Visible = EsAudioLocal;
            _buttonDisplayArchivoRemoto.Visible = !EsAudioLocal;
            OnArchivoChanged();
        }

        private void _cboxCalidad_SelectedIndexChanged(object sender, EventArgs e)
        {
            RefrescarControlador();
        }

        private void _configurador_DispositivosStateChanged(object sender, EventArgs e)
        {
            RefrescarControlador();
        }

        /// <summary>
        /// Asks the controller which other events use the device named by e.Item. With none, the
        /// item gets no decoration. Otherwise the warning holds a header line followed by one "-
        /// name" line for each event.
        /// </summary>
        private void _configurador_DecorandoDispositivo(object sender, DecorandoItemEventArgs<string> e)
        {
            var dispositivosUsadosEnOtrosEventosConSensor = Controller
                            .GetOtrosEventosConDispositivoDestino(e.Item);
            if (!dispositivosUsadosEnOtrosEventosConSensor.Any())
            {
                return;
            }

            var content = new StringBuilder()
                .AppendLine(GetString("edicioneventoelg.aviso.disposivo_usado_otros_eventos_sensor"));

            foreach (var nombre in dispositivosUsadosEnOtrosEventosConSensor)
            {
                content.Append("- ")
                    .AppendLine(nombre);
            }

            e.Decoracion = DecoracionItem.CrearAdvertencia(content.ToString());
        }
    }
}
