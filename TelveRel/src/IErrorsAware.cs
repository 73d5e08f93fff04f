/*
 * Exposes a has-errors flag and an event raised when it changes.
 */
using System;

namespace TelveRel
{
	public interface IErrorsAware
	{
		bool HasErrors { get; }

		event EventHandler HasErrorsChanged;
	}
}
