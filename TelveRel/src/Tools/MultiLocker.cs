using System;
using System.Collections.Generic;
using System.Threading;
using TelveRel.Disposables;

namespace TelveRel.Tools
{
	/// <summary>
	/// One lock per key: work holding the lock of a key waits for other work on the same key and
	/// runs beside work on other keys. A key's lock object is dropped once nobody holds or waits
	/// for it.
	/// </summary>
	public class MultiLocker<T>
	{
		private class Entry
		{
			public int Users;
		}

		private readonly Dictionary<T, Entry> _entries = new Dictionary<T, Entry>();

		/// <summary>
		/// Blocks until the key's lock is free and returns it; disposing the result releases it.
		/// The same thread may take a key it already holds.
		/// </summary>
		public IDisposable GetLock(T key)
		{
			Entry entry;
			lock (_entries)
			{
				if (!_entries.TryGetValue(key, out entry))
					_entries[key] = entry = new Entry();
				entry.Users++;
			}

			Monitor.Enter(entry);
			return new Disposable(() =>
			{
				Monitor.Exit(entry);
				lock (_entries)
				{
					if (--entry.Users == 0)
						_entries.Remove(key);
				}
			});
		}
	}
}
