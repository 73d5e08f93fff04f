using System;
using Evbeto.AIP.Private;

namespace Evbeto.AIP
{
    /// <summary>
    /// Where the library's classes get their loggers. Until the program configures a factory every
    /// logger drops its messages.
    /// </summary>
    public class LoggerFactory : ILoggerFactory
    {
        public static LoggerFactory Instance { get; } = new LoggerFactory();

        private ILoggerFactory _factory = new NullLoggerFactory();

        public void ConfigureFactory(ILoggerFactory factory)
        {
            _factory = factory;
        }

        public ILogger GetLogger(Type typeFor)
        {
            return _factory.GetLogger(typeFor);
        }
    }
}
