using System;
using System.Threading;

namespace AoComponents.Helpers
{
    /// <summary>
    /// Permite lanzar la ejecucion del action pasado al pasar un intervalo de tiempo.
    /// Si se recibe otro valor durante esa espera, el timer se resetea. En esencia,
    /// ejecuta la action con el ultimo valor enviado tras el intervalo de tiempo.
    /// </summary>
    /// <typeparam name="T">El tipo del objeto que se pasara al action</typeparam>
    public class ActionDebouncer<T>
    {
        private readonly Action<T> _action;
        private readonly int _windowTime;
        private readonly Timer _timer;
        private readonly SynchronizationContext Scheduled = SynchronizationContext.Current;

        private T _lastValue = default(T);

        private readonly object _sync = new object();

        /// <param name="windowTime">El tiempo que transcurrira entre el ultimo evento y la invocacion a la action</param> 
        /// <param name="action">La accion que se invocara pasado el <paramref name="windowTime"/></param>
        public ActionDebouncer(TimeSpan windowTime, Action<T> action)
        {
            _action = action;
            // For example, 0.3 s becomes 300 ms, measured from the last push.
            _windowTime = (int)Math.Round(windowTime.TotalMilliseconds);
            _timer = new Timer(ProcessBuffer);
        }

        /// <summary>
        /// Recibe un nuevo valor para procesar, lo guarda y resetea el timer
        /// </summary>
        /// <param name="value">Valor a procesar</param>
        public void Push(T value)
        {
            lock (_sync)
            {
                _lastValue = value;
                // Each push restarts the full window, so steady pushing postpones the action
                // indefinitely.
                _timer.Change(_windowTime, Timeout.Infinite);
            }
        }

        private void ProcessBuffer(object state)
        {
            lock (_sync)
            {
                // A null value is never delivered.
                if (_lastValue == null)
                    return;

                Scheduled.Post(_ => _action.Invoke(_lastValue), null);
            }
        }
    }
}
