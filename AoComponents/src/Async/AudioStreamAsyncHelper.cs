/*
 * Runs track insertions and removals on a local-files stream player one at a time on background
 * tasks, taking them from a queue. The public methods enqueue an operation under a lock and try to
 * start it. LanzarSiguienteOperacion dequeues only when no task is still in progress, and each
 * task's continuation raises OperacionTerminada and tries to start the next queued item. One
 * cancellation source, cancelled in Dispose, is shared by every queued operation and its task, so
 * work stops between tracks. OperacionActual holds the kind being run and returns to Ninguna once
 * the queue is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Evbeto.AIP;
using log4net;

namespace AoComponents.Async
{
    public class AudioStreamAsyncHelper : IDisposable
    {
        /// <summary>
        /// Holds one queued request: its kind, its payload (a list of Guids for removal or a list
        /// of paths for insertion) and the token that Dispose cancels.
        /// </summary>
        protected class OperacionData
        {
            public AudioStreamAsyncOperacion Operacion;
            public Object Data;
            public CancellationToken CancelToken;
        }

        public event AudioStreamAsyncOperacionEventHandler OperacionIniciada;
        public event AudioStreamAsyncOperacionEventHandler OperacionTerminada;

        private Task _tareaActual;

        /// <summary>
        /// Both callbacks pause 10 ms after every 50 tracks, that is after tracks 50, 100, 150 and
        /// so on, because the counter is decremented before it is tested.
        /// </summary>
        public const int OperacionesPorSleep = 50;
        protected readonly Queue<OperacionData> ColaOperaciones = new Queue<OperacionData>();
        private readonly CancellationTokenSource _disposeCancelation = new CancellationTokenSource();
        protected readonly ILog Logger = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Player must be assigned before logging, because StreamName reads Player.Stream.Name.
        /// </summary>
        internal AudioStreamAsyncHelper(ILocalFilesStreamPlayer streamPlayer)
        {
            Disposed = false;
            Player = streamPlayer;
            Logger.InfoFormat("Helper {0} creado", StreamName);
        }

        ~AudioStreamAsyncHelper()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The token is cancelled and the task awaited only when the current task has status
        /// Running. Otherwise the queued operations stay where they are, and setting Disposed stops
        /// OnOperacionTerminada from dequeuing more.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (Disposed)
            {
                return;
            }

            // Cancelamos todas las tareas antes de cerrar todo
            if (_tareaActual != null && _tareaActual.Status == TaskStatus.Running)
            {
                try
                {
                    _disposeCancelation.Cancel();
                    // Wait rethrows the task's failure or cancellation wrapped in an
                    // AggregateException, which is caught and logged below.
                    _tareaActual.Wait();
                }
                catch (AggregateException ex)
                {
                    if (Logger.IsDebugEnabled)
                    {
                        Logger.Debug("Excepcion cancelando async helper", ex);
                    }
                }
                catch (OperationCanceledException ex)
                {
                    if (Logger.IsDebugEnabled)
                    {
                        Logger.Debug("Operacion cancelada con excepcion", ex);
                    }
                }
            }

            Disposed = true;
            Logger.InfoFormat("Helper {0} destruido", Player.Stream.Name);
        }

        public ILocalFilesStreamPlayer Player { get; private set; }
        public AudioStreamAsyncOperacion OperacionActual { get; private set; }
        public string StreamName { get { return Player.Stream.Name; } }
        public bool Disposing { get; private set; }
        public bool Disposed { get; private set; }

        /// <summary>
        /// Enqueues under the lock and then calls OnColaOperacionesCambio, which takes the same
        /// lock again. Monitor locks are reentrant, so the same thread does not block on itself.
        /// </summary>
        public void BorrarArchivos(IList<Guid> uidsArchivos)
        {
            if (Disposed)
            {
                throw new ObjectDisposedException(Player.Stream.Name);
            }

            var opData = new OperacionData()
            {
                Operacion = AudioStreamAsyncOperacion.BorradoArchivos,
                Data = uidsArchivos,
                CancelToken = _disposeCancelation.Token
            };

            lock (ColaOperaciones)
            {
                ColaOperaciones.Enqueue(opData);
                OnColaOperacionesCambio();
            }
        }

        private void BorrarArchivosThreadpoolCallback(Object data)
        {
            OperacionData od = data as OperacionData;
            IList<Guid> uidsArchivos = od.Data as IList<Guid>;
            uint operacionesPorSleep = OperacionesPorSleep;

            Logger.InfoFormat("Borrando archivos en {0}", Player.Stream.Name);

            // The positions are resolved before any track is removed. Single throws when a Guid
            // matches no track or more than one, which faults the task, and the continuation logs
            // that. Ids met after cancellation are skipped.
            List<uint> posicionesAEliminar = uidsArchivos.Cast<Guid>()
                .Where(id => !od.CancelToken.IsCancellationRequested)
                .Select(id => Player.Tracks.Single(t => t.ID == id).Position)
                .ToList();

            // Sorting and then reversing gives the positions in descending order, such as 7, 5, 2.
            // If removing a track shifts the ones after it, removing position 2 first would make 5
            // refer to a different track, while going from the top down keeps the lower positions
            // valid.
            posicionesAEliminar.Sort();
            posicionesAEliminar.Reverse();

            foreach (uint t in posicionesAEliminar)
            {
                if (od.CancelToken.IsCancellationRequested)
                {
                    return;
                }

                Player.RemoveTrack((int)t);

                if (--operacionesPorSleep == 0)
                {
                    operacionesPorSleep = OperacionesPorSleep;
                    Thread.Sleep(10);
                }
            }
        }

        public void InsertarArchivosLocales(IList<String> pathArchivos)
        {
            if (Disposed)
            {
                throw new ObjectDisposedException(Player.Stream.Name);
            }

            var opData = new OperacionData()
            {
                Operacion = AudioStreamAsyncOperacion.InsercionArchivos,
                Data = pathArchivos,
                CancelToken = _disposeCancelation.Token
            };

            lock (ColaOperaciones)
            {
                ColaOperaciones.Enqueue(opData);
                OnColaOperacionesCambio();
            }
        }

        private void InsertarArchivosLocalesThreadpoolCallback(object data)
        {
            OperacionData od = data as OperacionData;
            IList<String> paths = od.Data as IList<String>;

            Logger.InfoFormat("Insertando archivos en {0}", StreamName);

            uint operacionesPorSleep = OperacionesPorSleep;
            foreach (String path in paths)
            {
                if (od.CancelToken.IsCancellationRequested)
                {
                    return;
                }

                Player.AddTrack(path);

                if (--operacionesPorSleep == 0)
                {
                    operacionesPorSleep = OperacionesPorSleep;
                    Thread.Sleep(10);
                }
            }
        }

        protected void OnColaOperacionesCambio()
        {
            LanzarSiguienteOperacion();
        }

        private bool LanzarSiguienteOperacion()
        {
            lock (ColaOperaciones)
            {
                // No new task starts while _tareaActual has not completed, which keeps the
                // operations one at a time. A task that has finished, failed or been cancelled
                // lets the next one start.
                if (ColaOperaciones.Count == 0 || (_tareaActual != null && !_tareaActual.IsCompleted))
                    return false;

                OperacionData opData = ColaOperaciones.Dequeue();
                IniciarOperacionAsync(opData);

                return true;
            }
        }

        private void IniciarOperacionAsync(OperacionData opData)
        {
            AudioStreamAsyncOperacion op = opData.Operacion;
            Action<Object> tarea = null;

            switch (op)
            {
                case AudioStreamAsyncOperacion.BorradoArchivos:
                    tarea = BorrarArchivosThreadpoolCallback;
                    break;
                case AudioStreamAsyncOperacion.InsercionArchivos:
                    tarea = InsertarArchivosLocalesThreadpoolCallback;
                    break;
            }

            // The dispose token is given to the task as well as to the callbacks through opData.
            _tareaActual = new Task(tarea, opData, _disposeCancelation.Token);
            // The continuation runs on the synchronization context of the thread that starts the
            // operation, whether the task failed or not. It logs any fault and then raises the
            // finished event, which starts the next queued operation.
            _tareaActual.ContinueWith(t =>
            {
                if (t.IsFaulted)
                {
                    Logger.Error("Error en operacion asincrona", t.Exception);
                }
                OnOperacionTerminada(new AudioStreamAsyncOperacionEventArgs(op));
            }, TaskScheduler.FromCurrentSynchronizationContext());
            // The started event is raised before Start, so OperacionActual already shows the new
            // kind when the work begins.
            OnOperacionIniciada(new AudioStreamAsyncOperacionEventArgs(op));
            _tareaActual.Start();
        }

        protected void OnOperacionIniciada(AudioStreamAsyncOperacionEventArgs e)
        {
            OperacionActual = e.Operacion;

            if(OperacionIniciada != null)
            {
                OperacionIniciada(this, e);
            }
        }

        protected void OnOperacionTerminada(AudioStreamAsyncOperacionEventArgs e)
        {
            // If another operation was started here, OnOperacionIniciada has already set
            // OperacionActual to its kind, so it is reset only when nothing started. After
            // dispose, no further operation is dequeued.
            if(!Disposed && !LanzarSiguienteOperacion())
            {
                OperacionActual = AudioStreamAsyncOperacion.Ninguna;
            }

            if(OperacionTerminada != null)
            {
                OperacionTerminada(this, e);
            }
        }
    }
}
