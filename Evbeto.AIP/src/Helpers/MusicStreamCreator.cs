/*
 * Wraps stream creation on an IAudioStreamSource in tasks that finish when the source raises
 * StreamCreated for the requested UID. Each Create method starts the creation call on a background
 * task and returns an options object holding the pending Task. Its fluent DoAction and
 * player-start calls replace that Task with a continuation, so queued actions run in call order
 * once the stream exists, each after a 250 ms pause. A failed or refused creation reaches every
 * continuation, because reading Result there rethrows.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Evbeto.AIP;

namespace Evbeto.AIP.Helpers
{
	public class MusicStreamCreator
	{
		/// <summary>
		/// Holds the task chain; every rework wraps the current Task, so the latest assignment is
		/// always the end of the chain.
		/// </summary>
		private abstract class StreamOptions
		{
			public Task<AipStream> Task { get; set; }
			public IAudioStreamSource Source { get; set; }

			protected void ReworkTask(Action<AipStream> action)
			{
				Task = Task.ContinueWith((t) =>
					{
						WaitBetweenStreamOperations();
						AipStream stream = t.Result;
						action(stream);
						return stream;
					});
			}

			/// <summary>
			/// Like ReworkTask, but the continuation yields the stream looked up again by ID after
			/// the action, so later steps see the source's current object; this needs Source to be
			/// set.
			/// </summary>
			protected void ReworkTaskAndRecycle(Action<AipStream> action)
			{
				Task = Task.ContinueWith((t) =>
					{
						WaitBetweenStreamOperations();
						var stream = t.Result;
						action(stream);
						return Source.GetStream(stream.ID);
					});
			}

			private static void WaitBetweenStreamOperations()
			{
				Thread.Sleep(250);
			}
		}

		private class LocalStreamOptions : StreamOptions, ILocalStreamAsyncOptions
		{
			public ILocalStreamAsyncOptions DoAction(Action<AipStream> action)
			{
				ReworkTask(action);
				return this;
			}

			public ILocalStreamAsyncOptions StartTrack(int position)
			{
				return DoAction((AipStream stream) => {
					var player = GetPlayer(stream);
					player.StartTrack(position);
				});
			}

			private ILocalFilesStreamPlayer GetPlayer(AipStream stream)
			{
				// Single throws unless exactly one local-files player carries this stream's ID.
				return Source.PlayerRepository.LocalFilesStreamPlayers.Single(p => p.Stream.ID == stream.ID);
			}
		}

		private class OnlineStreamOptions : StreamOptions, IOnlineStreamAsyncOptions
		{
			public IOnlineStreamAsyncOptions DoAction(Action<AipStream> action)
			{
				ReworkTask(action);
				return this;
			}

			public IOnlineStreamAsyncOptions StartResource(int position)
			{
				return DoAction((AipStream stream) => {
					var player = GetPlayer(stream);
					player.PlayResource(position);
				});
			}

			private IOnlineStreamPlayer GetPlayer(AipStream stream)
			{
				// Single throws unless exactly one online player carries this stream's ID.
				return Source.PlayerRepository.OnlineStreamPlayers.Single(p => p.Stream.ID == stream.ID);
			}
		}

		private class CapturaStreamOptions : StreamOptions, ISoundDeviceStreamAsyncOptions
		{
			public ISoundDeviceStreamAsyncOptions DoAction(Action<AipStream> action)
			{
				ReworkTask(action);
				return this;
			}
		}

		private readonly IAudioStreamSource _source;

		public MusicStreamCreator(IAudioStreamSource source)
		{
			_source = source;
		}

		public ILocalStreamAsyncOptions CreateForLocalFilesAsync(ILocalFilesStreamCreationParameters parametros)
		{
			var task = ChannelCreationTask(parametros.UID, () => _source.CreateStreamFromLocalFiles(parametros));
			if (parametros.Random)
			{
				// Marks the player as random only after the stream exists; if creation failed or
				// was cancelled, reading Result here rethrows and the chain faults.
				task = task.ContinueWith(t => {
					_source.PlayerRepository.LocalFilesStreamPlayers.Single(p => p.Stream.ID == t.Result.ID).Random = true;
					return t.Result;
				});
			}
			return new LocalStreamOptions()
			{
				Task = task,
				Source = _source
			};
		}

		public IOnlineStreamAsyncOptions CreateForOnlineEndpointAsync(IOnlineStreamCreationParameters parametros)
		{
			return new OnlineStreamOptions()
			{
				Task = ChannelCreationTask(parametros.UID, () => _source.CreateStreamFromOnlineEndpoint(parametros)),
				Source = _source
			};
		}

		public ISoundDeviceStreamAsyncOptions CreateFromSoundDeviceAsync(IOutputDeviceStreamCreationParameters parametros)
		{
			return new CapturaStreamOptions()
			{
				Task = ChannelCreationTask(parametros.UID, () => _source.CreateStreamFromSoundOutputDevice(parametros))
			};
		}
        
		/// <summary>
		/// The returned task completes with the created stream, faults if the creation call throws,
		/// and is cancelled if the call returns false.
		/// </summary>
		private Task<AipStream> ChannelCreationTask(Guid streamId, Func<bool> accion)
		{
			var completionSource = new TaskCompletionSource<AipStream>();
			
            AudioStreamEventHandler handler = null;
			
			handler = (object s, AudioStreamEventArgs e) => {
                if (e.Stream.ID == streamId) {
                    _source.StreamCreated -= handler;
                    completionSource.SetResult(e.Stream);
                }
            };
			
			// The handler is attached inside the background task before the call runs, so a
			// StreamCreated raised during the call is still caught; it detaches itself once it
			// sees the matching ID.
			Task.Factory.StartNew(() => {
                _source.StreamCreated += handler;
                bool created;
                try {
                    created = accion();
                } catch (Exception ex) {
                    _source.StreamCreated -= handler;
                    completionSource.TrySetException(ex);
                    return;
                }
                if (!created) {
                    completionSource.SetCanceled();
                    _source.StreamCreated -= handler;
                }
            });

			return completionSource.Task;
		}
	}
}
