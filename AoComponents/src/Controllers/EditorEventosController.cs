/*
 * Drives a dialog that creates or edits an Evento: a trigger sensor on a device, an audio file or
 * emitter source, and target devices with their relay actions. An event is loaded with
 * CargarEventoParaEditar or CargarEventoParaNuevo, and its fields are copied into the view once a
 * view is attached, after the store's events are cached by OnViewChanged. Each later view change
 * goes through RefrescarCambios, which rebuilds a candidate Evento from the view plus the sensor
 * and emitter MACs held in fields, compares it with the loaded one and validates it against the
 * cached events. Aceptar then replaces Evento with the candidate only when something changed. For
 * new events, the general volume is remembered in application settings between dialogs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

using Evbeto.AIP;
using Evbeto.AIP.IO.Sensors;

using AoComponents;
using AoComponents.Model;
using AoComponents.Model.Devices;
using AoComponents.Model.Events;
using AoComponents.Services;
using AoComponents.Views;



namespace AoComponents.Controllers
{
    /// <summary>
    /// Controlador de diálogo de edición de eventos.
    /// </summary>
    public class EditorEventosController : TelveRel.BaseViewController<IEditorEventosView>, IEditorEventosController, TelveRel.IHaveDisplayName
    {
        // Utilizados para recordar el último volumen aplicado por el usuario.
        private const string TIENE_VOL_GENERAL_KEY = "edicionEventoLannetor_tiene_vol_general";
        /// <summary>
        /// Settings keys read by CargarUltimoValorVolumenGeneral and written by
        /// GuardarUltimoValorVolumenGeneral; the first holds whether a non-zero volume was saved,
        /// the second the value.
        /// </summary>
        private const string VALOR_VOL_GENERAL_KEY = "edicionEventoLannetor_valor_vol_general";

        /// <summary>
        /// Names already resolved by DescribirAudio, so each id is fetched from the provider at
        /// most once while it is found; misses are not stored.
        /// </summary>
        private List<ArchivoAudio> _cacheArchivos = new List<ArchivoAudio>();
        /// <summary>
        /// Snapshot of all stored events, filled in OnViewChanged; used for the name-uniqueness
        /// check and for finding sensors taken by other events.
        /// </summary>
        private Evento[] _cacheEventos = new Evento[0];
        /// <summary>
        /// Sensor rows of every device, fetched on first use by blocking on the provider task and
        /// then kept for the controller's lifetime.
        /// </summary>
        private readonly Lazy<ZenteTo.Models.DispositivoSensorRow[]> _cacheSensoresDispositivos
            = new Lazy<ZenteTo.Models.DispositivoSensorRow[]>(
                () => ServiceLocator.Instance.Resolve<ZenteTo.Providers.IDispositivoSensoresProvider>().Get().Result.ToArray());
        private readonly IApplicationSettings _applicationSettings
            = ServiceLocator.Instancia().Resolve<IApplicationSettings>();
        private readonly IArchivosAudioProvider _audioProvider;
        private readonly IDialogNavigator _dialogNavigator
            = ServiceLocator.Instancia().Resolve<IDialogNavigator>();
        /// <summary>
        /// True after CargarEventoParaEditar, false after CargarEventoParaNuevo; decides the dialog
        /// title, where the volume comes from, the Activo flag and whether the volume is saved.
        /// </summary>
        private bool _esEdicion;
        private IEventosStore _eventosStore;
        /// <summary>
        /// MAC of the trigger device; the view only shows its name, so the MAC lives here and is
        /// read by CrearEventoDesdeVista.
        /// </summary>
        private string _macDispositivoSensor;
        /// <summary>
        /// MAC of the emitter source; reset to null on load and set only when the source type is
        /// Emisor.
        /// </summary>
        private string _macEmisorFuente;
        private readonly IRepositorioDispositivos _repositorioDispositivos = ServiceLocator.Instancia().Resolve<IRepositorioDispositivos>();
        private readonly TelveRel.Localization.IStringResources _stringResources = ServiceLocator.Instancia().Resolve<TelveRel.Localization.IStringResources>();

        public IRepositorioDispositivos RepositorioDispositivos { get; }
            = ServiceLocator.Instancia().Resolve<IRepositorioDispositivos>();

        /// <summary>
        /// Supplies the sensor aliases applied to devices added in SeleccionarAcciones.
        /// </summary>
        public ISensorNameProvider SensorNameProvider { get; }
            = ServiceLocator.Instancia().Resolve<ISensorNameProvider>();

        /// <summary>
        /// Raised by CargarDatosEvento right after DisplayName is set.
        /// </summary>
        public event EventHandler DisplayNameChanged;

        /// <summary>
        /// Stores only the audio provider and event store; the other services are resolved through
        /// the service locator in field initializers.
        /// </summary>
        public EditorEventosController(IArchivosAudioProvider audioProvider, IEventosStore eventosStore)
        {
            _eventosStore = eventosStore;
            _audioProvider = audioProvider;
        }

        public string DisplayName { get; private set; }

        /// <summary>
        /// Lista de dispositivos disponibles en la consola.
        /// </summary>
        public IEnumerable<Dispositivo> Dispositivos => _repositorioDispositivos.Dispositivos;

        public Evento Evento { get; private set; }

        /// <summary>
        /// Connected devices that report at least one sensor; the candidates offered when picking a
        /// trigger device.
        /// </summary>
        private IEnumerable<Dispositivo> DevicesWithFreeSensors
            => Dispositivos.Where(dispositivo => dispositivo.IsConnected && dispositivo.SensorCount > 0);

        /// <summary>
        /// Refuses to run while the view still lists validation errors, so callers must let
        /// RefrescarCambios clear them first. When nothing differs, Evento stays the same object
        /// that was loaded.
        /// </summary>
        public void Aceptar()
        {
            if (View.Errores.Any())
                throw new InvalidOperationException("Cannot submit with errors");

            var eventoNuevo = CrearEventoDesdeVista();

            if (CompruebaSiHayCambiosConEventoOriginal(eventoNuevo))
            {
                // Gráficas y todo lo demás es válido,
                // pero la id debe ser la misma que el evento original.
                var anteriorID = Evento.ID;
                Evento = eventoNuevo;
                Evento.ID = anteriorID;
            }

            if (!_esEdicion) // Solo se guarda el último volumen si es un evento nuevo.
                GuardarUltimoValorVolumenGeneral();

            View.Close(true);
        }

        public void Cancelar()
        {
            View.Close(false);
        }

        /// <summary>
        /// Fills every view field from Evento. CargandoDesdeControlador stays true while the view
        /// is set from code and is reset at the end.
        /// </summary>
        public void CargarDatosEvento()
        {
            View.CargandoDesdeControlador = true;
            View.EsNuevoEvento = !_esEdicion;
            View.EsAudioLocal = _audioProvider.EsAudioLocal;
            // Editing titles the dialog with the event name; a new event gets a fixed title.
            if (_esEdicion)
                DisplayName = _stringResources.GetString("edicioneventodlg.text_edicion", Evento.Nombre);
            else
                DisplayName = _stringResources.GetString("EdicionEventoLannetor.text_nuevo");
            DisplayNameChanged?.Invoke(this, EventArgs.Empty);

            // Evento.
            View.Nombre = Evento.Nombre;
            View.Calidad = Evento.Calidad;

            // Disparo.
            _macDispositivoSensor = Evento.Disparo.MacDispositivo;
            View.NombreDispositivoSensor = GetNombreDispositivoPorMac(Evento.Disparo.MacDispositivo);
            View.SensorActual = Evento.Disparo.Sensor;

            // A new event starts from the last volume remembered in settings; an edited one keeps
            // its own.
            if (View.EsNuevoEvento)
                View.VolumenGeneral = CargarUltimoValorVolumenGeneral();
            else
                View.VolumenGeneral = Evento.VolumenGeneral;
            View.TipoDisparo = Evento.Disparo.Tipo;
            View.Duracion = Evento.Disparo.Duracion;

            View.TipoFuente = Evento.TipoFuente;
            // Cleared first so an emitter MAC survives only when the source type is Emisor; each
            // branch fills the field of its own source and blanks the other.
            _macEmisorFuente = null;
            switch (Evento.TipoFuente)
            {
                case TipoFuenteEvento.ArchivoAudio:
                    View.Audio = Evento.Archivo;
                    View.NombreEmisor = "";
                    break;
                case TipoFuenteEvento.Emisor:
                    _macEmisorFuente = Evento.MacEmisor;
                    View.NombreEmisor = GetNombreDispositivoPorMac(Evento.MacEmisor);
                    View.Audio = "";
                    break;
                default:
                    View.NombreEmisor = "";
                    View.Audio = "";
                    break;
            }

            // Each target device gets its unassigned output relays appended, so the view can offer
            // them.
            View.Acciones = Evento.Dispositivos.Select(CompleteNumberOfRelays).ToArray();



            // Runs after SensorActual has been set so the event's own sensor is kept when the
            // device still offers it.
            OnDispositivoSensorCambio();

            View.CargandoDesdeControlador = false;
        }

        /// <summary>
        /// When no view is attached yet, loading waits until OnViewChanged.
        /// </summary>
        public void CargarEventoParaEditar(Evento evento)
        {
            Evento = evento;
            _esEdicion = true;
            OnEventoChanged();
        }

        public void CargarEventoParaNuevo(Evento evento)
        {
            Evento = evento;
            _esEdicion = false;
            OnEventoChanged();
        }

        /// <summary>
        /// Adds to a device's actions every digital output sensor of that MAC not already named
        /// among them, as unselected relays. Example: outputs r1, r2, r3 and an action named r1
        /// yield r1 plus unselected r2 and r3.
        /// </summary>
        public DeviceWithActions CompleteNumberOfRelays(DeviceWithActions device)
        {
            var deviceUi = RepositorioDispositivos.DispositivoByMac(device.MAC);
            var sensors = _cacheSensoresDispositivos
                .Value
                .Where(sensor => sensor.Dispositivo.MAC == device.MAC)
                .Select(sensor => sensor.NombreSensor)
                .Where(EsSensorDigitalOutput)
                .Except(device.Actions.Select(a => a.Name));
            return DeviceWithActionsBuilder.FromPrototype(device)
                .WithRelays(sensors, false)
                .Create();
        }

        /// <summary>
        /// Looks in the cache first, then asks the provider for that single id and accepts the file
        /// only if its uses include Eventos; returns an empty string when none qualifies.
        /// </summary>
        public async Task<string> DescribirAudio(string audioId)
        {
            var archivo = _cacheArchivos.SingleOrDefault(aa => aa.Id == audioId);
            if (archivo != null)
                return archivo.Nombre;

            archivo = (await _audioProvider.GetArchivosAudioAsync(new[] { audioId }))
                .Where(aa => aa.Usos.HasFlag(UsoArchivoAudio.Eventos))
                .SingleOrDefault();

            if (archivo == null)
                return "";

            _cacheArchivos.Add(archivo);
            return archivo.Nombre;
        }

        /// <summary>
        /// Recomputes both the changed flag, ignoring ID, and the per-field errors from the current
        /// view state; called after each programmatic change in the selectors.
        /// </summary>
        public void RefrescarCambios()
        {
            var eventoNuevo = CrearEventoDesdeVista();
            var errores = ExtraerErroresDeVista(eventoNuevo);

            View.HayCambios = CompruebaSiHayCambiosConEventoOriginal(eventoNuevo);
            View.Errores = errores;
        }

        /// <summary>
        /// Opens the target-device dialog preselected with the current MACs. On OK, devices still
        /// selected keep their existing action choices, and newly selected ones are built fresh
        /// from their MAC. Example: previous A, B and selected B, C give B as it was plus a new C.
        /// </summary>
        public void SeleccionarAcciones()
        {
            using (var dialogo = ServiceLocator.Instancia().Resolve<IDialogNavigator>().EditorDispositivosDestino())
            {
                var prevMacs = View.Acciones.Select(d => d.MAC).ToArray();
                dialogo.FiltroUsuario = FiltroDispositivosDestino;
                dialogo.MacsSeleccionadas = prevMacs;

                var dr = dialogo.ShowDialog();

                if (dr != DialogResult.OK)
                    return;

                var nuevasMacs = dialogo.MacsSeleccionadas;
                var removed = prevMacs.Except(dialogo.MacsSeleccionadas);
                var added = dialogo.MacsSeleccionadas.Except(prevMacs);

                var newDevices = new List<DeviceWithActions>();
                newDevices.AddRange(View.Acciones.Where(d => !removed.Contains(d.MAC)));
                newDevices.AddRange(added.Select(DeviceWithActionsFromMac));

                View.Acciones = newDevices.ToArray();
                RefrescarCambios();
            }
        }

        /// <summary>
        /// Returns the chosen file's id, or the current one unchanged when the picker returns no
        /// file.
        /// </summary>
        public async Task<string> SeleccionarAudio(string audioActual)
        {
            string title = base.ResourceManager.GetString("EditorEventoController.seleccionararchivo.text");
            var archivo = await _audioProvider.SeleccionarArchivoAsync(
                audioActual, title, UsoArchivoAudio.Eventos);

            return archivo != null ? archivo.Id : audioActual;
        }

        /// <summary>
        /// The MACs are captured before the dialog opens, so the filter checks against the devices
        /// that had sensors at that moment. After OK, the chosen device is looked up again, and
        /// Single throws unless exactly one device has its MAC.
        /// </summary>
        public void SeleccionarDispositivoSensor()
        {
            var macsWithFreeSensors = DevicesWithFreeSensors.Select(d => d.MAC).ToArray();

            using (var dialog = _dialogNavigator.SelectorDispositivos())
            {
                dialog.FiltroWhere = d => d.IsConnected && macsWithFreeSensors.Contains(d.MAC);

                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    var device = Dispositivos.Single(d => d.MAC == dialog.DispositivoSeleccionado.MAC);
                    _macDispositivoSensor = device.MAC;
                    View.NombreDispositivoSensor = device.Name;
                    // The available sensor list depends on the device, so it is rebuilt before
                    // validation runs.
                    OnDispositivoSensorCambio();
                    RefrescarCambios();
                }
            }
        }

        public void SeleccionarEmisor()
        {
            using (var dialog = _dialogNavigator.SelectorDispositivos())
            {
                // Only emitter-type devices are offered; the trigger sensor list is unaffected.
                dialog.FiltroTipo = new[] { DeviceType.Emitter };

                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    var device = Dispositivos.Single(d => d.MAC == dialog.DispositivoSeleccionado.MAC);
                    _macEmisorFuente = device.MAC;
                    View.NombreEmisor = device.Name;
                    RefrescarCambios();
                }
            }
        }

        /// <summary>
        /// Async void: the view is filled only after the event store answers, so name and sensor
        /// checks see the cached events.
        /// </summary>
        protected override async void OnViewChanged()
        {
            base.OnViewChanged();

            if (View == null)
                return;

            _cacheEventos = await _eventosStore.GetEventosAsync();

            if (Evento != null)
                CargarDatosEvento();
        }

        /// <summary>
        /// Copies the relay list into a new array, so changing the clone's relays leaves the
        /// source's array untouched.
        /// </summary>
        private static DispositivoParaEvento ClonarDispositivoParaEvento(DispositivoParaEvento dispositivo)
        {
            return new DispositivoParaEvento()
            {
                MAC = dispositivo.MAC,
                Nombre = dispositivo.Nombre,
                Reles = dispositivo.Reles.ToArray(),
                UsaAudio = dispositivo.UsaAudio
            };
        }

        /// <summary>
        /// Every stored relay becomes a selected action.
        /// </summary>
        private static DeviceWithActions ToDeviceWithActions(DispositivoParaEvento dispositivoParaEvento)
        {
            var builder = DeviceWithActionsBuilder.ForDevice(dispositivoParaEvento.MAC, dispositivoParaEvento.Nombre)
                .UseAudio(dispositivoParaEvento.UsaAudio);

            foreach (var relay in dispositivoParaEvento.Reles)
                builder.WithRelay(relay, true);

            return builder.Create();
        }

        /// <summary>
        /// Returns 0 when no non-zero volume was saved, and 50 when the flag is set but the value
        /// is missing.
        /// </summary>
        private int CargarUltimoValorVolumenGeneral()
        {
            if (_applicationSettings.GetBool(TIENE_VOL_GENERAL_KEY, false))
                return _applicationSettings.GetInt(VALOR_VOL_GENERAL_KEY, 50);
            return 0;
        }

        /// <summary>
        /// Compares with the loaded Evento ignoring ID; true means the view differs.
        /// </summary>
        private bool CompruebaSiHayCambiosConEventoOriginal(Evento eventoNuevo)
        {
            return !(EventoEqualityComparer.IgnorarId.Equals(Evento, eventoNuevo));
        }

        /// <summary>
        /// New events are always active; edits keep the original Activo value. The actions array is
        /// copied from the view.
        /// </summary>
        private Evento CrearEventoDesdeVista()
        {
            return new Evento
            {
                ID = Evento.ID,
                Activo = _esEdicion ? Evento.Activo : true,
                Nombre = View.Nombre,
                Disparo = new DisparoEvento
                {
                    Duracion = View.Duracion,
                    Tipo = View.TipoDisparo,
                    MacDispositivo = _macDispositivoSensor,
                    Sensor = View.SensorActual
                },
                Archivo = View.Audio,
                MacEmisor = _macEmisorFuente,
                TipoFuente = View.TipoFuente,
                Dispositivos = View.Acciones.ToArray(),
                Calidad = View.Calidad,
                VolumenGeneral = View.VolumenGeneral
            };
        }

        /// <summary>
        /// Builds a device entry with audio off and all of its digital output sensors as unselected
        /// relays, named through the alias provider.
        /// </summary>
        private DeviceWithActions DeviceWithActionsFromMac(string mac)
        {
            var device = _repositorioDispositivos.DispositivoByMac(mac);
            var sensors = _cacheSensoresDispositivos.Value
                .Where(sensor => sensor.Dispositivo.MAC == device.MAC)
                .Select(sensor => sensor.NombreSensor)
                .Where(EsSensorDigitalOutput);

            return DeviceWithActionsBuilder.ForDevice(device)
                .UseAudio(false)
                .WithRelays(sensors, false)
                .UsingAliasProvider(SensorNameProvider.GetAlias)
                .Create();
        }

        /// <summary>
        /// Keys are the view field names; fields without messages are removed, so an empty
        /// dictionary means the event is valid.
        /// </summary>
        private IDictionary<string, string[]> ExtraerErroresDeVista(Evento evento)
        {
            var result = new Dictionary<string, string[]>()
            {
                { "Nombre", GetErroresNombreEvento(evento).ToArray() },
                { "NombreDispositivoSensor", GetErroresDispositivoSensor(evento).ToArray() },
                { "TipoDisparo", GetErroresTipoDisparo(evento).ToArray() },
                { "Duracion", GetErroresDuracion(evento).ToArray() },
                { "ArchivoAudio", GetErroresPathArchivo(evento).ToArray() },
                { "Emisor", GetErroresEmisor(evento).ToArray() },
                { "TipoFuente", GetErroresTipoFuente(evento).ToArray() },
                { "Acciones", GetErroresAcciones(evento).ToArray() }
            };

            // Keys are copied with ToArray first because a dictionary cannot be changed while it
            // is enumerated.
            foreach (var empty in result
                .Where(e => e.Value.Length == 0)
                .Select(e => e.Key)
                .ToArray())
            {
                result.Remove(empty);
            }

            return result;
        }

        /// <summary>
        /// Disconnected devices appear only if the loaded event already targets them with a
        /// selected action; connected devices must be able to play event streams.
        /// </summary>
        private bool FiltroDispositivosDestino(Dispositivo dispositivo)
        {
            if (!dispositivo.IsConnected)
                return Evento.Dispositivos
                    .Where(d => d.Actions.Any(a => a.Selected))
                    .Any(d => d.MAC == dispositivo.MAC);
            else
                return Evbeto.AIP.Skills.CanPlayEventStreams(dispositivo);
        }

        /// <summary>
        /// Trigger sensors that other events use on this device; the edited event is excluded by
        /// ID.
        /// </summary>
        private IEnumerable<string> GetDeviceUsedSensors(string mac)
        {
            return _cacheEventos
                .Where(ev => ev.ID != Evento.ID) // Se filtra completamente el evento en edición.
                .Where(ev => ev.Disparo.MacDispositivo == mac)
                .Select(ev => ev.Disparo.Sensor);
        }

        /// <summary>
        /// With no target devices only that error is reported. Without an audio-file source, every
        /// device needs at least one selected action.
        /// </summary>
        private IEnumerable<string> GetErroresAcciones(Evento evento)
        {
            if (evento.Dispositivos.Length == 0)
                yield return _stringResources.GetString("EdicionEventoLannetor.Error.noDispositivos");

            else if (evento.TipoFuente != TipoFuenteEvento.ArchivoAudio)
            {
                if (!evento.Dispositivos.All(d => d.Actions.Any(a => a.Selected)))
                    yield return _stringResources.GetString("EdicionEventoLannetor.Error.noAcciones");
            }

            else if (evento.Dispositivos.Any(d =>
                d.Actions.Count(a => a.Selected) <= (d.UseAudio() ? 1 : 0)))
            {
                yield return _stringResources.GetString("EdicionEventoLannetor.Error.noAcciones");
            }
        }

        /// <summary>
        /// A trigger device is required; the sensor itself is not checked here.
        /// </summary>
        private IEnumerable<string> GetErroresDispositivoSensor(Evento evento)
        {
            if (string.IsNullOrEmpty(evento.Disparo.MacDispositivo))
                yield return _stringResources.GetString("EdicionEventoLannetor.Error.nosensor");
        }

        /// <summary>
        /// A time-based pulse needs a non-zero duration.
        /// </summary>
        private IEnumerable<string> GetErroresDuracion(Evento evento)
        {
            if (evento.Disparo.Tipo == TipoDisparoEvento.PulsoDuracionTiempo
                && evento.Disparo.Duracion == TimeSpan.Zero)
            {
                yield return _stringResources.GetString("EdicionEventoLannetor.Error.duracionCero");
            }
        }

        private IEnumerable<string> GetErroresEmisor(Evento evento)
        {
            if (evento.TipoFuente == TipoFuenteEvento.Emisor
                && string.IsNullOrEmpty(evento.MacEmisor))
            {
                yield return _stringResources.GetString("EdicionEventoLannetor.Error.noEmisor");
            }
        }

        /// <summary>
        /// A blank or whitespace name reports only that error; otherwise the name must not exactly
        /// equal, case included, another event's name.
        /// </summary>
        private IEnumerable<string> GetErroresNombreEvento(Evento evento)
        {
            if (string.IsNullOrWhiteSpace(evento.Nombre))
                yield return _stringResources.GetString("EdicionEventoLannetor.Error.nombreVacio");

            else if (_cacheEventos
                .Where(ev => ev.ID != evento.ID)
                .Any(ev => evento.Nombre == ev.Nombre))
            {
                yield return _stringResources.GetString("EdicionEventoLannetor.Error.nombreUsado");
            }
        }

        /// <summary>
        /// An audio path is required when the trigger lasts as long as the audio or the source is
        /// an audio file. Independently, a local audio path must exist on disk, so both messages
        /// can appear together.
        /// </summary>
        private IEnumerable<string> GetErroresPathArchivo(Evento evento)
        {
            if (evento.Disparo.Tipo == TipoDisparoEvento.PulsoDuracionAudio
                || evento.TipoFuente == TipoFuenteEvento.ArchivoAudio)
            {
                if (string.IsNullOrEmpty(evento.Archivo))
                    yield return _stringResources.GetString("EdicionEventoLannetor.Error.noAudio");
            }

            if (!string.IsNullOrEmpty(evento.Archivo)
                && _audioProvider.EsAudioLocal
                && !File.Exists(evento.Archivo))
            {
                yield return _stringResources.GetString("EdicionEventoLannetor.messageBox.audioYaNoExiste.Text");
            }
        }

        /// <summary>
        /// The same messages can also appear under the Duracion, ArchivoAudio and TipoFuente keys,
        /// since several fields check the same conditions.
        /// </summary>
        private IEnumerable<string> GetErroresTipoDisparo(Evento evento)
        {
            if (evento.Disparo.Tipo == TipoDisparoEvento.PulsoDuracionAudio && string.IsNullOrEmpty(evento.Archivo))
                yield return _stringResources.GetString("EdicionEventoLannetor.Error.noAudio");

            if (evento.Disparo.Tipo == TipoDisparoEvento.PulsoDuracionTiempo
                && evento.Disparo.Duracion == TimeSpan.Zero)
            {
                yield return _stringResources.GetString("EdicionEventoLannetor.Error.duracionCero");
            }
        }

        private IEnumerable<string> GetErroresTipoFuente(Evento evento)
        {
            if (evento.TipoFuente == TipoFuenteEvento.ArchivoAudio && string.IsNullOrEmpty(evento.Archivo))
                yield return _stringResources.GetString("EdicionEventoLannetor.Error.noAudio");

            if (evento.TipoFuente == TipoFuenteEvento.Emisor && string.IsNullOrEmpty(evento.MacEmisor))
                yield return _stringResources.GetString("EdicionEventoLannetor.Error.noEmisor");
        }

        /// <summary>
        /// Returns null when no device has the MAC; SingleOrDefault throws if more than one does.
        /// </summary>
        private string GetNombreDispositivoPorMac(string mac)
        {
            return Dispositivos.SingleOrDefault(d => d.MAC == mac)?.Name;
        }

        /// <summary>
        /// Blocks on the provider and keeps only digital inputs, which are the sensors that can
        /// trigger an event.
        /// </summary>
        private IEnumerable<string> GetAllDeviceSensors(string mac)
        {
            var provider = ServiceLocator.Instance.Resolve<ZenteTo.Providers.IDispositivoSensoresProvider>();
            return provider.GetForDevice(mac).Result
                .Select(sensor => sensor.NombreSensor)
                .Where(EsSensorDigitalInput);
        }

        /// <summary>
        /// Classifies a sensor by the class name extracted from its name.
        /// </summary>
        private static bool EsSensorDigitalInput(string nombreSensor)
        {
            return SensorNameFieldsExtractor.GetClassName(nombreSensor) == "digital/input";
        }

        private static bool EsSensorDigitalOutput(string nombreSensor)
        {
            return SensorNameFieldsExtractor.GetClassName(nombreSensor) == "digital/output";
        }

        /// <summary>
        /// Saving a zero volume clears the flag, so the next new event starts at 0.
        /// </summary>
        private void GuardarUltimoValorVolumenGeneral()
        {
            _applicationSettings.SetBool(TIENE_VOL_GENERAL_KEY, View.VolumenGeneral > 0);
            _applicationSettings.SetInt(VALOR_VOL_GENERAL_KEY, View.VolumenGeneral);
        }

        /// <summary>
        /// Se debe ejecutar siempre que el usuario cambie el dispositivo sensor.
        /// </summary>
        private void OnDispositivoSensorCambio()
        {
            // Without a trigger device no sensors are offered.
            if (string.IsNullOrEmpty(_macDispositivoSensor))
            {
                View.SensoresDisponibles = new string[0];
                return;
            }

            var lastSensor = View.SensorActual;
            var usedSensors = GetDeviceUsedSensors(_macDispositivoSensor).ToArray();
            View.SensoresDisponibles = GetAllDeviceSensors(_macDispositivoSensor).ToArray();
            // Keeps the previous sensor if still offered, otherwise picks the first one, or null
            // when the device has none. Example: offered in1, in2 and previous in3 select in1.
            View.SensorActual = View.SensoresDisponibles.Contains(lastSensor) ? lastSensor : View.SensoresDisponibles.FirstOrDefault();
        }

        private void OnEventoChanged()
        {
            // Loading before a view exists is deferred to OnViewChanged.
            if (View == null)
                return;

            CargarDatosEvento();
        }

        /// <summary>
        /// Names of other events whose trigger sensor name equals the view's current sensor and
        /// that target the given MAC; the trigger device MAC is not compared.
        /// </summary>
        public IEnumerable<string> GetOtrosEventosConDispositivoDestino(string mac)
        {
            return _cacheEventos
                .Where(ev => ev.ID != Evento.ID)
                .Where(ev => ev.Disparo.Sensor == View.SensorActual)
                .Where(ev => ev.Dispositivos.Any(d => d.MAC == mac))
                .Select(ev => ev.Nombre);
        }
    }
}
