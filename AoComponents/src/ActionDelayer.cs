using System;
using System.Threading;

namespace AoComponents
{
    /// <summary>
    /// Runs an action once, when the given time has passed since it was created or since the last
    /// Refrescar, on the synchronization context (the UI thread) it was created on.
    /// </summary>
    public class ActionDelayer
    {
        private readonly int _milliseconds;
        private readonly Action _action;
        private readonly SynchronizationContext _context;
        private readonly Timer _timer;
        private int _done;

        public ActionDelayer(int milliseconds, Action action)
        {
            _milliseconds = milliseconds;
            _action = action;
            _context = SynchronizationContext.Current;
            _timer = new Timer(OnElapsed, null, milliseconds, Timeout.Infinite);
        }

        /// <summary>
        /// Starts the wait again.
        /// </summary>
        public void Refrescar()
        {
            if (_done == 0)
                _timer.Change(_milliseconds, Timeout.Infinite);
        }

        private void OnElapsed(object state)
        {
            if (Interlocked.Exchange(ref _done, 1) != 0)
                return;
            if (_context != null)
                _context.Post(_ => _action(), null);
            else
                _action();
        }
    }
}
