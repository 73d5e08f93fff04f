/*
 * Contract for getting a debug-only logger by type, plain or generic.
 */
using System;

namespace AoComponents.Logging.Logio
{
    public interface ILogioHarvesterFactory
    {
        ISimpleLogger GetLogger(Type type);
        ISimpleLogger GetLogger<T>();
    }
}
