/*
 * Sink that appends finite and point events, then flushes them.
 */
namespace AoComponents.Logging
{
    public interface ILogAppender
    {
        void AppendLog(SucesoFinito suceso);
        void AppendLog(SucesoPuntual suceso);

        void Flush();
    }
}
