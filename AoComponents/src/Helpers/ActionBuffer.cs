using System;
using System.Collections.Generic;
using System.Threading;

namespace AoComponents.Helpers
{
    /// <summary>
    /// Agrupa todos los objetos recibidos por Push dentro de un intervalo de tiempo, y los agrupa en una coleccion
    /// que se le pasa al action. El timer comienza al recibir el primer elemento y la accion se lanza cuando pasa el intervalo.
    /// </summary>
    /// <typeparam name="T">El tipo de objeto del Push</typeparam> 
    public class ActionBuffer<T>
    {
        private readonly Action<IEnumerable<T>> _action;
        private readonly int _windowTime;
        private readonly Timer _timer;
        /// <summary>
        /// Captured on the constructing thread. Post runs the action there, so build the buffer on
        /// the UI thread.
        /// </summary>
        private readonly SynchronizationContext Scheduled = SynchronizationContext.Current;
        private List<T> _values = new List<T>();

        /// <param name="windowTime">El tiempo que esperara antes de proceder a invocar la accion</param>
        /// <param name="action">La accion que se invocara pasada la ventana de tiempo</param>
        public ActionBuffer(TimeSpan windowTime, Action<IEnumerable<T>> action)
        {
            _action = action;
            // For example, 0.25 s becomes 250 ms. The timer fires once per arming and does not
            // repeat.
            _windowTime = (int)Math.Round(windowTime.TotalMilliseconds);
            
            _timer = new Timer(ProcessBuffer);
        }

        /// <summary>
        /// Introduce un valor en la coleccion de valores a procesar
        /// </summary>
        /// <param name="value">Valor a procesar</param>
        public void Push(T value)
        {
            lock (_values)
            {
                // Only the first push after a flush arms the timer. Later pushes join the batch
                // without extending the window.
                bool sched = _values.Count == 0;
                _values.Add(value);
                if (sched)
                    _timer.Change(_windowTime, Timeout.Infinite);
            }
        }

        private void ProcessBuffer(object state)
        {
            T[] bufferedValues;
            lock(_values)
            {
                // A snapshot is taken before clearing, so pushes arriving after this point start a
                // new batch.
                bufferedValues = _values.ToArray();              
                _values.Clear();
                Scheduled.Post(_ => _action(bufferedValues), null);
            }
        }
    }
}
