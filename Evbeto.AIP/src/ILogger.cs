/*
 * Abstracts logging at four levels, each with a plain and a Format variant taking params
 * arguments; ILoggerFactory returns a logger for a given Type.
 */
using System;

namespace Evbeto.AIP
{
    public interface ILogger
    {
        void Info(string message);
        void InfoFormat(string message, params object[] args);

        void Debug(string message);
        void DebugFormat(string message, params object[] args);

        void Warn(string message);
        void WarnFormat(string message, params object[] args);

        void Error(string message);
        void ErrorFormat(string message, params object[] args);
    }

    public interface ILoggerFactory
    {
        ILogger GetLogger(Type typeFor);
    }
}
