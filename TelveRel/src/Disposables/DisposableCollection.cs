/*
 * Groups many disposables into one, held as a queue in the SingleDisposable context; Add and
 * DisposeWith fill the queue, and disposal releases each entry.
 */
using System;
using System.Collections.Generic;

namespace TelveRel.Disposables
{
    public class DisposableCollection : SingleDisposable<Queue<IDisposable>>
    {
        public DisposableCollection() : base(new Queue<IDisposable>())
        {
        }

        public DisposableCollection(IEnumerable<IDisposable> disposables) : base(new Queue<IDisposable>(disposables))
        {
        }

        public void Add(IDisposable disposable)
        {
            TryUpdateContext(context =>
            {
                context.Enqueue(disposable);
                return context;
            });
        }

        protected override void Dispose(Queue<IDisposable> context)
        {
            // Enumerating the queue is first-in first-out, so disposal follows insertion order,
            // and null entries are passed over.
            foreach (var sub in context)
            {
                sub?.Dispose();
            }
        }
    }
}
