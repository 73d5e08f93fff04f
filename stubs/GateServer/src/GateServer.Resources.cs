// STAND-IN (AIP-GATE server, see GateServer.cs): the REST resources, their routes and validation.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace Stubs.Gate
{
    public partial class GateServer
    {
        private const string ScheduledMessages = "messages/scheduled";
        private const string Players = "channels/players";

        /// <summary>
        /// Index = (int)DayOfWeek, as the client writes the days.
        /// </summary>
        private static readonly string[] DayNames = { "su", "mo", "tu", "we", "th", "fr", "sa" };

        private readonly Dictionary<string, Dictionary<string, JObject>> _collections = new Dictionary<string, Dictionary<string, JObject>>
        {
            { ScheduledMessages, new Dictionary<string, JObject>() },
            { "events", new Dictionary<string, JObject>() },
            { "scenes", new Dictionary<string, JObject>() },
            { Players, new Dictionary<string, JObject>() },
        };

        private readonly Dictionary<string, DateTime> _playerStarted = new Dictionary<string, DateTime>();
        private int _nextId;

        private Reply Route(string method, string path, JObject body)
        {
            lock (_sync)
            {
                if (path == "api/devices/self/features") { return method == "GET" ? new Reply(200, Features()) : NotAllowed(); }
                if (path == "api/files") { return method == "GET" ? Reply.Paged(Files.Scan().SelectMany(f => f.Files).Select(f => f.ToJson())) : NotAllowed(); }
                if (path == "api/folders") { return method == "GET" ? Reply.Paged(Files.Scan().Select(f => f.ToJson())) : NotAllowed(); }
                if (path == "api/messages/scheduled/active") { return method == "GET" ? Reply.Paged(PlayingMessages()) : NotAllowed(); }
                const string active = "api/messages/scheduled/active/";
                if (path.StartsWith(active))
                {
                    if (method != "DELETE") { return NotAllowed(); }
                    return Cancel(path.Substring(active.Length)) ? new Reply(204) : throw new GateError(404, "that message is not playing");
                }
                foreach (var name in _collections.Keys)
                {
                    var root = "api/" + name;
                    if (path == root) { return CollectionRequest(method, name, body); }
                    if (path.StartsWith(root + "/") && path.IndexOf('/', root.Length + 1) < 0)
                    {
                        return ItemRequest(method, name, path.Substring(root.Length + 1), body);
                    }
                }
                throw new GateError(404, "no such resource: " + path);
            }
        }

        private static Reply NotAllowed() => Reply.Error(405, "method not allowed");

        private Reply CollectionRequest(string method, string name, JObject body)
        {
            var items = _collections[name];
            if (method == "GET") { return Reply.Paged(items.Keys.Select(id => Show(name, id, items[id]))); }
            if (method != "POST") { return NotAllowed(); }
            var item = Validate(name, body);
            var newId = (++_nextId).ToString(CultureInfo.InvariantCulture);
            item["id"] = newId;
            items[newId] = item;
            if (name == Players) { _playerStarted[newId] = DateTime.Now; }
            return new Reply(201, null, newId);
        }

        private Reply ItemRequest(string method, string name, string id, JObject body)
        {
            var items = _collections[name];
            if (!items.TryGetValue(id, out var item)) { throw new GateError(404, "no such id: " + id); }
            switch (method)
            {
                case "GET":
                    return new Reply(200, Show(name, id, item));
                case "PUT" when name != Players:
                    var updated = Validate(name, body);
                    updated["id"] = id;
                    items[id] = updated;
                    return new Reply(204);
                case "DELETE":
                    items.Remove(id);
                    _playerStarted.Remove(id);
                    return new Reply(204);
                default:
                    return NotAllowed();
            }
        }

        private JObject Show(string name, string id, JObject item)
        {
            return name == Players ? ShowPlayer(id, item) : item;
        }

        private JObject Validate(string name, JObject body)
        {
            if (body == null) { throw new GateError(400, "a JSON body is required"); }
            RequireText(body, "name");
            switch (name)
            {
                case ScheduledMessages:
                    FindFile(RequireText(body, "file_id"));
                    Seconds(body, "start_at", true);
                    Seconds(body, "repeat_each");
                    Seconds(body, "repeat_until");
                    Seconds(body, "duration_limit");
                    CheckDays(body);
                    if (Date(body, "date_from") > Date(body, "date_to")) { throw new GateError(400, "date_from is after date_to"); }
                    return body;
                case "events":
                    var source = OneOf(body, "source_type", "stream", "file", "emitter", "none");
                    if (source == "file") { FindFile(RequireText(body, "file_id")); }
                    if (source == "stream") { RequireText(body, "uri"); }
                    if (source == "emitter") { RequireText(body, "emitter_mac"); }
                    var trigger = body["trigger"] as JObject ?? throw new GateError(400, "trigger is required");
                    OneOf(trigger, "type", "level", "pulse_audio", "pulse_time");
                    if (body["quality"] != null) { OneOf(body, "quality", "high", "medium", "low"); }
                    return body;
                case "scenes":
                    Seconds(body, "start_at", true);
                    CheckDays(body);
                    if (body["date_range"] is JObject range && Date(range, "from") > Date(range, "to")) { throw new GateError(400, "date_range ends before it starts"); }
                    return body;
                default:
                    return NewPlayer(body);
            }
        }

        /// <summary>
        /// A player plays a folder of this gate (source = folder id) or a URL; names are unique.
        /// </summary>
        private JObject NewPlayer(JObject body)
        {
            var name = RequireText(body, "name");
            var source = RequireText(body, "source");
            if (_collections[Players].Values.Any(p => (string)p["name"] == name)) { throw new GateError(400, "a player named " + name + " exists"); }
            string type;
            if (Files.Ready && Files.Scan().Any(f => f.Id == source)) { type = "folder"; }
            else if (Uri.TryCreate(source, UriKind.Absolute, out var uri) && !uri.IsFile) { type = "url"; }
            else { throw new GateError(400, "source is neither a folder nor a URL: " + source); }
            return new JObject
            {
                ["name"] = name,
                ["source"] = source,
                ["source_type"] = type,
                ["playback_state"] = "playing",
                ["repeat"] = true,
                ["shuffle"] = false,
            };
        }

        /// <summary>
        /// A folder player goes through the folder's files in turn, over and over, from its start.
        /// </summary>
        private JObject ShowPlayer(string id, JObject player)
        {
            var folder = (string)player["source_type"] == "folder" && Files.Ready
                ? Files.Scan().FirstOrDefault(f => f.Id == (string)player["source"]) : null;
            if (folder == null || folder.Files.Count == 0) { return player; }
            var total = folder.Files.Sum(f => f.Seconds);
            var at = total > 0 ? (DateTime.Now - _playerStarted[id]).TotalSeconds % total : 0;
            var position = 0;
            while (position < folder.Files.Count - 1 && at >= folder.Files[position].Seconds)
            {
                at -= folder.Files[position].Seconds;
                position++;
            }
            var shown = (JObject)player.DeepClone();
            shown["current_track"] = new JObject { ["position"] = position, ["folder"] = folder.Name, ["file_id"] = folder.Files[position].Id };
            return shown;
        }

        private static JObject Features()
        {
            var features = new JObject();
            foreach (var name in new[] { "events", "scenes", ScheduledMessages, Players, "files", "folders" })
            {
                features[name] = new JArray("default");
            }
            return features;
        }

        private AudioLibrary.FileEntry FindFile(string fileId)
        {
            return Files.Scan().SelectMany(f => f.Files).FirstOrDefault(f => f.Id == fileId)
                ?? throw new GateError(400, "no such file: " + fileId);
        }

        private static string RequireText(JObject body, string key)
        {
            var token = body[key];
            if (token?.Type != JTokenType.String || string.IsNullOrWhiteSpace((string)token)) { throw new GateError(400, key + " is required"); }
            return (string)token;
        }

        private static string OneOf(JObject body, string key, params string[] values)
        {
            var value = body[key]?.Type == JTokenType.String ? (string)body[key] : null;
            if (!values.Contains(value)) { throw new GateError(400, key + " must be one of " + string.Join(", ", values)); }
            return value;
        }

        /// <summary>
        /// Times of day and lengths travel as whole seconds.
        /// </summary>
        private static int? Seconds(JObject body, string key, bool required = false)
        {
            var token = body[key];
            if (token == null || token.Type == JTokenType.Null)
            {
                return required ? throw new GateError(400, key + " is required") : (int?)null;
            }
            if (token.Type != JTokenType.Integer || (long)token < 0 || (long)token >= 86400)
            {
                throw new GateError(400, key + " must be seconds within a day");
            }
            return (int)token;
        }

        private static void CheckDays(JObject body)
        {
            var days = body["days_of_week"];
            if (days == null || days.Type == JTokenType.Null) { return; }
            if (days.Type != JTokenType.Array || days.Any(d => d.Type != JTokenType.String || !DayNames.Contains((string)d)))
            {
                throw new GateError(400, "days_of_week takes " + string.Join(", ", DayNames));
            }
        }

        private static DateTime? Date(JObject body, string key)
        {
            var token = body[key];
            if (token == null || token.Type == JTokenType.Null) { return null; }
            if (token.Type == JTokenType.String && DateTime.TryParse((string)token, CultureInfo.InvariantCulture, DateTimeStyles.None, out var date))
            {
                return date;
            }
            throw new GateError(400, key + " is not a date");
        }
    }
}
