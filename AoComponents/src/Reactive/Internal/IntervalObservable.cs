/*
 * A subject that emits elapsed milliseconds from a thread-pool timer. The timer starts when the
 * first observer subscribes and is disposed when the last one leaves, and the count restarts from
 * zero each time it starts.
 */
using System;
using System.Threading;

namespace AoComponents.Reactive.Internal
{
    public class IntervalObservable : Subject<Int64>
    {
        Timer _timer;
        long _counter;
        long _msInterval;
        readonly object _tickGate = new object();

        public Timer CurrentTimer
        {
            get { return _timer; }
        }

        public TimeSpan Interval
        {
            get { return TimeSpan.FromMilliseconds(_msInterval); }
        }

        public IntervalObservable(TimeSpan interval) : base()
        {
            // Fractional milliseconds are rounded to a whole number: 250 ms stays 250, and 0.6 ms
            // becomes 1.
            _msInterval = Convert.ToInt64(interval.TotalMilliseconds);
        }

        protected override void OnLastObserverRemoved()
        {
            base.OnLastObserverRemoved();
            _timer.Dispose();
            _timer = null;
        }

        protected override void OnFirstObserverAdded()
        {
            base.OnFirstObserverAdded();
            _counter = 0;
            // A due time of 0 fires the first tick at once. Each tick adds the interval before
            // emitting, so a 500 ms interval yields 500, 1000, 1500. The lock keeps overlapping
            // callbacks from interleaving the counter update with its emission.
            _timer = new Timer(_ =>
                                {
                                    lock (_tickGate)
                                    {
                                        _counter += _msInterval;
                                        OnNext(_counter);
                                    }
                                },
                                null,
                                0,
                                _msInterval);
        }
    }
}
