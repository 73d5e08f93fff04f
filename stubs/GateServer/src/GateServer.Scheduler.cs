// STAND-IN (AIP-GATE server, see GateServer.cs): the clock that plays scheduled messages and
// announces them on api/sse (topic messages/scheduled: created, canceled, completed).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace Stubs.Gate
{
    public partial class GateServer
    {
        private static readonly TimeSpan AliveEvery = TimeSpan.FromSeconds(15);

        private readonly Dictionary<string, Playing> _playing = new Dictionary<string, Playing>();
        private Timer _clock;
        private DateTime _lastTick;
        private DateTime _lastAlive;

        private void StartClock()
        {
            _lastTick = _lastAlive = DateTime.Now;
            _clock = new Timer(Tick, null, 200, 200);
        }

        private void StopClock()
        {
            _clock?.Dispose();
            _clock = null;
        }

        private void Tick(object state)
        {
            lock (_sync)
            {
                var now = DateTime.Now;
                foreach (var finished in _playing.Where(p => p.Value.Ends <= now).Select(p => p.Key).ToList())
                {
                    _playing.Remove(finished);
                    Publish(ScheduledMessages, "completed", finished);
                }
                foreach (var message in _collections[ScheduledMessages].Values)
                {
                    var id = (string)message["id"];
                    if (_playing.ContainsKey(id) || !IsDue(message, _lastTick, now)) { continue; }
                    _playing[id] = new Playing(message, now.AddSeconds(PlayLength(message)));
                    Publish(ScheduledMessages, "created", id);
                }
                _lastTick = now;
                if (now - _lastAlive >= AliveEvery)
                {
                    _lastAlive = now;
                    Publish("sse", "alive", "");
                }
            }
        }

        /// <summary>
        /// Whether the message starts in (from, to]: on one of its days and within its dates, at
        /// start_at or every repeat_each after it until repeat_until.
        /// </summary>
        private static bool IsDue(JObject message, DateTime from, DateTime to)
        {
            for (var day = from.Date; day <= to.Date; day = day.AddDays(1))
            {
                if (!PlaysOn(message, day)) { continue; }
                var start = (int)message["start_at"];
                var each = (int?)message["repeat_each"] ?? 0;
                var until = (int?)message["repeat_until"] ?? 86399;
                var after = (from - day).TotalSeconds;
                var next = (double)start;
                if (each > 0 && after >= start) { next = start + (Math.Floor((after - start) / each) + 1) * each; }
                if (next > after && next <= (to - day).TotalSeconds && (next == start || next <= until)) { return true; }
            }
            return false;
        }

        private static bool PlaysOn(JObject message, DateTime day)
        {
            var days = message["days_of_week"] as JArray;
            if (days != null && !days.Any(d => (string)d == DayNames[(int)day.DayOfWeek])) { return false; }
            var from = Date(message, "date_from");
            var to = Date(message, "date_to");
            return (from == null || day >= from.Value.Date) && (to == null || day <= to.Value.Date);
        }

        /// <summary>
        /// The file's length from its header, cut to duration_limit when that is shorter.
        /// </summary>
        private double PlayLength(JObject message)
        {
            var file = Files.Ready ? Files.Scan().SelectMany(f => f.Files).FirstOrDefault(f => f.Id == (string)message["file_id"]) : null;
            var seconds = file?.Seconds ?? 0;
            var limit = (int?)message["duration_limit"];
            return limit.HasValue ? Math.Min(limit.Value, seconds) : seconds;
        }

        private IEnumerable<JToken> PlayingMessages()
        {
            return _playing.Select(p => _collections[ScheduledMessages].TryGetValue(p.Key, out var current) ? current : p.Value.Message).ToList();
        }

        private bool Cancel(string id)
        {
            if (!_playing.Remove(id)) { return false; }
            Publish(ScheduledMessages, "canceled", id);
            return true;
        }

        private class Playing
        {
            public Playing(JObject message, DateTime ends)
            {
                Message = message;
                Ends = ends;
            }

            public JObject Message { get; }
            public DateTime Ends { get; }
        }
    }
}
