/*
 * Turns the event-based file deletion of an IDeviceFileSystem into tasks. DeleteFile subscribes a
 * success handler and a failure handler, both filtered by file id. It then asks the file system to
 * delete the file and completes a TaskCompletionSource with true or false when the matching event
 * arrives. That task is passed through WithTimeout before it is returned. DeleteFiles starts one
 * DeleteFile per id at the same time and gathers the finished results on a thread-pool thread.
 */
using AoComponents.Helpers;
using Evbeto.AIP;
using Evbeto.AIP.Configurators;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace AoComponents.Async.Files
{
    public class FileManagerAsyncHelper
    {
        private readonly IDeviceFileSystem _fileSystem;

        public FileManagerAsyncHelper(IDeviceFileSystem fileSystem)
        {
            _fileSystem = fileSystem;
        }

        public Task<ResultWithTimeout<bool>> DeleteFile(int fileId, int timeout)
        {
            var completion = new TaskCompletionSource<bool>();
            RemoteFileEventHandler handler = null;
            RemoteFileEventHandler failedHandler = null;

            // Whichever handler matches first removes both handlers, so each call completes its
            // TaskCompletionSource once. Events for other file ids leave both handlers subscribed.
            Action dettachEvents = () =>
            {
                _fileSystem.FileDeletionFailed -= failedHandler;
                _fileSystem.FileDeleted -= handler;
            };

            handler = new RemoteFileEventHandler((s, e) =>
            {
                if (e.File.Id == fileId)
                {
                    dettachEvents();
                    completion.SetResult(true);
                }
            });

            failedHandler = new RemoteFileEventHandler((s, e) =>
            {
                if (e.File.Id == fileId)
                {
                    dettachEvents();
                    completion.SetResult(false);
                }
            });

            // The handlers are attached before Delete is called, so an event raised while Delete
            // is still running is not missed.
            _fileSystem.FileDeleted += handler;
            _fileSystem.FileDeletionFailed += failedHandler;

            _fileSystem.Delete(fileId);

            var result = completion.Task.WithTimeout(timeout);

            // Handlers are removed here only when the wrapped task ends faulted. A matched event
            // has already removed them in the other cases.
            result.ContinueWith(t => dettachEvents(), CancellationToken.None, TaskContinuationOptions.OnlyOnFaulted, TaskScheduler.Default);

            return result;
        }

        public Task<ResultWithTimeout<bool>[]> DeleteFiles(int[] fileIds, int timeout)
        {
            // ToArray runs the Select at once, so every deletion is requested here in parallel
            // rather than lazily later.
            var pendingTasks = fileIds.Select(id => DeleteFile(id, timeout)).ToArray();

            var completion = new TaskCompletionSource<ResultWithTimeout<bool>[]>();

            Task.Factory.StartNew(state =>
            {
                var pending = (Task<ResultWithTimeout<bool>>[])state;
                try
                {
                    // The wait blocks a thread-pool thread until every task has ended. The
                    // AggregateException it raises when a task faults or is canceled is swallowed
                    // so that the results can still be collected.
                    Task.WaitAll(pending);
                }
                catch (AggregateException)
                {
                    //Task.WaitAll throws when some tasks fail
                }

                var result = new List<ResultWithTimeout<bool>>();

                // Only tasks that ran to completion are kept, so positions in the result do not
                // map back to fileIds. For example, with three ids and one faulted task, the array
                // holds two entries.
                foreach (var task in pendingTasks)
                {
                    if (task.Status == TaskStatus.RanToCompletion)
                    {
                        result.Add(task.Result);
                    }
                }

                completion.TrySetResult(result.ToArray());
            }, pendingTasks, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default);

            return completion.Task;
        }
    }
}
