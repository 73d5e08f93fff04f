using AoComponents.Services;

namespace AoComponents.Logging
{
    /// <summary>
    /// Hands each occurrence logged to whoever shows them live (the log viewer).
    /// </summary>
    public class ProxyAppender : ILogAppender
    {
        public event ProxySucesoFinitoEventHandler SucesoFinito;
        public event ProxySucesoPuntualEventHandler SucesoPuntual;

        public void AppendLog(SucesoFinito suceso) => SucesoFinito?.Invoke(this, new ProxySucesoFinitoEventArgs(suceso));

        public void AppendLog(SucesoPuntual suceso) => SucesoPuntual?.Invoke(this, new ProxySucesoPuntualEventArgs(suceso));

        public void Flush()
        {
        }
    }
}
