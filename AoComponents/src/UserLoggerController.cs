/*
 * Holds one process-wide controller around a UserLogger. Inicializar must run before Instancia,
 * which returns null until then; later Inicializar calls are ignored. The controller only flips
 * the logger's suspended and enabled flags, and Invalidar just raises Invalidado for listeners.
 */
using AoComponents.Logging;
using System;

namespace AoComponents
{
    public class UserLoggerController
    {
        protected static UserLoggerController _instance;
        protected UserLogger _logger;

        public event EventHandler Invalidado;

        protected UserLoggerController(UserLogger userLogger)
        {
            this._logger = userLogger;
        }

        /// <summary>
        /// Only the first call stores its logger; the argument of any later call is discarded.
        /// </summary>
        public static void Inicializar(UserLogger userLogger)
        {
            if (_instance == null)
                _instance = new UserLoggerController(userLogger);
        }

        public static UserLoggerController Instancia()
        {
            return _instance;
        }

        public void SuspenderLogging()
        {
            this._logger.Suspendido = true;
        }

        public void ReanudarLogging()
        {
            this._logger.Suspendido = false;
        }

        public bool Activado
        {
            get { return this._logger.Activado; }
            set { this._logger.Activado = value; }
        }

        public void Invalidar()
        {
            if (Invalidado != null)
                Invalidado(this, EventArgs.Empty);
        }
    }
}
