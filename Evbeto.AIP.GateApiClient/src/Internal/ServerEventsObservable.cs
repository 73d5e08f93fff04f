/*
 * Shares one server-sent event stream among IObserver subscribers. The first Subscribe requests
 * the stream from IApiConnection; once it arrives, a Task.Run loop wraps it in ServerEventsStream
 * and passes each message to every current observer. Disposing a subscription handle removes its
 * observer, and the last removal cancels the shared token source. A failed or cancelled request,
 * the end of the stream, ApiException and IOException all reach observers through OnError.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Evbeto.AIP.GateApiClient.Internal
{
    public class ServerEventsObservable : IObservable<ServerEventMessage>
    {
        private readonly IApiConnection _apiConnection;
        private bool _isRunning = false;
        private readonly List<IObserver<ServerEventMessage>> _observers = new List<IObserver<ServerEventMessage>>();
        private CancellationTokenSource _cancelationTokenSource = new CancellationTokenSource();

        public ServerEventsObservable(IApiConnection apiConnnection)
        {
            _apiConnection = apiConnnection;
        }

        public IDisposable Subscribe(IObserver<ServerEventMessage> observer)
        {
            // An observer added twice gets every message twice, and each returned handle removes
            // one occurrence.
            _observers.Add(observer);
            OnObserversChanged();
            return CreateDispositionFor(observer);
        }

        /// <summary>
        /// Reached on each subscribe and on each disposed subscription, so reading stops when the
        /// last observer leaves.
        /// </summary>
        private void OnObserversChanged()
        {
            if (_observers.Count == 0)
            {
                StopReadingForEvents();
            }
            else
            {
                StartReadingForEvents();
            }
        }

        private void StopReadingForEvents()
        {
            if (_cancelationTokenSource == null || _cancelationTokenSource.IsCancellationRequested)
            {
                return;
            }
            _cancelationTokenSource.Cancel();
            // A later subscriber opens a new stream; this reader ends at its next message.
            _isRunning = false;
        }

        private void StartReadingForEvents()
        {
            // Set once the stream request is issued and cleared only when the last observer leaves,
            // so a stream that ended or failed is not reopened by later subscribers.
            if (_isRunning)
            {
                return;
            }
            // The source is replaced before its token is taken, so the new reader gets a token
            // that is not yet cancelled, while an old reader keeps the token of the cancelled
            // source.
            ResetCancellationTokenSource();
            var token = _cancelationTokenSource.Token;
            _apiConnection.GetServerEventStream(ApiUrls.ServerSentEvents()).ContinueWith(t =>
            {
                // A faulted task holds an AggregateException, so its first inner exception is
                // passed on; a cancelled request becomes a TaskCanceledException.
                if (t.IsCanceled || t.IsFaulted)
                {
                    OnError(t.IsFaulted ? t.Exception.InnerException : new TaskCanceledException(t));
                    return;
                }
                ReadEventsFromStream(t.Result, token);
            });
            // Set right after the request is issued and before it completes, so subscribers that
            // arrive while it is pending issue no second request.
            _isRunning = true;
        }

        private void ReadEventsFromStream(System.IO.Stream contentStream, CancellationToken token)
        {
            // Reads block, so they run on a pool thread. The task is not awaited, and only
            // ApiException and IOException become OnError calls.
            System.Threading.Tasks.Task.Run(() =>
            {
                try
                {
                    using (var stream = new ServerEventsStream((contentStream)))
                    {
                        // Checked only before each read, so a message read after cancellation is
                        // still dispatched before the loop exits.
                        while (!token.IsCancellationRequested)
                        {
                            var message = stream.ReadMessage();
                            // A null message marks the end of the stream; it is reported as an
                            // ApiException, and the using block disposes the reader.
                            if (message == null) { OnError(new ApiException("Server events stream ended")); break; }
                            OnNext(message);
                        }
                    }
                }
                catch (ApiException ex)
                {
                    OnError(ex);
                }
                catch (System.IO.IOException)
                {
                    // Every IOException is reported as an ApiException with this fixed text.
                    OnError(new ApiException("Http Content stream timeout"));
                }
            });
        }

        private void ResetCancellationTokenSource()
        {
            _cancelationTokenSource?.Dispose();
            _cancelationTokenSource = new CancellationTokenSource();
        }

        private void DispatchToObservers(Action<IObserver<ServerEventMessage>> dispatchAction)
        {
            // The snapshot lets an observer dispose its subscription inside OnNext or OnError
            // without the foreach throwing over a changed list.
            foreach (var observer in _observers.ToArray())
            {
                dispatchAction(observer);
            }
        }

        private void OnNext(ServerEventMessage message)
        {
            DispatchToObservers(obs => obs.OnNext(message));
        }

        private void OnError(Exception ex)
        {
            DispatchToObservers(obs => obs.OnError(ex));
        }

        private IDisposable CreateDispositionFor(IObserver<ServerEventMessage> observer)
        {
            return new ListDisposition<IObserver<ServerEventMessage>>(_observers, observer, OnObserversChanged);
        }

        /// <summary>
        /// Removes one observer from the shared list on Dispose and reports the change; repeated
        /// Dispose is harmless.
        /// </summary>
        private class ListDisposition<T>: IDisposable
        {
            private readonly List<T> _list;

            private readonly T _item;

            private readonly Action _onRemoved;

            public ListDisposition(List<T> list, T item, Action onRemoved)
            {
                _list = list;
                _item = item;
                _onRemoved = onRemoved;
            }

            public void Dispose()
            {
                if (_item != null && _list.Contains(_item))
                {
                    _list.Remove(_item);
                    _onRemoved();
                }
            }
        }
    }
}
