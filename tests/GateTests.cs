/*
 * Tests the Gate client end to end against a GateServer started for each test on a loopback port,
 * serving three silent WAV files from a new temporary folder. Each test talks to it through an
 * AipGateClient built over ApiConnection, HttpClient and SimpleJsonSerializer. The CRUD tests
 * create, read, update and delete scheduled messages, events, scenes and channel players, and
 * check which fields survive each round trip. Other tests check the file listing and the exception
 * types thrown for bad input, unknown ids and wrong credentials. Server events reach a Recorder,
 * which queues messages and errors so the test thread can block on them; one test drives
 * ServerEventsObservable directly, feeding frames through OneStreamConnection and FrameStream by
 * hand.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Evbeto.AIP.GateApiClient;
using Evbeto.AIP.GateApiClient.Internal;
using Stubs.Gate;
using Xunit;

namespace DortaLix.Tests
{
    /// <summary>
    /// The Gate client (009) with its own HTTP client and JSON serializer against the gate stand-in on
    /// a free loopback port, reading WAV files from a temporary folder.
    /// </summary>
    public class GateTests : IDisposable
    {
        /// <summary>
        /// Relative paths serve as file ids: tests pass them as FileId, and the listing is expected
        /// to report the same forward-slash path as Id.
        /// </summary>
        private const string Aviso = "messages/avisos/aviso.wav";
        /// <summary>
        /// Written as the only 3-second file, so a message playing it is still running after a
        /// 1-second message playing Aviso has finished.
        /// </summary>
        private const string Tema = "bgm/rock/a.wav";

        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own folder name, and
        /// Dispose removes it.
        /// </summary>
        private readonly string _files = Path.Combine(Path.GetTempPath(), "gate-" + Guid.NewGuid().ToString("N"));
        private readonly GateServer _server;
        private readonly AipGateClient _client;

        public GateTests()
        {
            // All files exist before the server is started; their lengths drive the expected
            // durations, sizes and folder counts below.
            WriteWav(Tema, 3);
            WriteWav("bgm/rock/b.wav", 1);
            WriteWav(Aviso, 1);
            _server = StartServer();
            // The server is started without user and password, so anonymous credentials are enough
            // for every test that uses this client.
            _client = ClientFor(_server, Credentials.Anonymous);
        }

        public void Dispose()
        {
            // Runs even when a test has already stopped this server, as
            // ServerEvents_EndWithAnError_WhenTheGateGoesAway does.
            _server.Stop();
            // The check is needed because
            // FilesAndFolders_AreListedFromTheFolder_AndLockedWithoutIt deletes the folder itself,
            // and Directory.Delete throws on a missing folder.
            if (Directory.Exists(_files)) { Directory.Delete(_files, true); }
        }

        [Fact]
        public async Task ScheduledMessage_IsCreatedListedUpdatedAndDeleted()
        {
            var messages = _client.ScheduledMessages;
            // Every optional field is set, so each one can be checked on the returned object.
            var created = await messages.CreateNew(new NewScheduledMessage
            {
                Name = "Apertura",
                FileId = Aviso,
                StartAt = new TimeSpan(9, 30, 0),
                RepeatEach = TimeSpan.FromMinutes(30),
                RepeatUntil = new TimeSpan(12, 0, 0),
                DateFrom = new DateTime(2030, 1, 1),
                DateTo = new DateTime(2030, 2, 1),
                DaysOfWeek = new[] { DayOfWeek.Monday, DayOfWeek.Friday },
                Actions = new[] { new DeviceActions { Mac = "00:11:22:33:44:55", Relays = new[] { 1, 2 }, Audio = true } },
            });

            Assert.False(string.IsNullOrEmpty(created.Id));
            Assert.Equal(new TimeSpan(9, 30, 0), created.StartAt);
            Assert.Equal(TimeSpan.FromMinutes(30), created.RepeatEach);
            Assert.Equal(new DateTime(2030, 2, 1), created.DateTo);
            Assert.Equal(new[] { DayOfWeek.Monday, DayOfWeek.Friday }, created.DaysOfWeek);
            Assert.Equal(new[] { 1, 2 }, created.Actions.Single().Relays);
            // Assert.Single also proves that GetAll lists exactly one message, the one just
            // created.
            Assert.Equal(created.Id, Assert.Single(await messages.GetAll()).Id);

            // The update leaves out RepeatEach, RepeatUntil, dates and actions; the assertions
            // expect RepeatEach to come back null, so Update replaces the whole message rather
            // than merging fields.
            await messages.Update(created.Id, new NewScheduledMessage { Name = "Cierre", FileId = Aviso, StartAt = new TimeSpan(20, 0, 0), DaysOfWeek = new[] { DayOfWeek.Sunday } });
            var updated = await messages.Get(created.Id);
            Assert.Equal("Cierre", updated.Name);
            Assert.Equal(new TimeSpan(20, 0, 0), updated.StartAt);
            Assert.Null(updated.RepeatEach);
            Assert.Equal(new[] { DayOfWeek.Sunday }, updated.DaysOfWeek);

            await messages.Delete(created.Id);
            Assert.Empty(await messages.GetAll());
        }

        [Fact]
        public async Task Event_IsCreatedListedUpdatedAndDeleted()
        {
            var events = _client.Events;
            var created = await events.CreateNew(new NewEvent
            {
                Name = "Puerta",
                SourceType = EventSourceType.File,
                FileId = Aviso,
                Quality = AudioQuality.Medium,
                Trigger = new EventTrigger { Type = EventTriggerType.PulseTime, Mac = "00:11:22:33:44:55", Sensor = 2, Duration = TimeSpan.FromSeconds(5) },
            });

            Assert.Equal(EventTriggerType.PulseTime, created.Trigger.Type);
            Assert.Equal(TimeSpan.FromSeconds(5), created.Trigger.Duration);
            Assert.Equal(AudioQuality.Medium, created.Quality);
            Assert.Equal("Puerta", Assert.Single(await events.GetAll()).Name);

            // The source switches from File to Stream with a Uri and no FileId.
            await events.Update(created.Id, new NewEvent
            {
                Name = "Alarma",
                SourceType = EventSourceType.Stream,
                Uri = "http://localhost/alarma",
                Trigger = new EventTrigger { Type = EventTriggerType.Level, Mac = "00:11:22:33:44:55", Sensor = 1 },
            });
            var updated = Assert.Single(await events.GetAll());
            Assert.Equal(created.Id, updated.Id);
            Assert.Equal(EventSourceType.Stream, updated.SourceType);
            // Same id, new source, and FileId cleared: the update replaced the stored event rather
            // than merging it.
            Assert.Null(updated.FileId);

            await events.Delete(created.Id);
            Assert.Empty(await events.GetAll());
        }

        [Fact]
        public async Task Scene_IsCreatedListedUpdatedAndDeleted()
        {
            var scenes = _client.Scenes;
            var created = await scenes.CreateNew(new NewScene
            {
                Name = "Noche",
                StartAt = new TimeSpan(22, 0, 0),
                DateRange = new DateRange { From = new DateTime(2030, 6, 1), To = new DateTime(2030, 9, 30) },
                Actions = new SceneActions
                {
                    ChangeVolume = new[] { new ChangeVolumeSceneAction { Volume = 40, Devices = new[] { "00:11:22:33:44:55" } } },
                    JoinLocalChannel = new[] { new JoinLocalChannelSceneAction { ChannelId = "7", Devices = new[] { "00:11:22:33:44:66" } } },
                },
            });

            Assert.Equal(new DateTime(2030, 9, 30), created.DateRange.To);
            // No DaysOfWeek was sent at creation, yet all seven days come back, so the server is
            // expected to default to every day.
            Assert.Equal(7, created.DaysOfWeek.Length);
            Assert.Equal(40, created.Actions.ChangeVolume.Single().Volume);
            Assert.Equal("7", created.Actions.JoinLocalChannel.Single().ChannelId);
            Assert.Equal(created.Id, Assert.Single(await scenes.GetAll()).Id);

            // Without DateRange and Actions in the update, the range comes back null but
            // ChangeVolume comes back as an empty array, not null.
            await scenes.Update(created.Id, new NewScene { Name = "Mañana", StartAt = new TimeSpan(8, 0, 0), DaysOfWeek = new[] { DayOfWeek.Saturday } });
            var updated = await scenes.Get(created.Id);
            Assert.Equal("Mañana", updated.Name);
            Assert.Null(updated.DateRange);
            Assert.Empty(updated.Actions.ChangeVolume);

            await scenes.Delete(created.Id);
            Assert.Empty(await scenes.GetAll());
        }

        [Fact]
        public async Task FilesAndFolders_AreListedFromTheFolder_AndLockedWithoutIt()
        {
            var files = await _client.FileSystem.GetAllFiles();
            // Expected in path order: both bgm/rock files first, then the messages file.
            Assert.Equal(new[] { Tema, "bgm/rock/b.wav", Aviso }, files.Select(f => f.Id));
            var tema = files.First();
            // Category is the first path segment, Folder the second, FolderId the two joined, and
            // Name the file name.
            Assert.Equal(("bgm", "rock", "bgm/rock", "a.wav"), (tema.Category, tema.Folder, tema.FolderId, tema.Name));
            Assert.Equal(TimeSpan.FromSeconds(3), tema.Duration);
            // 44 header bytes plus 3 × 8000 data bytes gives 24,044.
            Assert.Equal(44 + 3 * 8000, tema.Size);

            var folders = await _client.FileSystem.GetAllFolders();
            // Folders carry the number of files inside: two in bgm/rock, one in messages/avisos.
            Assert.Equal(new[] { ("bgm/rock", 2), ("messages/avisos", 1) }, folders.Select(f => (f.Id, f.FileCount)));

            // Removing the whole folder while the server runs makes the next listing fail with
            // ResourceLockedException and the message checked next.
            Directory.Delete(_files, true);
            var locked = await Assert.ThrowsAsync<ResourceLockedException>(() => _client.FileSystem.GetAllFiles());
            Assert.Equal("File system is not ready yet", locked.Message);
        }

        [Fact]
        public async Task FolderPlayer_IsStartedAndStopped()
        {
            var players = _client.ChannelPlayers;
            var folder = (await _client.FileSystem.GetAllFolders()).Single(f => f.Category == "bgm");
            // Source holds a folder id, so the player is typed Folder and starts playing the
            // folder's first file at position 0.
            var player = await players.Activate(new ChannelPlayerActivation { Source = folder.Id, Name = folder.Name });

            Assert.Equal(ChannelSourceType.Folder, player.SourceType);
            Assert.Equal(PlaybackState.Playing, player.PlaybackState);
            Assert.Equal((0, "rock", Tema), (player.CurrentTrack.Position, player.CurrentTrack.Folder, player.CurrentTrack.FileId));
            // Source holds a URL, so the player is typed Url and has no current track.
            var radio = await players.Activate(new ChannelPlayerActivation { Source = "http://localhost/radio.mp3", Name = "Radio" });
            Assert.Equal(ChannelSourceType.Url, radio.SourceType);
            Assert.Null(radio.CurrentTrack);
            // Reusing the name "Radio" is refused even with a different source, so names must be
            // unique among active players.
            await Assert.ThrowsAsync<BadRequestException>(() => players.Activate(new ChannelPlayerActivation { Source = folder.Id, Name = "Radio" }));
            // GetAll lists players in the order they were activated.
            Assert.Equal(new[] { player.Id, radio.Id }, (await players.GetAll()).Select(p => p.Id));

            await players.Deactivate(player.Id);
            Assert.Equal(radio.Id, Assert.Single(await players.GetAll()).Id);
            // A second Deactivate of the same id finds nothing and throws
            // ResourceNotFoundException.
            await Assert.ThrowsAsync<ResourceNotFoundException>(() => players.Deactivate(player.Id));
        }

        [Fact]
        public async Task BadInput_IsBadRequest_AndUnknownIds_AreNotFound()
        {
            var noName = await Assert.ThrowsAsync<BadRequestException>(() => _client.ScheduledMessages.CreateNew(new NewScheduledMessage { FileId = Aviso }));
            Assert.Contains("name is required", noName.Message);
            var noFile = await Assert.ThrowsAsync<BadRequestException>(() => _client.ScheduledMessages.CreateNew(new NewScheduledMessage { Name = "X", FileId = "messages/avisos/nada.wav" }));
            Assert.Contains("no such file", noFile.Message);
            // An Emitter source with no further fields is rejected.
            await Assert.ThrowsAsync<BadRequestException>(() => _client.Events.CreateNew(new NewEvent { Name = "X", SourceType = EventSourceType.Emitter }));
            // No bgm/jazz folder exists in the temporary folder, so the source names nothing.
            await Assert.ThrowsAsync<BadRequestException>(() => _client.ChannelPlayers.Activate(new ChannelPlayerActivation { Source = "bgm/jazz", Name = "X" }));

            await Assert.ThrowsAsync<ResourceNotFoundException>(() => _client.ScheduledMessages.Get("99"));
            await Assert.ThrowsAsync<ResourceNotFoundException>(() => _client.Events.Delete("99"));
            await Assert.ThrowsAsync<ResourceNotFoundException>(() => _client.Scenes.Update("99", new NewScene { Name = "X" }));
            // Cancel on an unknown id returns false instead of throwing, unlike Get, Delete and
            // Update just above.
            Assert.False(await _client.ScheduledMessages.Cancel("99"));
        }

        [Fact]
        public async Task WithAuthentication_AWrongPasswordIsRefused()
        {
            // The constructor's server runs without user and password, so authentication is off.
            Assert.False(await _client.Authentication.IsAuthEnabled());
            var secured = StartServer("admin", "secreto");
            try
            {
                Assert.True(await ClientFor(secured, Credentials.Anonymous).Authentication.IsAuthEnabled());
                // Anonymous and wrong-password clients both get AuthorizationException; only the
                // right pair gets through, with an empty scene list.
                await Assert.ThrowsAsync<AuthorizationException>(() => ClientFor(secured, Credentials.Anonymous).Scenes.GetAll());
                await Assert.ThrowsAsync<AuthorizationException>(() => ClientFor(secured, new Credentials("admin", "otra")).Scenes.GetAll());
                Assert.Empty(await ClientFor(secured, new Credentials("admin", "secreto")).Scenes.GetAll());
            }
            finally
            {
                // Stopped in finally so a failed assertion does not leave this second server
                // running.
                secured.Stop();
            }
        }

        [Fact]
        public async Task ServerEvents_AnnounceMessagesStarting_Stopped_AndFinishing()
        {
            var events = new Recorder();
            using (_client.ServerEventsHub.GetObserver().Subscribe(events))
            {
                // Waiting for the sse Ready event first means the stream is open before anything
                // is created.
                events.Next(m => m.Topic == ServerEventTopic.Sse && m.Name == ServerEventName.Ready);
                var now = DateTime.Now;
                // Start time is two seconds ahead rounded down to a whole second: at 10:15:07.4,
                // TotalSeconds % 1 is 0.4, so 1.6 s is added, giving 10:15:09.0.
                var startAt = now.TimeOfDay.Add(TimeSpan.FromSeconds(2 - now.TimeOfDay.TotalSeconds % 1));
                // All seven days, so the messages fire today whatever the weekday.
                var everyDay = (DayOfWeek[])Enum.GetValues(typeof(DayOfWeek));
                var corto = await _client.ScheduledMessages.CreateNew(new NewScheduledMessage { Name = "Corto", FileId = Aviso, StartAt = startAt, DaysOfWeek = everyDay });
                var largo = await _client.ScheduledMessages.CreateNew(new NewScheduledMessage { Name = "Largo", FileId = Tema, StartAt = startAt, DaysOfWeek = everyDay });
                // Before the start time nothing is active yet.
                Assert.Empty(await _client.ScheduledMessages.GetAllActive());

                // These Created events arrive only after the active list was empty, and both
                // messages are active once they have come, so here they mark the start of
                // playback.
                events.Next(m => m.Topic == ServerEventTopic.ScheduledMessages && m.Name == ServerEventName.Created && m.Data == corto.Id);
                events.Next(m => m.Topic == ServerEventTopic.ScheduledMessages && m.Name == ServerEventName.Created && m.Data == largo.Id);
                // Ids are sorted before comparing, so the order in which the server lists active
                // messages does not matter.
                Assert.Equal(new[] { corto.Id, largo.Id }, (await _client.ScheduledMessages.GetAllActive()).Select(m => m.Id).OrderBy(id => id));

                // Largo plays the 3-second Tema and is still running; Corto plays the 1-second
                // Aviso and completes by itself.
                Assert.True(await _client.ScheduledMessages.Cancel(largo.Id));
                events.Next(m => m.Name == ServerEventName.Canceled && m.Data == largo.Id);
                events.Next(m => m.Name == ServerEventName.Completed && m.Data == corto.Id);
                Assert.Empty(await _client.ScheduledMessages.GetAllActive());
                // Once canceled, the message is no longer active, so a second Cancel returns
                // false.
                Assert.False(await _client.ScheduledMessages.Cancel(largo.Id));
            }
        }

        [Fact]
        public void ServerEvents_EndWithAnError_WhenTheGateGoesAway()
        {
            var events = new Recorder();
            using (_client.ServerEventsHub.GetObserver().Subscribe(events))
            {
                events.Next(m => m.Name == ServerEventName.Ready);
                // Stopping the server cuts the open event stream.
                _server.Stop();
                // Waits up to 10 s for OnError; the error must be an ApiException or a subclass.
                Assert.True(events.Errors.TryTake(out var error, 10000));
                Assert.IsAssignableFrom<ApiException>(error);
            }
        }

        [Fact]
        public void ServerEvents_StopBeingRead_WhenTheLastSubscriberLeaves()
        {
            var connection = new OneStreamConnection();
            var events = new Recorder();
            // Subscribes straight to ServerEventsObservable over OneStreamConnection, with no
            // server involved.
            var subscription = new ServerEventsObservable(connection).Subscribe(events);
            // Until a frame is sent, the reader stays blocked inside FrameStream.Read.
            connection.Stream.Send("ready");
            events.Next(m => m.Name == ServerEventName.Ready);
            subscription.Dispose();
            // The reader sees that it was cancelled when the next frame comes, and closes the stream.
            connection.Stream.Send("alive");
            // Closed is set only when the stream is disposed.
            Assert.True(connection.Stream.Closed.Wait(10000));
        }

        private GateServer StartServer(string user = null, string password = null)
        {
            // Port 0 lets the operating system pick a free port; the listener is stopped again so
            // GateServer can bind that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // Null user and password start the server with authentication off, as IsAuthEnabled
            // reports in WithAuthentication_AWrongPasswordIsRefused.
            var server = new GateServer("127.0.0.1", port, _files, user, password);
            server.Start();
            return server;
        }

        private static AipGateClient ClientFor(GateServer server, Credentials credentials)
        {
            // Every client gets its own HttpClient and uses the server's Prefix as its base
            // address.
            return new AipGateClient(new ApiConnection(new Uri(server.Prefix), credentials, new HttpClient(), new SimpleJsonSerializer()));
        }

        /// <summary>
        /// A silent WAV file, 8 kHz, mono, 8 bits: 8000 bytes a second after a 44-byte header.
        /// </summary>
        private void WriteWav(string relativePath, int seconds)
        {
            var path = Path.Combine(_files, relativePath);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (var writer = new BinaryWriter(File.Create(path)))
            {
                // For 3 seconds, data is 24,000 bytes and the RIFF size written next is 24,036,
                // the file length minus the 8 bytes of RIFF id and size.
                var data = seconds * 8000;
                writer.Write("RIFF".ToCharArray()); writer.Write(36 + data); writer.Write("WAVEfmt ".ToCharArray());
                // Format chunk: 16 bytes long, PCM format 1, one channel, 8000 samples a second,
                // 8000 bytes a second.
                writer.Write(16); writer.Write((short)1); writer.Write((short)1); writer.Write(8000); writer.Write(8000);
                // Block align 1 and 8 bits per sample, then the data chunk id and its length; all
                // header fields add up to 44 bytes.
                writer.Write((short)1); writer.Write((short)8); writer.Write("data".ToCharArray()); writer.Write(data);
                // The data bytes are all zero.
                writer.Write(new byte[data]);
            }
        }

        /// <summary>
        /// A connection whose one event stream the test feeds, frame by frame.
        /// </summary>
        private class OneStreamConnection : IApiConnection
        {
            public readonly FrameStream Stream = new FrameStream();
            public Uri BaseAddress => null;
            public ICredentialsProvider CredentialsProvider => null;
            /// <summary>
            /// Only the event stream is ever requested; every other member throws
            /// NotSupportedException, so any other call fails at once.
            /// </summary>
            public Task<Stream> GetServerEventStream(Uri url) => Task.FromResult<Stream>(Stream);
            public Task Head(Uri url) => throw new NotSupportedException();
            public Task<T> Get<T>(Uri url) => throw new NotSupportedException();
            public Task<string> PostForHeader(Uri url, object body, string header) => throw new NotSupportedException();
            public Task<T> Post<T>(Uri url, object body) => throw new NotSupportedException();
            public Task Delete(Uri url) => throw new NotSupportedException();
            public Task Put(Uri url, object body) => throw new NotSupportedException();
            /// <summary>
            /// Returns itself, so any clone still shares the same FrameStream.
            /// </summary>
            public IApiConnection Clone() => this;
        }

        private class FrameStream : Stream
        {
            /// <summary>
            /// Frames queued by Send wait here until Read takes them, possibly on another thread.
            /// </summary>
            private readonly BlockingCollection<byte[]> _frames = new BlockingCollection<byte[]>();
            public readonly ManualResetEventSlim Closed = new ManualResetEventSlim();

            /// <summary>
            /// Each frame is one complete server-sent event: an id line, a data line holding JSON
            /// with topic sse, the given name and empty data, then a blank line.
            /// </summary>
            public void Send(string name) => _frames.Add(Encoding.UTF8.GetBytes("id: 1\ndata: {\"topic\":\"sse\",\"name\":\"" + name + "\",\"data\":\"\"}\n\n"));

            public override int Read(byte[] buffer, int offset, int count)
            {
                // Blocks until the test sends a frame; Read never returns 0, so the reader never
                // sees the end of the stream.
                var frame = _frames.Take();
                Array.Copy(frame, 0, buffer, offset, frame.Length);
                return frame.Length;
            }

            /// <summary>
            /// Only sets Closed, which ServerEvents_StopBeingRead_WhenTheLastSubscriberLeaves waits
            /// on to learn that the reader closed the stream.
            /// </summary>
            protected override void Dispose(bool disposing) => Closed.Set();
            public override bool CanRead => true;
            public override bool CanSeek => false;
            public override bool CanWrite => false;
            public override long Length => throw new NotSupportedException();
            public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
            public override void Flush() { }
            public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
            public override void SetLength(long value) => throw new NotSupportedException();
            public override void Write(byte[] buffer, int offset, int count) => throw new NotSupportedException();
        }

        private class Recorder : IObserver<ServerEventMessage>
        {
            /// <summary>
            /// Blocking collections let the test thread wait for items added on the thread that
            /// reads events.
            /// </summary>
            public readonly BlockingCollection<ServerEventMessage> Messages = new BlockingCollection<ServerEventMessage>();
            public readonly BlockingCollection<Exception> Errors = new BlockingCollection<Exception>();

            public void OnNext(ServerEventMessage value) => Messages.Add(value);
            public void OnError(Exception error) => Errors.Add(error);
            /// <summary>
            /// Completion is ignored; tests look only at messages and errors.
            /// </summary>
            public void OnCompleted() { }

            /// <summary>
            /// Waits up to 10 s for an event that matches, passing over the others.
            /// </summary>
            public ServerEventMessage Next(Func<ServerEventMessage, bool> match)
            {
                // The 10-second wait restarts after each message taken, so the total wait can be
                // longer while unmatched events keep arriving.
                while (Messages.TryTake(out var message, 10000))
                {
                    // Null messages are passed over along with any that do not match.
                    if (message != null && match(message)) { return message; }
                }
                throw new TimeoutException("no such server event");
            }
        }
    }
}
