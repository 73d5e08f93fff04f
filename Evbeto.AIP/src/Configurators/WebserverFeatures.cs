namespace Evbeto.AIP.Configurators
{
    /// <summary>
    /// Lists optional web server features, queried through IHaveSupport.
    /// </summary>
    public enum WebserverFeatures
    {
        Sse
    }
}
