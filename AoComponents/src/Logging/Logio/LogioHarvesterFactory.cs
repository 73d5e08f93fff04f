/*
 * Configures log4net for this assembly's repository and hands out debug-only loggers over it.
 * Initialize picks UDP as the destination and InitializeForFile picks a file. Both go through
 * Configurar, which builds one line layout with the machine name in it and registers the appender.
 * Loggers from Factory wrap LogManager loggers, so their lines reach whichever appender the
 * repository holds when they write.
 */
using System;
using System.Net;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Layout;

namespace AoComponents.Logging.Logio
{
    /// <summary>
    /// The diagnostics loggers, over log4net. Stand-in for the remote log harvester, which can't be
    /// had here: Initialize sends the lines as UDP datagrams to the harvester's address, and
    /// InitializeForFile writes them to a file.
    /// </summary>
    public static class LogioHarvesterFactory
    {
        private const int PuertoHarvester = 7071;

        public static ILogioHarvesterFactory Factory { get; } = new Log4NetHarvesterFactory();

        public static void Initialize(string ip, string machineName)
        {
            // IPAddress.Parse throws FormatException when ip is not a valid address, and then
            // nothing gets configured.
            Configurar(new UdpAppender { RemoteAddress = IPAddress.Parse(ip), RemotePort = PuertoHarvester }, machineName);
        }

        public static void InitializeForFile(string path, string machineName)
        {
            Configurar(new FileAppender { File = path, AppendToFile = true }, machineName);
        }

        private static void Configurar(AppenderSkeleton appender, string machineName)
        {
            // The machine name becomes literal pattern text: with PC1 each line reads "%date PC1
            // [%thread] ..." once expanded.
            var layout = new PatternLayout("%date " + machineName + " [%thread] %level %logger - %message%newline");
            // log4net applies property changes only on ActivateOptions, so the layout is activated
            // before it is assigned and the appender after its layout is set.
            layout.ActivateOptions();
            appender.Layout = layout;
            appender.ActivateOptions();
            // BasicConfigurator adds the appender to the repository's root logger; a second call
            // adds another appender beside the first rather than replacing it.
            BasicConfigurator.Configure(LogManager.GetRepository(typeof(LogioHarvesterFactory).Assembly), appender);
        }

        private class Log4NetHarvesterFactory : ILogioHarvesterFactory
        {
            public ISimpleLogger GetLogger(Type type) => new Log4NetSimpleLogger(LogManager.GetLogger(type));

            public ISimpleLogger GetLogger<T>() => GetLogger(typeof(T));
        }

        private class Log4NetSimpleLogger : ISimpleLogger
        {
            private readonly ILog _log;

            public Log4NetSimpleLogger(ILog log)
            {
                _log = log;
            }

            public void Debug(string format, params object[] args)
            {
                // With no arguments the text goes out as is, so braces in it are never read as
                // format placeholders.
                if (args.Length == 0)
                    _log.Debug(format);
                else
                    _log.DebugFormat(format, args);
            }
        }
    }
}
