using System;

namespace AoComponents.Async
{
    /// <summary>
    /// Objeto que permite escuchar los eventos de un <see cref="AudioStreamAsyncHelper"/>.
    /// </summary>
    public class AudioStreamAsyncWatcher : IDisposable
    {
        /// <summary>
        /// Crea un nuevo watcher sobre los eventos del helper especificado
        /// </summary>
        /// <param name="helper">Helper sobre el que se creará el watcher</param>
        public AudioStreamAsyncWatcher(AudioStreamAsyncHelper helper)
        {
            // The helper is kept so Dispose can detach from the same instance it subscribed to.
            Helper = helper;

            // Subscribing here ties the helper's events to this watcher until Dispose; a watcher
            // that is never disposed stays referenced by the helper.
            Helper.OperacionIniciada += Helper_OperacionIniciada;
            Helper.OperacionTerminada += Helper_OperacionTerminada;
        }

        /// <summary>
        /// Helper que describe este watcher
        /// </summary>
        public AudioStreamAsyncHelper Helper { get; private set; }

        /// <summary>
        /// Añade un manejador del evento <see cref="OperacionIniciada"/>
        /// </summary>
        public event AudioStreamAsyncOperacionEventHandler OperacionIniciada;

        /// <summary>
        /// Añade un manejador del evento <see cref="OperacionTerminada"/>
        /// </summary>
        public event AudioStreamAsyncOperacionEventHandler OperacionTerminada;

        /// <summary>
        /// Only detaches from the helper; handlers attached to this watcher's own events are left
        /// in place.
        /// </summary>
        public void Dispose()
        {
            Helper.OperacionIniciada -= Helper_OperacionIniciada;
            Helper.OperacionTerminada -= Helper_OperacionTerminada;
        }

        /// <summary>
        /// Re-raises with this watcher as sender, so listeners see the watcher rather than the
        /// helper.
        /// </summary>
        private void Helper_OperacionIniciada(object sender, AudioStreamAsyncOperacionEventArgs e)
        {
            if (OperacionIniciada != null)
            {
                OperacionIniciada(this, e);
            }
        }

        private void Helper_OperacionTerminada(object sender, AudioStreamAsyncOperacionEventArgs e)
        {
            if (OperacionTerminada != null)
            {
                OperacionTerminada(this, e);
            }
        }
    }
}
