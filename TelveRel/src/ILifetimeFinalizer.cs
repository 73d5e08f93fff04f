/*
 * Exposes a single Finalizing event that listeners can subscribe to.
 */
using System;

namespace TelveRel
{
	public interface ILifetimeFinalizer
	{
		event EventHandler Finalizing;
	}
}
