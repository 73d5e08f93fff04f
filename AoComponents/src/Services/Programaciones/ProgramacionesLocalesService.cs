/*
 * Runs locally stored schedules from an in-memory list that Initialize loads from the ZenteTo
 * DataSet. The list is checked on each timer tick while Habilitado is true and kept in step with
 * the database on create, edit and delete. The service also watches the channel repository. It
 * asks the user before a channel used by a schedule is deleted. Once a channel is destroyed, it
 * strips that channel's change-channel actions and deletes any schedule left empty. The list is
 * guarded by locking on itself.
 */
using AoComponents.Helpers;
using AoComponents.Localization;
using AoComponents.Logging.Logio;
using AoComponents.Model;
using AoComponents.Model.Programaciones;
using ZenteTo;
using TelveRel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace AoComponents.Services.Programaciones
{
  public class ProgramacionesLocalesService : IProgramacionesService, IHasInitialization
  {
    private readonly IAccionRunner<AccionProgramacion> _accionesRunnerFactory;
    private readonly IRepositorioCanales _repositorioCanales;
    private readonly ITimer _timer;
    private readonly IUserDialogService _userDialogService;
    private readonly List<ProgramacionAcciones> _programaciones = new List<ProgramacionAcciones>();
    private bool _habilitado;

    public ProgramacionesLocalesService(ITimer timer, IRepositorioCanales repositorioCanales, IUserDialogService userDialogService, IAccionRunner<AccionProgramacion> accionesRunnerFactory)
    {
      _userDialogService = userDialogService;
      _repositorioCanales = repositorioCanales;
      _repositorioCanales.BorrandoCanal += RepositorioCanales_BorrandoCanal;
      _repositorioCanales.CanalDestruido += RepositorioCanales_CanalDestruido;
      _accionesRunnerFactory = accionesRunnerFactory;
      _timer = timer;
      // _habilitado starts false, so this assignment runs the setter's change path and attaches
      // Timer_Tick to the timer.
      Habilitado = true;
    }

    public event EventHandler HabilitadoChanged;

    public event ProgramacionesEventHandler ProgramacionesIniciadas;

    public Dispositivo Source => Dispositivo.EstePc;

    public bool PuedeDeshabilitar => true;

    public bool Habilitado
    {
      get => _habilitado;
      set
      {
        // This equality check keeps the handler from being attached twice; without it, setting
        // true twice would run Timer_Tick twice per tick.
        if (_habilitado == value)
        {
          return;
        }

        _habilitado = value;
        OnHablitadoChanged();
      }
    }

    public Task<IReadOnlyCollection<ProgramacionAcciones>> GetProgramaciones()
    {
      // ReadOnlyCollection wraps the live list rather than copying it, so callers see later
      // changes and read the list outside the lock.
      return Task.FromResult<IReadOnlyCollection<ProgramacionAcciones>>(new System.Collections.ObjectModel.ReadOnlyCollection<ProgramacionAcciones>(_programaciones));
    }

    public Task BorrarAsync(ProgramacionAcciones programacion)
    {
      lock (_programaciones)
      {
        // A schedule is deleted from the database only if it was actually found in the list; an
        // unknown schedule does nothing.
        if (_programaciones.Remove(programacion))
        {
          BorrarDeBD(programacion);
        }
      }

      return Task.CompletedTask;
    }

    public Task<bool> EsCanalDeAccion(Guid uidCanal)
    {
      lock (_programaciones)
      {
        foreach (var programacion in _programaciones)
        {
          if (programacion.Acciones.OfType<AccionCambioCanal>().Any(a => a.Canal.Id == uidCanal))
          {
            return Task.FromResult(true);
          }
        }
      }

      return Task.FromResult(false);
    }

    /// <summary>
    /// Each batch gets a fresh helper over the shared DataSet; after the helper writes to the
    /// database, AcceptChanges marks the DataSet's pending changes as accepted.
    /// </summary>
    private void ActualizarEnBD(IEnumerable<ProgramacionAcciones> programaciones)
    {
      var dataProvider = ZenteToProvider.GetInstance();
      var helper = new ProgramacionesDatabaseHelper(dataProvider.DataSet, dataProvider.Adaptadores);
      foreach (var programacion in programaciones)
      {
        helper.Actualizar(programacion);
      }

      helper.ActualizarBasedatos();
      dataProvider.DataSet.AcceptChanges();
    }

    private void ActualizarEnBD(ProgramacionAcciones programacion) => ActualizarEnBD(new[] { programacion });

    private void BorrarDeBD(IEnumerable<ProgramacionAcciones> programaciones)
    {
      var dataProvider = ZenteToProvider.GetInstance();
      var helper = new ProgramacionesDatabaseHelper(dataProvider.DataSet, dataProvider.Adaptadores);
      foreach (var programacion in programaciones)
      {
        helper.Borrar(programacion.Uid);
      }

      helper.ActualizarBasedatos();
      dataProvider.DataSet.AcceptChanges();
    }

    private void BorrarDeBD(ProgramacionAcciones programacion) => BorrarDeBD(new[] { programacion });

    private void CargarDesdeBD()
    {
      var data = ZenteToProvider.GetInstance().DataSet;
      // Rows are converted outside the lock and swapped in with Clear and AddRange, so code that
      // takes the lock sees either the old list or the full new one.
      var programaciones = new List<ProgramacionAcciones>();
      foreach (var row in data.Programaciones)
      {
        programaciones.Add(ProgramacionesRowHelper.ConvertToModel(row));
      }
      lock (_programaciones)
      {
        _programaciones.Clear();
        _programaciones.AddRange(programaciones);
      }
    }

    private bool ExisteAccionDeCanal(Canal canal)
    {
      // A non-permanent channel counts as having no schedule actions, so neither the delete prompt
      // nor the cleanup on destruction runs for it.
      if (!canal.EsPermanente)
      {
        return false;
      }

      lock (_programaciones)
      {
        return _programaciones
            .SelectMany(programacion => programacion.Acciones.OfType<AccionCambioCanal>(),
                        (programacion, accion) => new { programacion, accion })
            .Where(a => a.accion.Canal.Id == canal.Id)
            .Select(a => a.programacion)
            .Any();
      }
    }

    private void InsertarEnBD(IEnumerable<ProgramacionAcciones> programaciones)
    {
      var dataProvider = ZenteToProvider.GetInstance();
      var helper = new ProgramacionesDatabaseHelper(dataProvider.DataSet, dataProvider.Adaptadores);
      foreach (var programacion in programaciones)
      {
        helper.Insertar(programacion);
      }

      helper.ActualizarBasedatos();
      dataProvider.DataSet.AcceptChanges();
    }

    private void InsertarEnBD(ProgramacionAcciones programacion) => InsertarEnBD(new[] { programacion });

    private void OnHablitadoChanged()
    {
      if (_habilitado)
      {
        _timer.Tick += Timer_Tick;
      }
      else
      {
        _timer.Tick -= Timer_Tick;
      }

      HabilitadoChanged?.Invoke(this, EventArgs.Empty);
    }

    private void RepositorioCanales_BorrandoCanal(object sender, BorrandoCanalAudioEventArgs e)
    {
      // Only a channel referenced by a schedule triggers the prompt; answering no sets e.Cancel to
      // true.
      if (ExisteAccionDeCanal(e.CanalAudio))
      {
        var stringRecource = new StringResourceManager();
        using (var messageResult = _userDialogService.GetAskDelete(
          stringRecource.GetString("programacionesservice.message.borrandocanal.title"),
          stringRecource.GetString("programacionesservice.message.borrandocanal.text")))
        {
          messageResult.Show();
          // DialogResult is a nullable bool; true lets the delete go ahead and false cancels it.
          e.Cancel = !messageResult.DialogResult.Value;
        }
      }
    }

    private void RepositorioCanales_CanalDestruido(object sender, CanalAudioDestruidoEventArgs e)
    {
      // Si no existe una programación con acción de canal no hacemos nada.
      if (!ExisteAccionDeCanal(e.CanalAudio))
      {
        return;
      }

      var programacionesParaBorrar = new List<ProgramacionAcciones>();
      var programacionesParaEditar = new List<ProgramacionAcciones>();
      lock (_programaciones)
      {
        // El último elemento
        for (int i = (_programaciones.Count - 1); i >= 0; i--)
        {
          var programacion = _programaciones[i];
          // ToList materializes the matches before Acciones.Remove runs, so the removals do not
          // change the source of a lazy query that is still being enumerated.
          var accionesCanales = programacion.Acciones
                                            .OfType<AccionCambioCanal>()
                                            .Where(accion => accion.Canal.Id == e.CanalAudio.Id)
                                            .ToList();

          // Esta programación tiene acciones para borar
          if (accionesCanales.Any())
          {
            // Eliminamos las acciones de cambio canal
            foreach (var accionCanal in accionesCanales)
            {
              programacion.Acciones.Remove(accionCanal);
            }

            // Esta programación aun tiene mas acciones, la dejamos igualmente pero marcada
            // para actualización.
            if (programacion.Acciones.Any())
            {
              programacionesParaEditar.Add(programacion);
            }

            // Esta programacion se queda vacia, la vamos a borrar de la lista
            else
            {
              programacionesParaBorrar.Add(programacion);
              _programaciones.RemoveAt(i);
            }
          }
        }
      }

      // Actualizamos la BD
      BorrarDeBD(programacionesParaBorrar);
      ActualizarEnBD(programacionesParaEditar);
    }

    private void Timer_Tick(object sender, EventArgs e)
    {
      // The time is read once, so every schedule in this tick is checked against the same instant.
      var horaActual = _timer.Ahora;
      ProgramacionAcciones[] todosActivos;
      lock (_programaciones)
      {
        // Due schedules are copied to an array under the lock and their actions run outside it, so
        // a slow action does not block edits to the list.
        todosActivos = _programaciones.Where(p => p.Comprobar(horaActual)).ToArray();
      }

      foreach (var accion in todosActivos.SelectMany(p => p.Acciones))
      {
        _accionesRunnerFactory.Run(accion);
      }

      if (todosActivos.Length > 0)
      {
        ProgramacionesIniciadas?.Invoke(this, new ProgramacionesEventArgs(todosActivos));
        LogioHarvesterFactory.Factory.GetLogger(GetType()).Debug("Escenas disparadas: {0}", todosActivos.Length);
      }
    }

    public Task EditarAsync(ProgramacionAcciones programacion)
    {
      lock (_programaciones)
      {
        try
        {
          // Single throws when no schedule, or more than one, has this Uid; the catch turns that,
          // or a database failure, into a faulted task instead of an exception from the call.
          var actual = _programaciones.Single(p => p.Uid == programacion.Uid);
          int indexOf = _programaciones.IndexOf(actual);
          // The edited object replaces the old one at the same index, which keeps the list order.
          _programaciones[indexOf] = programacion;
          ActualizarEnBD(programacion);
          return Task.CompletedTask;
        }
        catch (Exception ex)
        {
          return Task.FromException(ex);
        }
      }
    }

    /// <summary>
    /// Guarda un objeto programación en la lista local en memoria
    /// </summary>
    /// <param name="nuevaProgramacion">La programación</param>
    public Task<ProgramacionAcciones> CrearNuevaAsync(ProgramacionAcciones nuevaProgramacion)
    {
      lock (_programaciones)
      {
        // Unlike EditarAsync, a failure here throws from the call itself instead of returning a
        // faulted task.
        _programaciones.Add(nuevaProgramacion);
        InsertarEnBD(nuevaProgramacion);
        return Task.FromResult(nuevaProgramacion);
      }
    }

    /// <summary>
    /// Al arranque de la aplicación rellenamos la lista de programaciones con valores guardados previamente en la BD.
    /// </summary>
    public void Initialize() => CargarDesdeBD();
  }
}
