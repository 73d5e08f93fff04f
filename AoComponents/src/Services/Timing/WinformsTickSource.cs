/*
 * Runs a repeating System.Timers.Timer and marshals each Elapsed event onto the
 * SynchronizationContext captured when the instance was created, so the instance has to be created
 * on the thread that should run the callbacks. Start replaces the callback and the interval (in
 * milliseconds) and restarts the timer; ticks repeat until Stop.
 */
using System;
using System.Threading;

namespace AoComponents.Services.Timing
{
    public class WinformsTickSource : ITickSource
    {
        private System.Action _onTick = null;
        private System.Timers.Timer _timer = new System.Timers.Timer();
        private SynchronizationContext _context = SynchronizationContext.Current;

        public WinformsTickSource()
        {
            _timer.Elapsed += _timer_Elapsed;
            _timer.AutoReset = true;
        }

        public void Start(int interval, System.Action onTick)
        {
            if (onTick == null)
                throw new System.ArgumentNullException("onTick", "onTick callback cannot be null");

            if (_timer.Enabled)
                _timer.Stop();

            _onTick = onTick;
            _timer.Interval = interval;
            _timer.Start();
        }

        public void Stop()
        {
            _timer.Stop();
        }

        private void _timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Send blocks the timer thread until the callback has finished on the captured
            // context.
            _context.Send((_) => _onTick(), null);
        }
    }
}
