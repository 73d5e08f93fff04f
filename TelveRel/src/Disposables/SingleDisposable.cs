/*
 * Runs the derived class's cleanup at most once on the held context. Dispose clears the context
 * before it calls the abstract overload, so a reentrant or repeated Dispose returns early.
 * TryUpdateContext refuses changes once disposal has begun.
 */
using System;

namespace TelveRel.Disposables
{
	public abstract class SingleDisposable<T> : IDisposable
		where T : class
	{
		private T _context;
		private bool _disposing;

		public SingleDisposable(T context)
		{
			_context = context;
		}

		protected abstract void Dispose(T context);

		protected bool IsDisposing { get { return _disposing && _context == null; } }
		protected bool IsDisposed { get { return !_disposing && _context == null; } }

		protected bool TryUpdateContext(Func<T, T> contextUpdater)
		{
			if (this.IsDisposed || this.IsDisposing)
				return false;

			_context = contextUpdater(_context);

			return true;
		}

		public void Dispose()
		{
			if (this.IsDisposed || this.IsDisposing)
				return;

			var context = _context;

			_disposing = true;
			_context = null;
			Dispose(context);
			_disposing = false;
		}
	}
}
