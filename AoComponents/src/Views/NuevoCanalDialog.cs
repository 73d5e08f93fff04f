/*
 * Runs a Windows Forms dialog that collects the settings for a new audio stream fed by local
 * files, an online URL list or capture from an output device that has no stream yet, and starts
 * creating it. The constructor works out the next stream number and fills the localized texts, and
 * the Load handler then lists the free output devices. Radio buttons set Tipo, which picks the
 * branch taken on Create. That branch gathers tracks or URLs through a further dialog, builds the
 * matching parameters object and passes it to MusicStreamCreator. The resulting task is exposed
 * through CreationTask, and when the permanent box is checked a continuation registers the
 * finished stream's player with the permanent-stream manager.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using ZenteTo.Playlists;
using TelveRel;
using TelveRel.Extensions;
using TelveRel.Localization;
using Evbeto.AIP;
using AoComponents.Controllers;
using Evbeto.AIP.Helpers;
using Evbeto.AIP.Implementations;
using ControllersExtensions = TelveRel.Extensions.ControllersExtensions;

namespace AoComponents.Views {
    /// <summary>
    /// Modal dialog whose caller reads DialogResult and, on OK, awaits CreationTask to get the
    /// created stream.
    /// </summary>
    public class NuevoCanalDialog : DialogBase {
        /// <summary>
        /// Bound as the Value of each _cboxOrigenInicial item. Archivos is 0 and the rest follow as
        /// 1, 2 and 3, but the combo lists ArchivoM3U before PlaylistInterna, so display order is
        /// not numeric order.
        /// </summary>
        private enum ModoPistasIniciales {
            Archivos = 0,
            Directorio,
            PlaylistInterna,
            ArchivoM3U
        }

        /// <summary>
        /// Generated once per dialog and passed as UID to whichever parameters are built, so every
        /// creation from this dialog carries the same identifier.
        /// </summary>
        private readonly Guid _uid = Guid.NewGuid();
        /// <summary>
        /// Supplies the existing streams, the name length limit, the output devices and the player
        /// repository that every step of the dialog reads.
        /// </summary>
        private readonly IAudioStreamControl _streamSource;

        /// <summary>
        /// Set by any keypress in the name box and read by OnTipoChanged to stop replacing the
        /// name.
        /// </summary>
        private bool _nombrePorDefectoCambio;
        /// <summary>
        /// Computed once in Init and shown to the user plus one in the default names.
        /// </summary>
        private uint _idAsignado;

        public uint IDAsignado
        {
            get;
            set;
        }

        /// <summary>
        /// Chooses the branch in _btCrear_Click. Init sets it to LocalFiles and
        /// Option_CheckedChanged updates it afterwards.
        /// </summary>
        public StreamContentType Tipo
        {
            get;
            set;
        }

        /// <summary>
        /// Starts as an already-cancelled task, so a caller that reads it after the dialog was
        /// closed without creating anything gets a cancelled task instead of null.
        /// </summary>
        public Task<AipStream> CreationTask { get; private set; } = CreateCancelledTask();

        /// <summary>
        /// InitializeComponent must come first because Init reads and wires the designer controls.
        /// Init can throw MaxAudioStreamException, in which case no dialog object is returned.
        /// </summary>
        public NuevoCanalDialog(IAudioStreamControl streamControl) {
            InitializeComponent();
            _streamSource = streamControl;

            Init();
        }


        /// <summary>
        /// The order of steps matters: the number must exist before the texts that show it, and the
        /// radio handlers are attached only after the controls hold their initial values.
        /// </summary>
        private void Init() {
            // The new number is one past the highest existing StreamNumber, not the count of
            // streams. For example, streams 0, 1 and 4 give 5. With no streams it is 0.
            _idAsignado = _streamSource.LocalStreams.Any()
                                 ? _streamSource.LocalStreams.Max(stream => stream.StreamNumber) + 1
                                 : 0;

            // Numbers above 255 are refused here, in the constructor, so the dialog is never shown
            // once that range is used up.
            if (_idAsignado > 255)
                throw new MaxAudioStreamException();

            // Caps typing at the stream service's limit, so a name that is too long never reaches
            // the parameters objects.
            _txNombre.MaxLength = _streamSource.StreamNameMaxLength;

            // Matches the designer, where _opFuentesLocales is the option checked at start.
            Tipo = StreamContentType.LocalFiles;

            // Create validates and closes only on success; Cancel always closes.
            _btCrear.Click += _btCrear_Click;
            _btCancelar.Click += _btCancelar_Click;

            // Keeps the two restore checkboxes usable only while the permanent option is checked.
            _chkPermanente.CheckedChanged += _chkPermanente_CheckedChanged;
            // Stays disabled until the capture option is checked, which _opCaptura_CheckedChanged
            // toggles.
            _comboDispositivosSalida.Enabled = false;

            // Runs after _idAsignado is set, because the default name is formatted from it.
            CargarIdiomaActual();

            // Brings the enabled state of the dependent controls in line with the designer
            // defaults. Their change handlers are not attached yet, so nothing else would do it
            // for the initial state.
            OnFuentePistasCambio();
            OnPermanenteCambio();

            // Attached after CargarIdiomaActual so that filling the texts and combo values does
            // not raise these handlers.
            _opCaptura.CheckedChanged += Option_CheckedChanged;
            _opFuentesLocales.CheckedChanged += Option_CheckedChanged;
            _opFuentesOnline.CheckedChanged += Option_CheckedChanged;

            // Marks the name as edited by hand.
            _txNombre.KeyPress += _txNombre_KeyPress;
            // Device listing waits until Load, so it reflects the devices that are free when the
            // dialog is shown.
            Load += this_Load;
        }


        /// <summary>
        /// Validates the name, then runs the branch for the current Tipo. Each branch that succeeds
        /// stores a new CreationTask before closing, so the caller never sees OK paired with the
        /// initial cancelled task.
        /// </summary>
        private void _btCrear_Click(object sender, EventArgs e) {
            if (!ComprobarDatos()) {
                MessageBox.Show(ResourceManager.GetString("NuevoCanalFrm.MessageBox.FalloValidacion.text"),
                                Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // A Tipo value with no case here leaves the dialog open with nothing created.
            switch (Tipo) {
                case StreamContentType.SoundOutputDevice:
                    // Capture needs no track selection, so this branch always closes the dialog.
                    CreationTask = CrearCanalSalidaAudioAsync();
                    // DialogResult is set before Close so the caller sees OK.
                    DialogResult = DialogResult.OK;

                    Close();

                    break;

                case StreamContentType.LocalFiles: {
                        var tracks = ObtenerPistasIniciales();

                        // An empty list means the user backed out of picking tracks. The dialog
                        // stays open and CreationTask keeps its previous value.
                        if (!tracks.Any())
                            break;

                        // Creation begins here; the dialog does not wait for it to finish.
                        CreationTask = CrearCanalLocalAsync(tracks);

                        DialogResult = DialogResult.OK;
                        Close();

                        break;
                    }

                case StreamContentType.Online: {
                        string url;
                        // url receives the absolute URI of the chosen list and pistas the tracks
                        // read from it.
                        var pistas = ObtenerUrlsIniciales(out url);

                        // An empty list means the URL dialog was cancelled or returned no tracks.
                        // The dialog stays open, as in the local case.
                        if (!pistas.Any())
                            break;

                        CreationTask = CrearCanalOnlineAsync(url, pistas);
                        
                        DialogResult = DialogResult.OK;
                        Close();

                        break;
                    }
            }
        }


        /// <summary>
        /// Turns the chosen tracks into online resources, starts creation of the online stream, and
        /// returns the task that completes with the new stream.
        /// </summary>
        private Task<AipStream> CrearCanalOnlineAsync(string url, PlaylistTrack[] pistas) {
            // Each resource's Position is its index in the returned track list, starting at 0.
            var onlineResources = pistas.Select((pista, idx) =>
                                                new OnlineResource {
                                                    Position = idx,
                                                    Location = pista.Source,
                                                    Name = pista.Title
                                                }).ToArray();

            // A new creator is made on each call; the dialog holds no reference to it after
            // creation is started.
            var creator = new MusicStreamCreator(_streamSource);
            var streamParams = CrearConfiguracionParaOnline(url, onlineResources);
            // The returned object gives both the start option and the Task that is handed back,
            // and it is the options object the permanent continuation attaches to.
            var streamController = creator.CreateForOnlineEndpointAsync(streamParams);

            // Starts the first resource, index 0, in list order.
            if (_chkInicioAutomatico.Checked)
                streamController.StartResource(0);

            ContinuarConPermanenteSiMarcado(streamController);

            return streamController.Task;
        }


        /// <summary>
        /// Same flow as the online case, but with file paths and the loop and shuffle settings.
        /// </summary>
        private Task<AipStream> CrearCanalLocalAsync(IEnumerable<string> pistasIniciales) {
            var creator = new MusicStreamCreator(_streamSource);
            var streamParams = CrearConfiguracionParaArchivos(pistasIniciales.ToArray());
            var streamController = creator.CreateForLocalFilesAsync(streamParams);

            // StartTrack returns the object whose Task is used, so the variable is reassigned. The
            // first initial track is index 0.
            if (_chkInicioAutomatico.Checked)
                streamController = streamController.StartTrack(0);

            ContinuarConPermanenteSiMarcado(streamController);

            return streamController.Task;
        }


        /// <summary>
        /// Capture has no auto-start step here, so the auto-start checkbox does not affect this
        /// kind of stream.
        /// </summary>
        private Task<AipStream> CrearCanalSalidaAudioAsync() {
            var creator = new MusicStreamCreator(_streamSource);
            var streamParams = CrearConfiguracionParaCaptura();
            var streamController = creator.CreateFromSoundDeviceAsync(streamParams);

            ContinuarConPermanenteSiMarcado(streamController);

            return streamController.Task;
        }
        

        /// <summary>
        /// Leaves CreationTask as the initial cancelled task, because CreationTask is replaced only
        /// right before a successful close.
        /// </summary>
        private void _btCancelar_Click(object sender, EventArgs e) {
            DialogResult = DialogResult.Cancel;
            Close();
        }


        /// <summary>
        /// Name validation is currently the only check. The &amp;= form lets further checks be
        /// added without skipping any of them.
        /// </summary>
        private bool ComprobarDatos() {
            var correcto = true;

            correcto &= ValidarNombre();

            return correcto;
        }


        /// <summary>
        /// Registers the stream as permanent once creation ends, and only when the permanent box is
        /// checked at the moment Create is pressed.
        /// </summary>
        private void ContinuarConPermanenteSiMarcado(IStreamAsyncCreationOptions options) {
            if (!_chkPermanente.Checked)
                return;

            // This continuation runs only after creation finishes. t.Result rethrows if creation
            // failed or was cancelled, so nothing is registered in that case. The two restore
            // checkboxes are read when the continuation runs, not when Create was clicked.
            options.Task.ContinueWith(t => {
                var stream = t.Result;
                // The new player is looked up by the created stream's ID and registered at
                // Point.Empty, together with the two restore flags.
                ServiceLocator.Instancia().GestorCanalesPermanentes.AddCanalPermanente(GetStreamPlayer(stream.ID),
                                                                                       Point.Empty,
                                                                                       _chkRestaurarReproduccion.Checked,
                                                                                       _chkRestaurarDispositivos.Checked);
            });
        }


        private IStreamPlayer GetStreamPlayer(Guid uid) {
            // Searches the local, online and output-device players together. Single requires
            // exactly one player with this stream ID across all three lists and throws on zero or
            // on more than one.
            return new IEnumerable<IStreamPlayer>[] {
                _streamSource.PlayerRepository.LocalFilesStreamPlayers.Cast<IStreamPlayer>(),
                _streamSource.PlayerRepository.OnlineStreamPlayers.Cast<IStreamPlayer>(),
                _streamSource.PlayerRepository.OutputDeviceStreamPlayers.Cast<IStreamPlayer>()
            }.SelectMany(e => e).Single(p => p.Stream.ID == uid);
        }


        /// <summary>
        /// Only local streams carry Repeat and Random; they come straight from the loop and shuffle
        /// checkboxes.
        /// </summary>
        private LocalFilesStreamCreationParameters CrearConfiguracionParaArchivos(string[] pistasIniciales) {
            return new LocalFilesStreamCreationParameters {
                Stereo = _opEstereo.Checked,
                Name = _txNombre.Text,
                Quality = (AudioQuality)_cboxCalidad.SelectedValue,
                UID = _uid,
                InitialTracks = pistasIniciales,
                Repeat = _chkBucle.Checked,
                Random = _chkAleatorio.Checked
            };
        }


        /// <summary>
        /// urlBase is the list's absolute URI; each resource keeps the source and title of one
        /// track.
        /// </summary>
        private OnlineStreamCreationParameters CrearConfiguracionParaOnline(string urlBase, OnlineResource[] resourcesFromLocation) {
            return new OnlineStreamCreationParameters {
                Name = _txNombre.Text,
                Stereo = _opEstereo.Checked,
                Quality = (AudioQuality)_cboxCalidad.SelectedValue,
                UID = _uid,
                Resources = resourcesFromLocation,
                Location = urlBase
            };
        }


        /// <summary>
        /// SelectedItem is cast to SoundOutputDevice. This branch can be chosen only while
        /// _opCaptura is enabled, which this_Load allows only when at least one free device was
        /// added.
        /// </summary>
        private OutputDeviceStreamCreationParameters CrearConfiguracionParaCaptura() {
            return new OutputDeviceStreamCreationParameters {
                                                                Name = _txNombre.Text,
                                                                Stereo = _opEstereo.Checked,
                                                                Quality = (AudioQuality)_cboxCalidad.SelectedValue,
                                                                UID = _uid,
                                                                Device = (SoundOutputDevice)_comboDispositivosSalida.SelectedItem
                                                            };
        }


        private void _txNombre_Validating(object sender, CancelEventArgs e) {
            e.Cancel = !ValidarNombre();
        }


        /// <summary>
        /// Returns false for an empty name or one equal to an existing stream name. Only the empty
        /// case sets an error message on the textbox.
        /// </summary>
        private bool ValidarNombre() {
            // Comprobar que el nombre de la emisora no coincide con el de ninguna emisora ya existente
            if (string.IsNullOrEmpty(_txNombre.Text)) {
                // An empty name marks the textbox through the error provider and fails validation.
                _errores.SetError(_txNombre, ResourceManager.GetString("nuevoCanalFrm.error.nombrevacio.text"));
                return false;
            }

            // A name counts as valid only if it differs from every existing stream name under
            // ordinal, case-sensitive comparison.
            return !_streamSource.LocalStreams.Select(canal => canal.Name)
                                 .Any(nombre => string.CompareOrdinal(_txNombre.Text, nombre) == 0);
        }


        /// <summary>
        /// Layout is suspended so that the many text changes cause a single relayout at
        /// ResumeLayout.
        /// </summary>
        private void CargarIdiomaActual() {
            SuspendLayout();

            _gboxAudio.Text = ResourceManager.GetString("NuevoCanalFrm._gboxAudio.Text");

            _btCrear.Text = ResourceManager.GetString("NuevoCanalFrm._btCrear.Text");

            Text = ResourceManager.GetString("NuevoCanalFrm.text");

            _chkBucle.Text = ResourceManager.GetString("NuevoCanalFrm._chkBucle.Text");
            _chkAleatorio.Text = ResourceManager.GetString("NuevoCanalFrm._chkAleatorio.Text");
            _chkInicioAutomatico.Text = ResourceManager.GetString("NuevoCanalFrm._chkInicioAutomatico.Text");

            _chkPermanente.Text = ResourceManager.GetString("NuevoCanalFrm._chkPermanente.Text");
            _ttip.SetToolTip(_chkPermanente, ResourceManager.GetString("NuevoCanalFrm._chkPermanente.ToolTip"));

            // The default name shows the new number plus one, so number 0 is displayed as 1.
            _txNombre.Text = string.Format(ResourceManager.GetString("NuevoCanalFrm._txNombre.Text"), _idAsignado + 1);
            _lbIniciarCon.Text = ResourceManager.GetString("NuevoCanalFrm._lbIniciarCon.Text");

            _opFuentesLocales.Text = ResourceManager.GetString("NuevoCanalFrm._opFuentesLocales.text");
            _opFuentesOnline.Text = ResourceManager.GetString("NuevoCanalFrm._opFuentesOnline.text");
            _chkRestaurarDispositivos.Text = ResourceManager.GetString("NuevoCanalFrm._chkRestaurarDispositivos.text");
            _chkRestaurarReproduccion.Text = ResourceManager.GetString("NuevoCanalFrm._chkRestaurarReproduccion.text");
            _gboxFuentes.Text = ResourceManager.GetString("NuevoCanalFrm._gboxFuentes.text");
            _opCaptura.Text = ResourceManager.GetString("NuevoCanalFrm._opCaptura.text");

            _lbNombre.Text = ResourceManager.GetString("common.nombre");
            _lbCalidad.Text = ResourceManager.GetString("common.calidad");

            _opMono.Text = ResourceManager.GetString("common.mono");
            _opEstereo.Text = ResourceManager.GetString("common.estereo");
            _btCancelar.Text = ResourceManager.GetString("common.cancelar");
            _gboxOpcionesCreacion.Text = ResourceManager.GetString("common.opciones");

            // The bindable items carry Text and Value members, which the two Member settings below
            // refer to by name.
            var settings = ResourceManager.GetBindableFromEnum<AudioQuality>();
            _cboxCalidad.DataSource = settings.Get();
            _cboxCalidad.DisplayMember = "Text";
            _cboxCalidad.ValueMember = "Value";
            // Medium is the preselected quality. SelectedValue is later cast straight to
            // AudioQuality, so the combo values must stay of that type.
            _cboxCalidad.SelectedValue = AudioQuality.Normal;

            // Each origin is paired with a resource key. Build resolves the keys through
            // ResourceManager into items with Text and Value, bound the same way as the quality
            // combo.
            var origenes = new ValueStringBuilder<ModoPistasIniciales>()
                .Add(ModoPistasIniciales.Archivos, "seleccionfuentepistasdlg._opplaylistarchivos.text")
                .Add(ModoPistasIniciales.Directorio, "seleccionfuentepistasdlg._opplaylistcarpeta.text")
                .Add(ModoPistasIniciales.ArchivoM3U, "seleccionfuentepistasdlg._opplaylistm3u.text")
                .Add(ModoPistasIniciales.PlaylistInterna, "seleccionfuentepistasdlg._opplaylistplaylist.text")
                .Build(ResourceManager);

            _cboxOrigenInicial.DataSource = origenes;
            _cboxOrigenInicial.DisplayMember = "Text";
            _cboxOrigenInicial.ValueMember = "Value";
            // Later cast straight to ModoPistasIniciales, so the bound values must stay of that
            // enum type.
            _cboxOrigenInicial.SelectedValue = ModoPistasIniciales.Archivos;

            ResumeLayout();
        }


        /// <summary>
        /// Fills the capture combo with the devices that have no stream yet and picks a default
        /// selection from them.
        /// </summary>
        private void this_Load(object sender, EventArgs e) {
            SoundOutputDevice dispositivoSalidaPredeterminado = null;

            foreach (var dispositivo in _streamSource.SoundOutputDevices) {
                // Devices that already have a stream attached are left out, so only free devices
                // can be captured.
                if (dispositivo.Stream != null)
                    continue;

                _comboDispositivosSalida.Items.Add(dispositivo);

                if (dispositivo.Default)
                    dispositivoSalidaPredeterminado = dispositivo;
            }

            // With no free device the capture option is disabled, and the combo keeps no selection
            // or display member.
            if (_comboDispositivosSalida.Items.Count == 0) {
                _opCaptura.Enabled = false;
                return;
            }

            // Set only when there are items, so each device is shown by its Name property.
            _comboDispositivosSalida.DisplayMember = "Name";

            // Prefers the system default device when it is free; otherwise the first free one.
            if (dispositivoSalidaPredeterminado == null)
                _comboDispositivosSalida.SelectedIndex = 0;
            else
                _comboDispositivosSalida.SelectedItem = dispositivoSalidaPredeterminado;
        }


        private void Format_SalidaPorDefecto(object sender, ConvertEventArgs e) {
            var dispositivo = (SoundOutputDevice)_comboDispositivosSalida.SelectedItem;
            e.Value = dispositivo.Default;
        }


        private void Option_CheckedChanged(object sender, EventArgs e) {
            var opcion = (RadioButton)sender;

            // A radio-button switch raises this event on both the button being cleared and the one
            // being checked. Only the checked one updates Tipo, so each switch is applied once.
            if (!opcion.Checked)
                return;

            // Track origin, shuffle and loop apply only to local files, so they are disabled for
            // online and capture.
            _cboxOrigenInicial.Enabled = _opFuentesLocales.Checked;
            _chkAleatorio.Enabled = _opFuentesLocales.Checked;
            _chkBucle.Enabled = _opFuentesLocales.Checked;

            // Checked in the order capture, then online; any other checked option, meaning the
            // local one, gives LocalFiles.
            if (opcion == _opCaptura) {
                Tipo = StreamContentType.SoundOutputDevice;
                return;
            }

            if (opcion == _opFuentesOnline) {
                Tipo = StreamContentType.Online;
                return;
            }

            Tipo = StreamContentType.LocalFiles;
        }


        private void _txNombre_KeyPress(object sender, KeyPressEventArgs e) {
            // Any keypress in the name box counts as a manual edit, even one that leaves the text
            // unchanged.
            _nombrePorDefectoCambio = true;
        }


        /// <summary>
        /// Wired in InitializeComponent, so it runs before Option_CheckedChanged on the same
        /// button. It also runs on uncheck, which is what disables the combo again.
        /// </summary>
        private void _opCaptura_CheckedChanged(object sender, EventArgs e) {
            _comboDispositivosSalida.Enabled = _opCaptura.Checked;
        }


        /// <summary>
        /// Opens the track picker for the chosen origin and returns what it yields. The caller
        /// treats an empty result as a cancelled selection.
        /// </summary>
        private string[] ObtenerPistasIniciales() {
            // The cast depends on the combo having been bound with ModoPistasIniciales values in
            // CargarIdiomaActual.
            switch ((ModoPistasIniciales)_cboxOrigenInicial.SelectedValue) {
                case ModoPistasIniciales.Archivos:
                    return SeleccionFuentePistasDialog.GetPistasDesdeArchivo();

                case ModoPistasIniciales.Directorio:
                    return SeleccionFuentePistasDialog.GetPistasDesdeCarpeta();

                case ModoPistasIniciales.PlaylistInterna:
                    return SeleccionFuentePistasDialog.GetPistasDesdePlaylist();

                case ModoPistasIniciales.ArchivoM3U:
                    return SeleccionFuentePistasDialog.GetPistasDesdeM3u();

                default:
                    // An unknown origin yields no tracks, which the caller treats like a cancelled
                    // selection.
                    return new string[0];
            }
        }


        /// <summary>
        /// Shows the URL selection dialog modally and returns its tracks, handing the list's
        /// address back through the out parameter.
        /// </summary>
        private PlaylistTrack[] ObtenerUrlsIniciales(out string pathPathList) {
            var ctrl = new SeleccionUrlController();

            if (!ctrl.ShowAsFormDialog()) {
                // On cancel the URL is empty and the track array has no elements. The caller
                // checks only the array.
                pathPathList = "";
                return new PlaylistTrack[0];
            }

            // AbsoluteUri gives the full URI string that becomes the stream's Location.
            pathPathList = ctrl.Result.Url.AbsoluteUri;
            return ctrl.Result.Pistas;
        }

        /// <summary>
        /// Disables loop and origin choice for online streams. In Init, Tipo is LocalFiles, so both
        /// start enabled.
        /// </summary>
        private void OnFuentePistasCambio() {
            var enViva = Tipo == StreamContentType.Online;

            _chkBucle.Enabled = !enViva;
            _cboxOrigenInicial.Enabled = !enViva;
        }


        /// <summary>
        /// Forwards the checkbox change so the restore options follow it.
        /// </summary>
        private void _chkPermanente_CheckedChanged(object sender, EventArgs e) {
            OnPermanenteCambio();
        }


        /// <summary>
        /// The designer leaves _chkPermanente unchecked, so the restore checkboxes start disabled
        /// after Init.
        /// </summary>
        private void OnPermanenteCambio() {
            var habilitar = _chkPermanente.Checked;

            _chkRestaurarDispositivos.Enabled = habilitar;
            _chkRestaurarReproduccion.Enabled = habilitar;
        }


        private void OnTipoChanged() {
            // Once the user has typed in the name box, the name is no longer replaced on a type
            // change.
            if (_nombrePorDefectoCambio)
                return;

            string nombre;

            switch (Tipo) {
                case StreamContentType.Online:
                    nombre = ResourceManager.GetString("NuevoCanalFrm._txNombre.Text_online", _idAsignado + 1);
                    break;

                case StreamContentType.SoundOutputDevice:
                    nombre = ResourceManager.GetString("NuevoCanalFrm._txNombre.Text_captura", _idAsignado + 1);
                    break;

                default:
                    nombre = ResourceManager.GetString("NuevoCanalFrm._txNombre.Text", _idAsignado + 1);
                    break;
            }

            _txNombre.Text = nombre;
            OnFuentePistasCambio();
        }

        private static Task<AipStream> CreateCancelledTask() {
            // TrySetCanceled on a fresh source always succeeds, so the returned task is already in
            // the Canceled state.
            var c = new TaskCompletionSource<AipStream>();
            c.TrySetCanceled();

            return c.Task;
        }

        #region Código generado por el Diseñador de Windows Forms

        /// <summary>
        /// components owns the tooltip and the error provider, so disposing it also frees those
        /// two.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Local files, stereo and auto-start are the options checked at start,
        /// _btCancelar carries DialogResult.Cancel, and _opCaptura's designer handler is wired
        /// here, ahead of the handlers added in Init.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this._comboDispositivosSalida = new System.Windows.Forms.ComboBox();
            this._gboxOpcionesCreacion = new System.Windows.Forms.GroupBox();
            this._chkRestaurarReproduccion = new System.Windows.Forms.CheckBox();
            this._chkRestaurarDispositivos = new System.Windows.Forms.CheckBox();
            this._chkPermanente = new System.Windows.Forms.CheckBox();
            this._chkInicioAutomatico = new System.Windows.Forms.CheckBox();
            this._opCaptura = new System.Windows.Forms.RadioButton();
            this._gboxFuentes = new System.Windows.Forms.GroupBox();
            this._opFuentesLocales = new System.Windows.Forms.RadioButton();
            this._opFuentesOnline = new System.Windows.Forms.RadioButton();
            this._lbIniciarCon = new System.Windows.Forms.Label();
            this._cboxOrigenInicial = new System.Windows.Forms.ComboBox();
            this._ttip = new System.Windows.Forms.ToolTip(this.components);
            this._btCrear = new System.Windows.Forms.Button();
            this._btCancelar = new System.Windows.Forms.Button();
            this._lbCalidad = new System.Windows.Forms.Label();
            this._cboxCalidad = new System.Windows.Forms.ComboBox();
            this._chkBucle = new System.Windows.Forms.CheckBox();
            this._opEstereo = new System.Windows.Forms.RadioButton();
            this._opMono = new System.Windows.Forms.RadioButton();
            this._gboxAudio = new System.Windows.Forms.GroupBox();
            this._txNombre = new System.Windows.Forms.TextBox();
            this._errores = new System.Windows.Forms.ErrorProvider(this.components);
            this._lbNombre = new System.Windows.Forms.Label();
            this._chkAleatorio = new System.Windows.Forms.CheckBox();
            this._gboxOpcionesCreacion.SuspendLayout();
            this._gboxFuentes.SuspendLayout();
            this._gboxAudio.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errores)).BeginInit();
            this.SuspendLayout();
            // 
            // _comboDispositivosSalida
            // 
            this._comboDispositivosSalida.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._comboDispositivosSalida.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._comboDispositivosSalida.FormattingEnabled = true;
            this._comboDispositivosSalida.Location = new System.Drawing.Point(29, 137);
            this._comboDispositivosSalida.Name = "_comboDispositivosSalida";
            this._comboDispositivosSalida.Size = new System.Drawing.Size(243, 21);
            this._comboDispositivosSalida.TabIndex = 2;
            // 
            // _gboxOpcionesCreacion
            // 
            this._gboxOpcionesCreacion.Controls.Add(this._chkRestaurarReproduccion);
            this._gboxOpcionesCreacion.Controls.Add(this._chkRestaurarDispositivos);
            this._gboxOpcionesCreacion.Controls.Add(this._chkPermanente);
            this._gboxOpcionesCreacion.Controls.Add(this._chkInicioAutomatico);
            this._gboxOpcionesCreacion.Location = new System.Drawing.Point(12, 386);
            this._gboxOpcionesCreacion.Name = "_gboxOpcionesCreacion";
            this._gboxOpcionesCreacion.Size = new System.Drawing.Size(289, 127);
            this._gboxOpcionesCreacion.TabIndex = 20;
            this._gboxOpcionesCreacion.TabStop = false;
            this._gboxOpcionesCreacion.Text = "_OPCIONES_";
            // 
            // _chkRestaurarReproduccion
            // 
            this._chkRestaurarReproduccion.AutoSize = true;
            this._chkRestaurarReproduccion.Location = new System.Drawing.Point(52, 97);
            this._chkRestaurarReproduccion.Name = "_chkRestaurarReproduccion";
            this._chkRestaurarReproduccion.Size = new System.Drawing.Size(198, 17);
            this._chkRestaurarReproduccion.TabIndex = 21;
            this._chkRestaurarReproduccion.Text = "_RESTAURAR_REPRODUCCION_";
            this._chkRestaurarReproduccion.UseVisualStyleBackColor = true;
            // 
            // _chkRestaurarDispositivos
            // 
            this._chkRestaurarDispositivos.AutoSize = true;
            this._chkRestaurarDispositivos.Location = new System.Drawing.Point(52, 74);
            this._chkRestaurarDispositivos.Name = "_chkRestaurarDispositivos";
            this._chkRestaurarDispositivos.Size = new System.Drawing.Size(186, 17);
            this._chkRestaurarDispositivos.TabIndex = 20;
            this._chkRestaurarDispositivos.Text = "_RESTAURAR_DISPOSITIVOS_";
            this._chkRestaurarDispositivos.UseVisualStyleBackColor = true;
            // 
            // _chkPermanente
            // 
            this._chkPermanente.AutoSize = true;
            this._chkPermanente.Location = new System.Drawing.Point(19, 51);
            this._chkPermanente.Name = "_chkPermanente";
            this._chkPermanente.Size = new System.Drawing.Size(113, 17);
            this._chkPermanente.TabIndex = 19;
            this._chkPermanente.Text = "_PERMANENTE_";
            this._chkPermanente.UseVisualStyleBackColor = true;
            // 
            // _chkInicioAutomatico
            // 
            this._chkInicioAutomatico.AutoSize = true;
            this._chkInicioAutomatico.Checked = true;
            this._chkInicioAutomatico.CheckState = System.Windows.Forms.CheckState.Checked;
            this._chkInicioAutomatico.Location = new System.Drawing.Point(19, 28);
            this._chkInicioAutomatico.Name = "_chkInicioAutomatico";
            this._chkInicioAutomatico.Size = new System.Drawing.Size(139, 17);
            this._chkInicioAutomatico.TabIndex = 18;
            this._chkInicioAutomatico.Text = "_INICIAR_AL_CREAR_";
            this._chkInicioAutomatico.UseVisualStyleBackColor = true;
            // 
            // _opCaptura
            // 
            this._opCaptura.AutoSize = true;
            this._opCaptura.Location = new System.Drawing.Point(6, 114);
            this._opCaptura.Name = "_opCaptura";
            this._opCaptura.Size = new System.Drawing.Size(129, 17);
            this._opCaptura.TabIndex = 23;
            this._opCaptura.Text = "_CANAL_CAPTURA_";
            this._opCaptura.UseVisualStyleBackColor = true;
            this._opCaptura.CheckedChanged += new System.EventHandler(this._opCaptura_CheckedChanged);
            // 
            // _gboxFuentes
            // 
            this._gboxFuentes.Controls.Add(this._comboDispositivosSalida);
            this._gboxFuentes.Controls.Add(this._opCaptura);
            this._gboxFuentes.Controls.Add(this._opFuentesLocales);
            this._gboxFuentes.Controls.Add(this._opFuentesOnline);
            this._gboxFuentes.Controls.Add(this._lbIniciarCon);
            this._gboxFuentes.Controls.Add(this._cboxOrigenInicial);
            this._gboxFuentes.Location = new System.Drawing.Point(12, 39);
            this._gboxFuentes.Name = "_gboxFuentes";
            this._gboxFuentes.Size = new System.Drawing.Size(289, 183);
            this._gboxFuentes.TabIndex = 30;
            this._gboxFuentes.TabStop = false;
            this._gboxFuentes.Text = "_FUENTES_";
            // 
            // _opFuentesLocales
            // 
            this._opFuentesLocales.AutoSize = true;
            this._opFuentesLocales.Checked = true;
            this._opFuentesLocales.Location = new System.Drawing.Point(6, 19);
            this._opFuentesLocales.Name = "_opFuentesLocales";
            this._opFuentesLocales.Size = new System.Drawing.Size(159, 17);
            this._opFuentesLocales.TabIndex = 21;
            this._opFuentesLocales.TabStop = true;
            this._opFuentesLocales.Text = "_CANAL_MUSICA_LOCAL_";
            this._opFuentesLocales.UseVisualStyleBackColor = true;
            // 
            // _opFuentesOnline
            // 
            this._opFuentesOnline.AutoSize = true;
            this._opFuentesOnline.Location = new System.Drawing.Point(6, 82);
            this._opFuentesOnline.Name = "_opFuentesOnline";
            this._opFuentesOnline.Size = new System.Drawing.Size(165, 17);
            this._opFuentesOnline.TabIndex = 22;
            this._opFuentesOnline.Text = "_CANAL_MUSICA_ONLINE_";
            this._opFuentesOnline.UseVisualStyleBackColor = true;
            // 
            // _lbIniciarCon
            // 
            this._lbIniciarCon.AutoSize = true;
            this._lbIniciarCon.Location = new System.Drawing.Point(32, 50);
            this._lbIniciarCon.Name = "_lbIniciarCon";
            this._lbIniciarCon.Size = new System.Drawing.Size(87, 13);
            this._lbIniciarCon.TabIndex = 8;
            this._lbIniciarCon.Text = "_INICIAR_CON_";
            // 
            // _cboxOrigenInicial
            // 
            this._cboxOrigenInicial.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cboxOrigenInicial.DropDownWidth = 200;
            this._cboxOrigenInicial.Location = new System.Drawing.Point(125, 47);
            this._cboxOrigenInicial.Name = "_cboxOrigenInicial";
            this._cboxOrigenInicial.Size = new System.Drawing.Size(146, 21);
            this._cboxOrigenInicial.TabIndex = 9;
            // 
            // _btCrear
            // 
            this._btCrear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btCrear.Location = new System.Drawing.Point(145, 519);
            this._btCrear.Name = "_btCrear";
            this._btCrear.Size = new System.Drawing.Size(75, 23);
            this._btCrear.TabIndex = 29;
            this._btCrear.Text = "_CREAR_";
            this._btCrear.UseVisualStyleBackColor = true;
            // 
            // _btCancelar
            // 
            this._btCancelar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btCancelar.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btCancelar.Location = new System.Drawing.Point(226, 519);
            this._btCancelar.Name = "_btCancelar";
            this._btCancelar.Size = new System.Drawing.Size(75, 23);
            this._btCancelar.TabIndex = 28;
            this._btCancelar.Text = "_CANCELAR";
            this._btCancelar.UseVisualStyleBackColor = true;
            // 
            // _lbCalidad
            // 
            this._lbCalidad.AutoSize = true;
            this._lbCalidad.Location = new System.Drawing.Point(14, 22);
            this._lbCalidad.Name = "_lbCalidad";
            this._lbCalidad.Size = new System.Drawing.Size(65, 13);
            this._lbCalidad.TabIndex = 17;
            this._lbCalidad.Text = "_CALIDAD_";
            // 
            // _cboxCalidad
            // 
            this._cboxCalidad.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cboxCalidad.FormattingEnabled = true;
            this._cboxCalidad.Location = new System.Drawing.Point(107, 19);
            this._cboxCalidad.Name = "_cboxCalidad";
            this._cboxCalidad.Size = new System.Drawing.Size(165, 21);
            this._cboxCalidad.TabIndex = 16;
            // 
            // _chkBucle
            // 
            this._chkBucle.AutoSize = true;
            this._chkBucle.Location = new System.Drawing.Point(17, 89);
            this._chkBucle.Name = "_chkBucle";
            this._chkBucle.Size = new System.Drawing.Size(67, 17);
            this._chkBucle.TabIndex = 15;
            this._chkBucle.Text = "_LOOP_";
            this._chkBucle.UseVisualStyleBackColor = true;
            // 
            // _opEstereo
            // 
            this._opEstereo.AutoSize = true;
            this._opEstereo.Checked = true;
            this._opEstereo.Location = new System.Drawing.Point(126, 55);
            this._opEstereo.Name = "_opEstereo";
            this._opEstereo.Size = new System.Drawing.Size(88, 17);
            this._opEstereo.TabIndex = 14;
            this._opEstereo.TabStop = true;
            this._opEstereo.Text = "_ESTEREO_";
            this._opEstereo.UseVisualStyleBackColor = true;
            // 
            // _opMono
            // 
            this._opMono.AutoSize = true;
            this._opMono.Location = new System.Drawing.Point(17, 55);
            this._opMono.Name = "_opMono";
            this._opMono.Size = new System.Drawing.Size(70, 17);
            this._opMono.TabIndex = 13;
            this._opMono.Text = "_MONO_";
            this._opMono.UseVisualStyleBackColor = true;
            // 
            // _gboxAudio
            // 
            this._gboxAudio.Controls.Add(this._chkAleatorio);
            this._gboxAudio.Controls.Add(this._lbCalidad);
            this._gboxAudio.Controls.Add(this._cboxCalidad);
            this._gboxAudio.Controls.Add(this._chkBucle);
            this._gboxAudio.Controls.Add(this._opEstereo);
            this._gboxAudio.Controls.Add(this._opMono);
            this._gboxAudio.Location = new System.Drawing.Point(12, 228);
            this._gboxAudio.Name = "_gboxAudio";
            this._gboxAudio.Size = new System.Drawing.Size(289, 152);
            this._gboxAudio.TabIndex = 27;
            this._gboxAudio.TabStop = false;
            this._gboxAudio.Text = "_AUDIO_";
            // 
            // _txNombre
            // 
            this._txNombre.Location = new System.Drawing.Point(95, 9);
            this._txNombre.Name = "_txNombre";
            this._txNombre.Size = new System.Drawing.Size(175, 20);
            this._txNombre.TabIndex = 26;
            // 
            // _errores
            // 
            this._errores.ContainerControl = this;
            // 
            // _lbNombre
            // 
            this._lbNombre.AutoSize = true;
            this._lbNombre.Location = new System.Drawing.Point(12, 12);
            this._lbNombre.Name = "_lbNombre";
            this._lbNombre.Size = new System.Drawing.Size(66, 13);
            this._lbNombre.TabIndex = 25;
            this._lbNombre.Text = "_NOMBRE_";
            // 
            // _chkAleatorio
            // 
            this._chkAleatorio.AutoSize = true;
            this._chkAleatorio.Location = new System.Drawing.Point(17, 119);
            this._chkAleatorio.Name = "_chkAleatorio";
            this._chkAleatorio.Size = new System.Drawing.Size(86, 17);
            this._chkAleatorio.TabIndex = 18;
            this._chkAleatorio.Text = "_RANDOM_";
            this._chkAleatorio.UseVisualStyleBackColor = true;
            // 
            // NuevoCanalDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(313, 551);
            this.Controls.Add(this._gboxOpcionesCreacion);
            this.Controls.Add(this._gboxFuentes);
            this.Controls.Add(this._btCrear);
            this.Controls.Add(this._btCancelar);
            this.Controls.Add(this._gboxAudio);
            this.Controls.Add(this._txNombre);
            this.Controls.Add(this._lbNombre);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NuevoCanalDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "NuevoCanalDialog";
            this._gboxOpcionesCreacion.ResumeLayout(false);
            this._gboxOpcionesCreacion.PerformLayout();
            this._gboxFuentes.ResumeLayout(false);
            this._gboxFuentes.PerformLayout();
            this._gboxAudio.ResumeLayout(false);
            this._gboxAudio.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errores)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Container passed to the tooltip and error provider constructors, then disposed in
        /// Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ComboBox _comboDispositivosSalida;
        private System.Windows.Forms.GroupBox _gboxOpcionesCreacion;
        private System.Windows.Forms.CheckBox _chkRestaurarReproduccion;
        private System.Windows.Forms.CheckBox _chkRestaurarDispositivos;
        private System.Windows.Forms.CheckBox _chkPermanente;
        private System.Windows.Forms.CheckBox _chkInicioAutomatico;
        private System.Windows.Forms.RadioButton _opCaptura;
        private System.Windows.Forms.GroupBox _gboxFuentes;
        private System.Windows.Forms.RadioButton _opFuentesLocales;
        private System.Windows.Forms.RadioButton _opFuentesOnline;
        private System.Windows.Forms.Label _lbIniciarCon;
        private System.Windows.Forms.ComboBox _cboxOrigenInicial;
        private System.Windows.Forms.ToolTip _ttip;
        private System.Windows.Forms.Button _btCrear;
        private System.Windows.Forms.Button _btCancelar;
        private System.Windows.Forms.Label _lbCalidad;
        private System.Windows.Forms.ComboBox _cboxCalidad;
        private System.Windows.Forms.CheckBox _chkBucle;
        private System.Windows.Forms.RadioButton _opEstereo;
        private System.Windows.Forms.RadioButton _opMono;
        private System.Windows.Forms.GroupBox _gboxAudio;
        private System.Windows.Forms.TextBox _txNombre;
        private System.Windows.Forms.ErrorProvider _errores;
        private System.Windows.Forms.Label _lbNombre;
        private System.Windows.Forms.CheckBox _chkAleatorio;

        #endregion
    }
}
