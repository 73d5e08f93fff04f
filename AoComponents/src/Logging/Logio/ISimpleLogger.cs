/*
 * A logger with one operation: debug output, with optional format arguments.
 */
namespace AoComponents.Logging.Logio
{
    public interface ISimpleLogger
    {
        void Debug(string format, params object[] args);
    }
}
