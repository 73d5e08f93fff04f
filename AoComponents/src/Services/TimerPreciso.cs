/*
 * Raises Tick at a fixed interval on a System.Threading.Timer, so handlers run on thread-pool
 * threads. The first tick is aligned to the next whole UTC second. Start does nothing while a
 * timer exists, and Stop disposes the timer so that a later Start creates a new one.
 */
using System;
using System.Threading;

namespace AoComponents.Services
{
    internal class TimerPreciso : ITimer
    {
        private Timer _timer;
        public TimerPreciso(TimeSpan intervalo)
        {
            Intervalo = intervalo;
        }

        public void Start()
        {
            if (_timer == null)
            {
                // Example: at 12:00:00.250 the first delay is 750 ms. Exactly on a second it waits
                // the full 1000 ms.
                var primerIntervalo = TimeSpan.FromMilliseconds(1000 - DateTime.UtcNow.TimeOfDay.Milliseconds);
                _timer = new Timer(state => OnTick(), null, primerIntervalo, Intervalo);
            }
        }

        public void Stop()
        {
            if (_timer == null)
            {
                return;
            }
            _timer.Dispose();
            _timer = null;
        }

        public TimeSpan Intervalo { get; private set; }
        public event EventHandler Tick;
        public DateTime Ahora
        {
            get { return DateTime.Now; }
        }

        protected void OnTick()
        {
            if (Tick != null)
            {
                Tick(this, EventArgs.Empty);
            }
        }
    }
}
