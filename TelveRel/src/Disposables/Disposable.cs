/*
 * Wraps an action that the SingleDisposable base hands back at disposal; a null action is skipped,
 * and Empty builds a new no-op disposable on every read.
 */
using System;

namespace TelveRel.Disposables
{
    public class Disposable : SingleDisposable<Action>
    {
        public static IDisposable Empty => new NullDisposable();

        public Disposable(Action onDispose) : base(onDispose)
        {
        }

        protected override void Dispose(Action context)
        {
            context?.Invoke();
        }
    }
}
