/*
 * Adapts log4net to the communication library's ILogger. Each GetLogger call wraps the log4net
 * logger for the requested type in a fresh private Logger. Its eight methods forward one to one to
 * the log4net method of the same level and form.
 */
using System;
using Evbeto.AIP;
using log4net;

namespace AoComponents.Logging.Logio
{
    /// <summary>
    /// Hands the communication library's logging to the loggers LogioHarvesterFactory configures.
    /// </summary>
    public class AoCommLogioLoggerFactory : ILoggerFactory
    {
        /// <summary>
        /// Each call makes a new wrapper. log4net itself returns the same ILog for the same type,
        /// so all wrappers for one type share its level and appenders.
        /// </summary>
        public ILogger GetLogger(Type typeFor) => new Logger(LogManager.GetLogger(typeFor));

        private class Logger : ILogger
        {
            private readonly ILog _log;

            public Logger(ILog log)
            {
                _log = log;
            }

            public void Info(string message) => _log.Info(message);
            public void InfoFormat(string message, params object[] args) => _log.InfoFormat(message, args);
            public void Debug(string message) => _log.Debug(message);
            public void DebugFormat(string message, params object[] args) => _log.DebugFormat(message, args);
            public void Warn(string message) => _log.Warn(message);
            public void WarnFormat(string message, params object[] args) => _log.WarnFormat(message, args);
            public void Error(string message) => _log.Error(message);
            public void ErrorFormat(string message, params object[] args) => _log.ErrorFormat(message, args);
        }
    }
}
