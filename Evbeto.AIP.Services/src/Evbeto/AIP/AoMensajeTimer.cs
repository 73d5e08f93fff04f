/*
 * Wraps a System.Threading.Timer that runs a stored callback every second, with the first tick on
 * the next whole second of the clock. Init must store the callback before Start, because
 * CallBackTimer invokes it directly. Start creates the timer only once, and Stop disposes it so
 * that a later Start can build a new one.
 */
using System;
using System.Net.NetworkInformation;
using System.Threading;

namespace Evbeto.AIP
{
    public class AoMensajeTimer: IMensajeTimer
    {
        private TimeSpan _tickTime;

        private Action<object> _cbTimerTick;
        
        private Timer _tmr;

        #region Propiedades

        public bool IsInitialized { get; private set; }

        public DateTime Now
        {
            get
            { 
                return DateTime.Now;
            }
        }
        #endregion

        #region Métodos

        public void Init(TimeSpan tickTime, Action<Object> cbTimerTick)
        {
            _tickTime = tickTime;
            _cbTimerTick = cbTimerTick;
            IsInitialized = true;
        }

        /// <summary>
        /// Inicia el timer
        /// </summary>
        public void Start()
        {
            if (_tmr == null)
            {
                // The due time is what remains of the current second, so at x.250 s it waits 750
                // ms, and after that the period is a fixed one second.
                _tmr = new Timer(CallBackTimer, null,
                                 new TimeSpan(0, 0, 0, 0, 1000 - (DateTime.UtcNow.Millisecond)),
                                 new TimeSpan(0, 0, 1));
            }
        }

        private void CallBackTimer(object state)
        {
            _cbTimerTick(state);
        }

        public bool Stop()
        {
            if(_tmr != null)
            {
                _tmr.Dispose();
                _tmr = null;

                // Returns true only when a live timer was disposed, so a second Stop returns
                // false.
                return true;
            }

            return false;
        }

        /// <summary>
        /// Constructor por defecto. No permite reproducir. Inicializar con Init.
        /// </summary>
        public AoMensajeTimer()
        {
            IsInitialized = false;
        }

        #endregion
    }
}
