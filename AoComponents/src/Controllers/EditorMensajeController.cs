/*
 * Backs a dialog that creates or edits a scheduled message. A caller loads a message with one of
 * the two Cargar methods, and the Mensaje setter writes its fields into the view. Once the view is
 * attached, OnViewChanged fetches the other stored messages and the audio file info, then fills
 * the view again. After each edit, RefrescarCambios builds a fresh message from the view, compares
 * it with the loaded one, collects per-field errors and updates the title. AceptarCambios swaps in
 * the edited message only when something changed. Audio file info and device sensor rows are
 * cached for the controller's lifetime.
 */
namespace AoComponents.Controllers {
    using AoComponents.Data;
    using AoComponents.Helpers;
    using AoComponents.Model;
    using AoComponents.Model.Devices;
    using AoComponents.Model.Messages;
    using AoComponents.Services;
    using AoComponents.Views;
    using ZenteTo;
    using ZenteTo.Providers;
    using TelveRel;
    using Evbeto.AIP;
    using Evbeto.AIP.Helpers;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;

    public class EditorMensajeController : BaseViewController<IEditorMensajeView>, IEditorMensajeController, IHaveDisplayName {
        /// <summary>
        /// Settings keys read by UltimoVolumenEspecialUsado: a flag for whether a general volume is
        /// in use, and its value.
        /// </summary>
        private const string TIENE_VOL_GENERAL_KEY = "edicionMensajeLannetor_tiene_vol_general";
        private const string VALOR_VOL_GENERAL_KEY = "edicionMensajeLannetor_valor_vol_general";

        private readonly IArchivosAudioProvider _audioProvider;
        private readonly IMensajesProgramadosStore _mensajesStore;
        private string _displayName;
        private bool _esNuevo;
        private MensajeProgramado _mensajeCargado;
        private MensajeProgramado[] _otrosMensajes;
        private ArchivoAudio _archivoInfoActual;

        /// <summary>
        /// Audio file info keyed by Id, filled by GetArchivoInfoAsync and SeleccionarAudio. The
        /// shown code only adds to it, so entries last as long as the controller.
        /// </summary>
        private List<ArchivoAudio> _cacheArchivos = new List<ArchivoAudio>();
        private readonly IRepositorioDispositivos _repositorioDispositivos = ServiceLocator.Instancia().Resolve<IRepositorioDispositivos>();
        /// <summary>
        /// Sensor rows for all devices, fetched on first use by blocking on the provider task's
        /// Result. CompleteNumberOfRelays and CreateNuevoDispositivoDestino share this one
        /// snapshot.
        /// </summary>
        private readonly Lazy<ZenteTo.Models.DispositivoSensorRow[]> _cacheSensoresDispositivos
                = new Lazy<ZenteTo.Models.DispositivoSensorRow[]>(() => ServiceLocator.Instance.Resolve<IDispositivoSensoresProvider>().Get().Result.ToArray());

        public ISensorNameProvider SensorNameProvider { get; } = ServiceLocator.Instancia().Resolve<ISensorNameProvider>();

        public EditorMensajeController(IMensajesProgramadosStore mensajesStore, IArchivosAudioProvider audioProvider) {
            _mensajesStore = mensajesStore;
            _audioProvider = audioProvider;
        }

        public event EventHandler DisplayNameChanged;

        public string DisplayName {
            get => _displayName;
            set {
                if (_displayName == value) return;
                _displayName = value;
                DisplayNameChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Assigning the instance already held does nothing. Any other value reloads the view
        /// through OnMensajeChanged.
        /// </summary>
        public MensajeProgramado Mensaje {
            get => _mensajeCargado;
            private set {
                if (_mensajeCargado == value) return;
                _mensajeCargado = value;
                OnMensajeChanged();
            }
        }

        /// <summary>
        /// Submission is refused while the view reports any error, so callers must check Errores
        /// first.
        /// </summary>
        public void AceptarCambios() {
            if (View.Errores.Any())
                throw new InvalidOperationException("Cannot submit with errors");

            // Without changes the loaded instance is kept as is. With changes it is replaced by a
            // new object built from the view, and the ID is copied across because
            // CrearMensajeDesdeVista never sets it. The field is written directly rather than
            // through the setter, so the view is not reloaded before it closes.
            if (View.HayCambios) {
                var id = _mensajeCargado.ID;
                _mensajeCargado = CrearMensajeDesdeVista();
                _mensajeCargado.ID = id;
            }
            View.Close(true);
        }

        public void Cancelar() {
            View.Close(false);
        }

        public void CargarMensajeParaCrearNuevo(MensajeProgramado mensaje) {
            _esNuevo = true;
            // New messages start with the stored general volume, or 0 when that setting is off.
            mensaje.VolumenEspecial = UltimoVolumenEspecialUsado();
            Mensaje = mensaje;
        }

        public void CargarMensajeParaEditar(MensajeProgramado mensaje) {
            _esNuevo = false;
            Mensaje = mensaje;
        }

        /// <summary>
        /// A cache hit returns at once. On a miss, the provider's first result is cached and
        /// returned, but only when some returned file is flagged for message use; otherwise the
        /// method returns null and caches nothing.
        /// </summary>
        public async System.Threading.Tasks.Task<ArchivoAudio> GetArchivoInfoAsync(string audioId) {
            var archivo = _cacheArchivos.SingleOrDefault(a => a.Id == audioId);
            if (archivo != null) return archivo;

            var archivos = await _audioProvider.GetArchivosAudioAsync(new[] { audioId }).ConfigureAwait(false);

            if (archivos.Where(a => a.Usos.HasFlag(UsoArchivoAudio.Mensajes)).Any()) {
                archivo = archivos.First();
                _cacheArchivos.Add(archivo);
                return archivo;
            } else {
                return null;
            }
        }

        /// <summary>
        /// Runs after each edit. HayCambios must be set before ActualizarDisplayName, because the
        /// title's trailing '*' is read from it.
        /// </summary>
        public void RefrescarCambios() {
            var mensaje = CrearMensajeDesdeVista();
            View.HayCambios = CompruebaSiHayCambiosConMensajeOriginal(mensaje);
            View.Errores = GetErroresMensaje(mensaje);
            ActualizarDisplayName();
        }

        public async System.Threading.Tasks.Task<ArchivoAudio> SeleccionarAudio(ArchivoAudio audioActual) {
            var titulo = ResourceManager.GetString("EditorMensajeController.seleccionararchivo.text");
            // When audioActual is null, no Id is passed, so the picker opens with nothing
            // preselected.
            var archivo = await _audioProvider.SeleccionarArchivoAsync(audioActual?.Id, titulo, UsoArchivoAudio.Mensajes);

            if (archivo != null) {
                // Insertamos el archivo en la caché por si no estaba.
                if (!_cacheArchivos.Any(a => a.Id == archivo.Id))
                    _cacheArchivos.Add(archivo);

                // Utilizamos el identificador del archivo obtenido, por si es nuevo.
                return archivo;
            } else {
                // Devolvemos el archivo actual.
                return audioActual;
            }
        }

        /// <summary>
        /// The caller does not wait for this method. The view is filled only after both lookups
        /// finish, and Mensaje must already be loaded because its Audio Id is read here.
        /// </summary>
        protected override async void OnViewChanged() {
            base.OnViewChanged();

            _otrosMensajes = await _mensajesStore.GetMensajesAsync();
            _archivoInfoActual = await GetArchivoInfoAsync(Mensaje.Audio);

            CargarDatosMensajeEnVista();
        }

        /// <summary>
        /// A new message gets a fixed title. An edited message gets its name formatted into the
        /// resource string, plus '*' while the view has unsaved changes.
        /// </summary>
        private void ActualizarDisplayName() {
            if (_esNuevo) {
                DisplayName = ResourceManager.GetString("edicionmensajedlg.text_plural_cero");
            } else {
                DisplayName = ResourceManager.GetString("edicionmensajedlg.text_plural_uno", _mensajeCargado.Nombre)
                        + (View.HayCambios ? "*" : "");
            }
        }

        private void CargarDatosMensajeEnVista() {
            if (View == null) return;

            // The flag stays true only while the fields below are written, and is cleared after
            // the last one.
            View.CargandoDesdeControlador = true;

            // Both the preview/closing-audio support and the local-audio flag follow whether the
            // provider's audio is local.
            View.SoportaAudioPrevioCierre = _audioProvider.EsAudioLocal;
            View.EsAudioLocal = _audioProvider.EsAudioLocal;
            View.NombreMensaje = _mensajeCargado.Nombre;
            View.EsLimitadoEnFechas = _mensajeCargado.EsLimitadoEnFechas;
            View.FechaFin = _mensajeCargado.FechaFin;
            View.FechaInicio = _mensajeCargado.FechaInicio;
            View.Audio = _archivoInfoActual;
            View.AudioCierre = _mensajeCargado.AudioCierre;
            View.AudioPrevio = _mensajeCargado.AudioPrevio;
            View.EsCiclo = _mensajeCargado.EsCiclo;
            View.Inicio = _mensajeCargado.Inicio;
            View.FinPeriodo = _mensajeCargado.FinPeriodo;
            View.IntervaloPeriodo = _mensajeCargado.IntervaloPeriodo;
            View.VolumenEspecial = _mensajeCargado.VolumenEspecial;
            View.Calidad = _mensajeCargado.Calidad;
            View.Dias = _mensajeCargado.Dias;
            // Each target device is completed with its digital-output relays that are not yet
            // actions, added unselected.
            View.Acciones = _mensajeCargado.Dispositivos.Select(CompleteNumberOfRelays).ToArray();
            // The duration-limit field is offered only when the message store supports limits.
            View.SoportaLimiteDuracion = _mensajesStore.Informacion.SoportaDuracionLimite;
            View.LimiteDuracion = _mensajeCargado.DuracionLimite;

            View.CargandoDesdeControlador = false;
        }

        /// <summary>
        /// ID is excluded because messages built from the view never carry one. Dias and
        /// Dispositivos are excluded from the field diff and compared element by element below,
        /// with devices matched through DeviceWithActionComparer.
        /// </summary>
        private bool CompruebaSiHayCambiosConMensajeOriginal(MensajeProgramado mensaje) {
            var CamposDescartables = new string[] { "ID", "Dispositivos", "Dias" };

            if (ObjectComparer.DiffFields(_mensajeCargado, mensaje)
                    .Where(f => !CamposDescartables.Contains(f))
                    .Any())
                return true;

            if (!ObjectComparer.HasSameElements(_mensajeCargado.Dias, mensaje.Dias))
                return true;

            if (!ObjectComparer.HasSameElements(_mensajeCargado.Dispositivos, mensaje.Dispositivos,
                    DeviceWithActionComparer.Default))
                return true;

            if (_mensajeCargado.DuracionLimite != mensaje.DuracionLimite)
                return true;

            return false;
        }

        /// <summary>
        /// The ID is left unset. DuracionLimite is null whenever the store does not support limits,
        /// whatever the view holds.
        /// </summary>
        private MensajeProgramado CrearMensajeDesdeVista() {
            return new MensajeProgramado {
                Nombre = View.NombreMensaje,
                Audio = View.Audio?.Id,
                Calidad = View.Calidad,
                Dias = View.Dias,
                AudioCierre = View.AudioCierre,
                AudioPrevio = View.AudioPrevio,
                EsCiclo = View.EsCiclo,
                Dispositivos = View.Acciones.ToArray(),
                Inicio = View.Inicio,
                FinPeriodo = View.FinPeriodo,
                IntervaloPeriodo = View.IntervaloPeriodo,
                EsLimitadoEnFechas = View.EsLimitadoEnFechas,
                FechaInicio = View.FechaInicio,
                FechaFin = View.FechaFin,
                VolumenEspecial = View.VolumenEspecial,
                DuracionLimite = View.SoportaLimiteDuracion ? View.LimiteDuracion : null
            };
        }

        /// <summary>
        /// With local audio and an empty Id, File.Exists gets an empty or null path and returns
        /// false, so both the "empty" and the "missing" errors are reported.
        /// </summary>
        private IEnumerable<string> GetErroresArchivoAudio(MensajeProgramado mensaje) {
            var vacio = string.IsNullOrEmpty(mensaje.Audio);
            var noExiste = View.EsAudioLocal && !System.IO.File.Exists(mensaje.Audio);

            if (vacio) yield return ResourceManager.GetString("EdicionMensajeLannetor.Error.audiovacio.text");
            if (noExiste) yield return ResourceManager.GetString("EdicionMensajeLannetor.Error.audioNoExiste.text");
        }

        private IEnumerable<string> GetErroresDiasSemana(MensajeProgramado mensaje) {
            if (mensaje.Dias.Length == 0) yield return ResourceManager.GetString("EdicionMensajeLannetor.error.NoDiasSemana.Text");
        }

        private IEnumerable<string> GetErroresDispositivos(MensajeProgramado mensaje) {
            if (!mensaje.Dispositivos.Any())
                yield return ResourceManager.GetString("EdicionMensajeLannetor.Error.SinDispositivos.Text");
        }

        /// <summary>
        /// Applies only to cycles. For example, Inicio 10:00 with FinPeriodo 09:00 is an error.
        /// </summary>
        private IEnumerable<string> GetErroresFinPeriodo(MensajeProgramado mensaje) {
            if (mensaje.EsCiclo && mensaje.Inicio > mensaje.FinPeriodo)
                yield return ResourceManager.GetString("EdicionMensajeLannetor.error.horaFinRepeticion");
        }

        private IEnumerable<string> GetErroresIntervaloPeriodo(MensajeProgramado mensaje) {
            if (mensaje.EsCiclo) {
                if (mensaje.IntervaloPeriodo == TimeSpan.Zero)
                    yield return ResourceManager.GetString("EdicionMensajeLannetor.error.ciclocero");
                // With Inicio 10:00, FinPeriodo 10:30 and an interval of 1h, the 30 minute window
                // is shorter than one interval, so an error is reported.
                if (mensaje.FinPeriodo - mensaje.Inicio < mensaje.IntervaloPeriodo)
                    yield return ResourceManager.GetString("EdicionMensajeLannetor.error.tiempoRepeticion");
            }
        }

        /// <summary>
        /// Keys match view field names. Entries with no messages are dropped, so an empty
        /// dictionary means the message is valid, which is what AceptarCambios checks through
        /// Errores.
        /// </summary>
        private IDictionary<string, string[]> GetErroresMensaje(MensajeProgramado mensaje) {
            var errores =
                new Dictionary<string, string[]> {
                    { "NombreMensaje", GetErroresNombreMensaje(mensaje).ToArray() },
                    { "Acciones", GetErroresDispositivos(mensaje).ToArray() },
                    { "Audio", GetErroresArchivoAudio(mensaje).ToArray() },
                    { "Dias", GetErroresDiasSemana(mensaje).ToArray() },
                    { "FinPeriodo", GetErroresFinPeriodo(mensaje).ToArray() },
                    { "IntervaloPeriodo", GetErroresIntervaloPeriodo(mensaje).ToArray() },
                    { "LimiteDuracion", GetErroresLimiteDuracion(mensaje).ToArray() }
                };

            // The keys are copied with ToArray first, because removing entries while enumerating
            // the dictionary would throw.
            foreach (var key in errores.Where(pair => pair.Value.Any() == false).Select(pair => pair.Key).ToArray()) {
                errores.Remove(key);
            }

            return errores;
        }

        private IEnumerable<string> GetErroresNombreMensaje(MensajeProgramado mensaje) {
            // Names are compared exactly and case-sensitively against the other stored messages,
            // skipping the one with the loaded message's ID. This relies on _otrosMensajes having
            // been loaded in OnViewChanged.
            var existe = _otrosMensajes.Where(m => m.Nombre == mensaje.Nombre).Where(m => m.ID != _mensajeCargado.ID).Any();

            if (string.IsNullOrWhiteSpace(mensaje.Nombre))
                yield return ResourceManager.GetString("edicionMensajeLannetor.Error.NombreVacio.text");

            if (existe)
                yield return ResourceManager.GetString("edicionMensajeLannetor.Error.NombreExiste.text");
        }

        /// <summary>
        /// A null limit means no limit and passes. Only a zero limit is rejected.
        /// </summary>
        private IEnumerable<string> GetErroresLimiteDuracion(MensajeProgramado mensaje) {
            if (mensaje.DuracionLimite.HasValue) {
                if( mensaje.DuracionLimite.Value == TimeSpan.Zero) {
                    yield return ResourceManager.GetString("edicionMensajeLannetor.Error.LimiteDuracionZero");
                }
            }
        }

        private void OnMensajeChanged() {
            CargarDatosMensajeEnVista();
        }

        /// <summary>
        /// Returns 0 when the general-volume flag is off; otherwise the stored value, or 50 if none
        /// is stored.
        /// </summary>
        private int UltimoVolumenEspecialUsado() {
            var applicationSettings = ServiceLocator.Instancia().Resolve<IApplicationSettings>();
            if (!applicationSettings.GetBool(TIENE_VOL_GENERAL_KEY, false)) return 0;

            return applicationSettings.GetInt(VALOR_VOL_GENERAL_KEY, 50);
        }

        public Evbeto.AIP.IDevice DispositivoPorMac(string mac) {
            return ServiceLocator.Instancia().Resolve<Evbeto.AIP.IDeviceControl>().DeviceByMac(mac);
        }

        public int RelaysCountForDevice(string mac) {
            return ServiceLocator.Instancia().Resolve<IRepositorioDispositivos>().DispositivoByMac(mac).RelayCount;
        }

        /// <summary>
        /// Existing actions are kept. Any digital-output sensor of the same MAC without a matching
        /// action name is added unselected. For example, outputs out1 and out2 with an existing
        /// action out1 add only out2.
        /// </summary>
        public DeviceWithActions CompleteNumberOfRelays(DeviceWithActions device) {
            _repositorioDispositivos.DispositivoByMac(device.MAC);

            var relays = _cacheSensoresDispositivos.Value
                .Where(sensor => sensor.Dispositivo.MAC == device.MAC)
                .Select(sensor => sensor.NombreSensor)
                .Where(EsSensorDigitalOutput)
                .Except(device.Actions.Select(a => a.Name));

            return DeviceWithActionsBuilder.FromPrototype(device)
                            .WithRelays(relays, selected: false)
                            .Create();
        }

        /// <summary>
        /// Builds a new target for a MAC with audio off and every digital-output relay unselected.
        /// Relay aliases come from SensorNameProvider.
        /// </summary>
        public DeviceWithActions CreateNuevoDispositivoDestino(string mac) {
            var device = _repositorioDispositivos.DispositivoByMac(mac);

            var relays = _cacheSensoresDispositivos.Value
                .Where(sensor => sensor.Dispositivo.MAC == device.MAC)
                .Select(sensor => sensor.NombreSensor)
                .Where(EsSensorDigitalOutput);

            return DeviceWithActionsBuilder.ForDevice(device)
                            .UseAudio(false)
                            .WithRelays(relays, selected: false)
                            .UsingAliasProvider(SensorNameProvider.GetAlias)
                            .Create();
        }

        /// <summary>
        /// The class name extracted from the sensor name must equal "digital/output" exactly.
        /// </summary>
        private static bool EsSensorDigitalOutput(string nombreSensor)
            => Evbeto.AIP.IO.Sensors.SensorNameFieldsExtractor.GetClassName(nombreSensor) == "digital/output";

        /// <summary>
        /// Cancelling leaves the view untouched. On OK, devices whose MAC is still selected keep
        /// their configured actions, and newly selected MACs get fresh targets appended.
        /// </summary>
        public void SeleccionarAcciones() {
            using (var editor = ServiceLocator.Instancia().Resolve<IDialogNavigator>().EditorDispositivosDestino()) {
                var macsIniciales = View.Acciones.Select(d => d.MAC).ToArray();

                editor.FiltroUsuario = FiltroDispositivosDestino;
                editor.MacsSeleccionadas = macsIniciales;

                if (editor.ShowDialog() != DialogResult.OK) return;

                var macsSeleccionadas = editor.MacsSeleccionadas;
                var removed = macsIniciales.Except(macsSeleccionadas);
                var added = macsSeleccionadas.Except(macsIniciales);

                var selDevices = new List<DeviceWithActions>();
                selDevices.AddRange(View.Acciones.Where(d => !removed.Contains(d.MAC)));
                selDevices.AddRange(added.Select(CreateNuevoDispositivoDestino));

                View.Acciones = selDevices.ToArray();

                RefrescarCambios();
            }
        }

        /// <summary>
        /// Disconnected devices are offered only if they are already selected, so existing choices
        /// stay visible. Connected devices must be able to play scheduled messages.
        /// </summary>
        private bool FiltroDispositivosDestino(AoComponents.Model.Dispositivo dispositivo) {
            if (!dispositivo.IsConnected)
                return View.Acciones.Any(d => d.MAC == dispositivo.MAC);

            return Skills.CanPlayScheduledMessages(dispositivo.Type);
        }
    }
}
