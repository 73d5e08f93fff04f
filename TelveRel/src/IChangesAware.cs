/*
 * Exposes a has-changes flag and an event raised when it changes.
 */
using System;

namespace TelveRel
{
	public interface IChangesAware
	{
		bool HasChanges { get; }

		event EventHandler HasChangesChanged;
	}
}
