/*
 * Provides a logger whose every method does nothing, and an internal factory that returns such a
 * logger for any type requested.
 */
using System;

namespace Evbeto.AIP.Private
{
    public class NullLogger : ILogger
    {
        public void Debug(string message)
        {
        }

        public void DebugFormat(string message, params Object[] args)
        {
        }

        public void Error(string message)
        {
        }

        public void ErrorFormat(string message, params Object[] args)
        {
        }

        public void Info(string message)
        {
        }

        public void InfoFormat(string message, params Object[] args)
        {
        }

        public void Warn(string message)
        {
        }

        public void WarnFormat(string message, params Object[] args)
        {
        }
    }

    class NullLoggerFactory : ILoggerFactory
    {
        /// <summary>
        /// The type argument is ignored, and a new instance is made on each call.
        /// </summary>
        public ILogger GetLogger(Type type)
        {
            return new NullLogger();
        }
    }
}
