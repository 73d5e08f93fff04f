/*
 * Keeps one shared stopwatch that times a section of code and writes the elapsed milliseconds to
 * the log only while enabled. Habilitar must be called first because it creates the single
 * instance, which every other static method reads; while disabled those methods do nothing.
 * StopAndLog stops the watch and logs it, and LogLastTime logs only when the watch is stopped.
 */
using System;
using log4net;
using System.Diagnostics;
using System.Reflection;

namespace DortaLix
{
    class MedidorTiempos
    {
        private static readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private static MedidorTiempos _instance;
        private Stopwatch _contador;
        private bool _habilitado;

        private MedidorTiempos()
        {
            _habilitado = false;
            _contador = new Stopwatch();
        }

        public static void Habilitar( bool habilitar )
        {
            if ( _instance == null )
            {
                _instance = new MedidorTiempos();
            }
            _instance._habilitado = habilitar;
        }

        /// <summary>
        /// Resumes the current stopwatch, so elapsed time keeps adding to earlier runs; StartNew
        /// counts from zero instead.
        /// </summary>
        public static void Start()
        {
            if ( _instance._habilitado )
            {
                _instance._contador.Start();
            }
        }
        /// <summary>
        /// Replaces the stopwatch with a freshly started one, discarding any earlier elapsed time.
        /// </summary>
        public static void StartNew()
        {
            if ( _instance._habilitado )
            {
                _instance._contador = Stopwatch.StartNew();
            }
        }

        public static void Stop()
        {
            if ( _instance._habilitado )
            {
                _instance._contador.Stop();
            }
        }

        public static void StopAndLog( String caption )
        {
            if ( _instance._habilitado )
            {
                _instance._contador.Stop();
                LogLastTime( caption );
            }
        }

        public static void LogLastTime( String caption )
        {
            if ( _instance._habilitado && _instance._contador.IsRunning == false )
            {
                _logger.InfoFormat( "Tiempo para <{0}>: {1} ms", caption, _instance._contador.ElapsedMilliseconds );
            }
        }

    }
}
