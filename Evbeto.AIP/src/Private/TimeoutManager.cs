/*
 * Counts down registered timeouts by elapsed time fed in through Tick, with no clock of its own.
 * Each tick adds the span to every timeout; one whose total reaches its limit calls its callback
 * with its id and configured limit and is then removed. Unregister removes a pending timeout early
 * and returns how much time it had accumulated.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Evbeto.AIP.Private
{
    public class TimeoutManager
    {
        public void Register(int id, TimeSpan timeout, Action<int, TimeSpan> timeoutCallback)
        {
            Timeout timeoutToAdd = new Timeout(id, timeout, timeoutCallback);
            lock (_timeouts)
            {
                _timeouts.Add(timeoutToAdd);
            }
        }

        public void Tick(TimeSpan timeSpan)
        {
            lock (_timeouts)
            {
                // Iterates a snapshot, so a callback that registers or unregisters on this thread
                // does not break the loop.
                foreach (var timeout in _timeouts.ToArray())
                {
                    timeout.Tick(timeSpan);
                }
                _timeouts.RemoveAll(timeout => timeout.IsTimeout);
            }
        }

        public bool IsRegistered(int timeoutId)
        {
            lock (_timeouts)
            {
                return _timeouts.Any(t => t.ID == timeoutId);
            }
        }

        public TimeSpan Unregister(int id)
        {
            lock (_timeouts)
            {
                Timeout t = _timeouts.SingleOrDefault(timeout => timeout.ID == id);
                if (t == null) throw new ArgumentException("No timeout requested");
                _timeouts.Remove(t);
                return t.Latency;
            }
        }

        private List<Timeout> _timeouts = new List<Timeout>();
    }

    class Timeout
    {
        private Action<int, TimeSpan> _callback;
        private TimeSpan _timeSpan;

        public int ID { get; private set; }
        public TimeSpan Latency { get; private set; }

        public Timeout(int id, TimeSpan timeSpan, Action<int, TimeSpan> callback)
        {
            _timeSpan = timeSpan;
            _callback = callback;
            ID = id;
        }

        public bool IsTimeout
        {
            get
            {
                // Example: a 3 s limit with 1 s ticks fires on the third tick, when 3 - 3 = 0; a
                // zero limit fires on the first tick.
                return _timeSpan.Subtract(Latency).TotalSeconds <= 0;
            }
        }

        public void Tick(TimeSpan timeSpan)
        {
            Latency += timeSpan;
            if (IsTimeout)
                _callback(ID, _timeSpan);
        }
    }
}
