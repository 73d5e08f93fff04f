/*
 * Backs the dialog that creates or edits a schedule of actions. The constructor builds the action
 * list and per-type validators, then starts a blank schedule; EditarProgramacion loads an existing
 * one instead. Every property setter and every change to the action list runs ValidarDatos, which
 * shows errors on the view and sets PuedeAceptar. On view load, all existing schedules are cached
 * so names can be checked for uniqueness. AceptarCambiosAsync builds a ProgramacionAcciones from
 * the fields and creates it, or saves an edit only when it differs from the loaded schedule.
 */
using AoComponents.Helpers;
using AoComponents.Model;
using AoComponents.Model.Programaciones;
using AoComponents.Services;
using AoComponents.Views;
using TelveRel;
using Evbeto.AIP;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;


namespace AoComponents.Controllers
{
    public class EdicionProgramacionController : BaseViewController<IEdicionProgramacionView>
    {
        public EdicionProgramacionController(IProgramacionesService programacionesService, IRepositorioDispositivos repoDispositivos)
        {
            _programacionService = programacionesService;
            _repositorioDispositivos = repoDispositivos;

            // Created before CrearValidadores and NuevaProgramacion because ValidarDatos reads the
            // action list; any add, remove or reset in it revalidates the whole form.
            _modeloAcciones = new BindingList<DescripcionAccionItem>();
            _modeloAcciones.ListChanged += (s, e) => ValidarDatos();

            CrearValidadores();

            // View is still null here, so this first ValidarDatos call returns at once.
            NuevaProgramacion();
        }

        public BindingList<DescripcionAccionItem> Acciones
        {
            get => _modeloAcciones;
        }

        public DayOfWeek[] DiasSemana
        {
            get => _diasSemana;
            set
            {
                // Arrays are compared by reference, so assigning a new array with the same days
                // still raises the change.
                if (_diasSemana == value) return;
                _diasSemana = value;
                PropiedadCambio(nameof(DiasSemana));
            }
        }

        public bool EsNuevaProgramacion
        {
            // An edit is marked by a non-null original; NuevaProgramacion clears it and
            // EditarProgramacion sets it.
            get => _programacionOriginal == null;
        }

        public DateTime FechaFin
        {
            get => _fechaFin;
            set
            {
                if (_fechaFin == value) return;
                _fechaFin = value;
                PropiedadCambio(nameof(FechaFin));
            }
        }

        public DateTime FechaInicio
        {
            get => _fechaInicio;
            set
            {
                if (_fechaInicio == value) return;
                _fechaInicio = value;
                PropiedadCambio(nameof(FechaInicio));
            }
        }

        public bool HayFechaLimite
        {
            get => _hayFechaLimite;
            set
            {
                if (_hayFechaLimite == value) return;
                _hayFechaLimite = value;
                PropiedadCambio(nameof(HayFechaLimite));
            }
        }

        public TimeSpan HoraInicio
        {
            get => _horaInicio;
            set
            {
                if (_horaInicio == value) return;
                _horaInicio = value;
                PropiedadCambio(nameof(HoraInicio));
            }
        }

        public string Nombre
        {
            get => _nombre;
            set
            {
                if (_nombre == value) return;
                _nombre = value;
                PropiedadCambio(nameof(Nombre));
            }
        }

        public bool PuedeAceptar
        {
            get => _puedeAceptar;
            set
            {
                if (_puedeAceptar == value) return;
                _puedeAceptar = value;
                // Raises the event directly rather than through PropiedadCambio, because this
                // property is set by ValidarDatos itself.
                RaisePropertyChanged(nameof(PuedeAceptar));
            }
        }

        public string ServerMac
        {
            // The gate's MAC when the schedule source is a Gate device (its own pickers), otherwise
            // empty (the local ones).
            get => _programacionService.Source.Type == DeviceType.WebServer ? _programacionService.Source.MAC : "";
        }

        /// <summary>
        /// A new schedule is always created; an existing one is saved only if EsDiferenteAlOriginal
        /// finds a change, otherwise the returned task is already complete.
        /// </summary>
        public Task AceptarCambiosAsync()
        {
            var ret = CrearProgramacionDesdePropiedades();
            if (EsNuevaProgramacion)
            {
                return _programacionService.CrearNuevaAsync(ret);
            }
            else
            {
                if (EsDiferenteAlOriginal())
                {
                    return _programacionService.EditarAsync(ret);
                }
            }

            return Task.CompletedTask;
        }

        public void BorrarAccion(AccionProgramacion accion)
        {
            // Matches by reference to the cloned action held in the list, and Single throws unless
            // exactly one item holds it.
            var borrarDescripcion = _modeloAcciones.Single(d => d.Accion == accion);
            _modeloAcciones.Remove(borrarDescripcion);
        }

        public void CancelarCambios()
        {
            View.Close(false);
        }

        public void CrearAccionCambioCanal()
        {
            Acciones.Add(CrearDescripcion(new AccionCambioCanal()));
        }

        public void CrearAccionCambioVolumen()
        {
            Acciones.Add(CrearDescripcion(new AccionCambioVolumen()));
        }

        public void CrearAccionReproducirEmisor()
        {
            Acciones.Add(CrearDescripcion(new AccionReproducirEmisor()));
        }

        public void CrearAccionSilenciarCanal()
        {
            Acciones.Add(CrearDescripcion(new AccionSilenciarCanal()));
        }

        /// <summary>
        /// Writes the backing fields directly, so no change event or validation runs per field;
        /// ValidarDatos runs once at the end. Without a date limit, both dates fall back to now so
        /// the pickers still hold a value.
        /// </summary>
        public void EditarProgramacion(ProgramacionAcciones programacion)
        {
            _programacionOriginal = programacion;
            _uid = programacion.Uid;
            _nombre = programacion.Descripcion;
            _horaInicio = programacion.Inicio;
            _hayFechaLimite = programacion.HayFechasLimite;
            _fechaInicio = HayFechaLimite ? programacion.FechaInicio : DateTime.Now;
            _fechaFin = HayFechaLimite ? programacion.FechaFin : DateTime.Now;
            _diasSemana = programacion.DiasSemana;
            _activado = programacion.Activado;

            // Clearing and refilling the list also triggers ValidarDatos through ListChanged for
            // each step.
            _modeloAcciones.Clear();
            foreach (var item in programacion.Acciones)
            {
                _modeloAcciones.Add(CrearDescripcion(item));
            }

            ValidarDatos();
        }

        public void NuevaProgramacion()
        {
            _programacionOriginal = null;
            _uid = Guid.NewGuid().ToString();
            _nombre = "";
            _horaInicio = GetAhoraSinSegundos();
            // Goes through the property so the view hears that the date limit is off.
            HayFechaLimite = false;
            _fechaInicio = _fechaFin = DateTime.Now;
            // A new schedule starts with all seven days selected.
            _diasSemana = EnumHelper.EnumAllValues<DayOfWeek>().ToArray();
            _activado = true;

            ValidarDatos();
        }

        /// <summary>
        /// Only the four action types registered in CrearValidadores have validators; any other
        /// type makes the dictionary lookup throw.
        /// </summary>
        public void ValidarAccion(AccionProgramacion accion)
        {
            var descAccion = _modeloAcciones.Single(m => m.Accion == accion);
            var lastState = descAccion.Validado;
            descAccion.Validado = _validadores[accion.GetType()](accion);

            if (descAccion.Validado != lastState)
            {
                // ResetItem runs only when the validity flips, so the row redraws just when its
                // state changes.
                _modeloAcciones.ResetItem(_modeloAcciones.IndexOf(descAccion));
            }
            ValidarDatos();
        }

        /// <summary>
        /// Accepts a name of 1 to 32 characters drawn from word characters, the Latin-1 accented
        /// letter ranges, whitespace and the listed symbols.
        /// </summary>
        private static Regex Latin1CharactersValidation = new Regex(@"^[\w\u00C0-\u00D6\u00D8-\u00f6\u00f8-\u00ff\s-_]{1,32}$");

        protected override async void OnViewLoaded()
        {
            // Until this finishes, _todasProgramaciones is empty and the duplicate-name check
            // cannot fail.
            await CollectCacheProgramaciones();
            base.OnViewLoaded();
        }

        private static TimeSpan LimpiarMilisegundos(TimeSpan hora)
        {
            // Keeps only hours, minutes and seconds, e.g. 10:15:30.750 becomes 10:15:30; the Days
            // part is dropped as well.
            return new TimeSpan(hora.Hours, hora.Minutes, hora.Seconds);
        }

        private async Task CollectCacheProgramaciones()
        {
            // The view shows a busy state while the schedules are fetched.
            View.Ocupado = true;
            var programas = await _programacionService.GetProgramaciones();
            _todasProgramaciones = programas.ToArray();
            View.Ocupado = false;
        }

        private DescripcionAccionItem CrearDescripcion(AccionProgramacion accion)
        {
            var ret = new DescripcionAccionItem
            {
                Accion = (AccionProgramacion)accion.Clone(),
                Validado = true,
                Descripcion = accion.GetType().ToString(),
            };

            return ret;
        }

        private ProgramacionAcciones CrearProgramacionDesdePropiedades()
        {
            // An edit keeps the original Uid; a new schedule gets one from the parameterless
            // constructor rather than the Guid made in NuevaProgramacion.
            var ret = EsNuevaProgramacion ? new ProgramacionAcciones() : new ProgramacionAcciones(_uid);
            ret.Descripcion = _nombre;
            ret.Inicio = LimpiarMilisegundos(_horaInicio);
            ret.DiasSemana = _diasSemana;
            ret.FechaInicio = _fechaInicio;
            ret.FechaFin = _fechaFin;
            ret.HayFechasLimite = _hayFechaLimite;

            foreach (var item in _modeloAcciones)
            {
                ret.Acciones.Add(item.Accion);
            }

            ret.DiasSemana = _diasSemana;
            ret.Activado = _activado;

            return ret;
        }

        private void CrearValidadores()
        {
            _validadores = new Dictionary<Type, Func<AccionProgramacion, bool>>();
            // Each validator casts to its own type and requires at least one target device;
            // channel changes also need a channel and emitter playback needs an emitter.
            _validadores[typeof(AccionCambioCanal)] = accion =>
            {
                var acccionCambiarCanal = (AccionCambioCanal)accion;
                if (acccionCambiarCanal.Canal == null) return false;
                if (acccionCambiarCanal.Dispositivos.Count == 0) return false;

                return true;
            };

            _validadores[typeof(AccionCambioVolumen)] = accion =>
            {
                var acccionCambiarVolumen = (AccionCambioVolumen)accion;
                if (acccionCambiarVolumen.Dispositivos.Count == 0) return false;

                return true;
            };

            _validadores[typeof(AccionReproducirEmisor)] = accion =>
            {
                var acccionCambiarCanal = (AccionReproducirEmisor)accion;
                if (acccionCambiarCanal.Emisor == null) return false;
                if (acccionCambiarCanal.Dispositivos.Count == 0) return false;

                return true;
            };
            _validadores[typeof(AccionSilenciarCanal)] = accion =>
            {
                var acccionCambiarCanal = (AccionSilenciarCanal)accion;
                if (acccionCambiarCanal.Dispositivos.Count == 0) return false;

                return true;
            };
        }

        /// <summary>
        /// Compares the visible fields with the loaded original; the dates only count when a date
        /// limit is on, and actions are compared in order with their own equality.
        /// </summary>
        private bool EsDiferenteAlOriginal()
        {
            if (Nombre != _programacionOriginal.Descripcion) return true;
            if (HoraInicio != _programacionOriginal.Inicio) return true;
            if (!DiasSemana.SequenceEqual(_programacionOriginal.DiasSemana)) return true;
            if (HayFechaLimite != _programacionOriginal.HayFechasLimite) return true;
            if (HayFechaLimite)
            {
                if (FechaInicio != _programacionOriginal.FechaInicio) return true;
                if (FechaFin != _programacionOriginal.FechaFin) return true;
            }
            if (!Acciones.Select(m => m.Accion).SequenceEqual(_programacionOriginal.Acciones)) return true;

            return false;
        }

        private TimeSpan GetAhoraSinSegundos()
        {
            var ahora = DateTime.Now.TimeOfDay;
            // Drops seconds and below, e.g. 14:37:52.4 gives 14:37:00.
            return new TimeSpan(ahora.Hours, ahora.Minutes, 0);
        }

        private void PropiedadCambio(string p)
        {
            RaisePropertyChanged(p);
            ValidarDatos();
        }

        private void ValidarDatos()
        {
            if (View == null) return;

            View.LimpiarErrores();

            int hayErrores = 0;

            // Only the first name error is reported: empty, then invalid characters, then a name
            // used by another schedule with a different Uid.
            if (string.IsNullOrWhiteSpace(Nombre))
            {
                View.SetErrorNombreVacio();
                hayErrores++;
            }
            else if (!Latin1CharactersValidation.IsMatch(Nombre))
            {
                View.SetErrorNombreNoValido();
                hayErrores++;
            }
            else if (_todasProgramaciones.Any(p => p.Descripcion == Nombre && p.Uid != this._uid))
            {
                View.SetErrorNombreExiste();
                hayErrores++;
            }

            if (DiasSemana.Length == 0)
            {
                View.SetErrorSinDiasSemana();
                hayErrores++;
            }

            if (HayFechaLimite)
            {
                if (FechaInicio > FechaFin)
                {
                    View.SetErrorOrdenFechas();
                    hayErrores++;
                }
            }

            // An empty action list or any unvalidated action blocks accepting without setting a
            // message on the view.
            if (Acciones.Count == 0) hayErrores++;
            if (_modeloAcciones.Any(m => !m.Validado)) hayErrores++;

            PuedeAceptar = hayErrores == 0;
        }

        private System.DayOfWeek[] _diasSemana;
        private DateTime _fechaFin;
        private DateTime _fechaInicio;
        private bool _hayFechaLimite;
        private TimeSpan _horaInicio;
        private bool _activado;
        private BindingList<DescripcionAccionItem> _modeloAcciones;
        private string _nombre;
        private ProgramacionAcciones _programacionOriginal;
        private ProgramacionAcciones[] _todasProgramaciones = Array.Empty<ProgramacionAcciones>();
        private IProgramacionesService _programacionService;
        private bool _puedeAceptar;
        private IRepositorioDispositivos _repositorioDispositivos;
        private string _uid;
        private Dictionary<Type, Func<AccionProgramacion, bool>> _validadores;
    }
}
