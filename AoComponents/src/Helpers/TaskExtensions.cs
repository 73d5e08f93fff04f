/*
 * Adds to tasks a wait bounded by a timeout, continuations scheduled on the caller's
 * synchronization context, and a check for successful completion.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace AoComponents.Helpers
{
    public static class TaskExtensions
    {
        public static async Task<ResultWithTimeout<T>> WithTimeout<T>(this Task<T> task, int milliseconds)
        {
            // On timeout the task keeps running and isn't cancelled; its result or exception is
            // dropped.
            if (await Task.WhenAny(task, Task.Delay(milliseconds)).ConfigureAwait(false) != task)
                return new ResultWithTimeout<T> { TimeoutReached = true };

            // Awaiting the finished task rethrows its exception if it faulted.
            return new ResultWithTimeout<T> { Result = await task.ConfigureAwait(false) };
        }

        /// <summary>
        /// The continuation runs on the synchronization context of the calling thread (the UI's).
        /// </summary>
        public static Task ContinueOnUI(this Task task, Action<Task> continuation)
            => task.ContinueWith(continuation, CancellationToken.None, TaskContinuationOptions.None, UIScheduler());

        public static Task ContinueOnUI<T>(this Task<T> task, Action<Task<T>> continuation)
            => task.ContinueWith(continuation, CancellationToken.None, TaskContinuationOptions.None, UIScheduler());

        public static bool IsCompletedOk(this Task task) => task.Status == TaskStatus.RanToCompletion;

        /// <summary>
        /// The context is read on the calling thread; when there is none, as on a thread-pool
        /// thread, continuations run on the default scheduler.
        /// </summary>
        private static TaskScheduler UIScheduler()
            => SynchronizationContext.Current != null ? TaskScheduler.FromCurrentSynchronizationContext() : TaskScheduler.Default;
    }
}
