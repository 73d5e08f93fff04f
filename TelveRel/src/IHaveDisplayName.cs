/*
 * Exposes a display name and an event raised when it changes.
 */
using System;

namespace TelveRel
{
	public interface IHaveDisplayName
	{
		string DisplayName { get; }

		event EventHandler DisplayNameChanged;
	}
}
