namespace AoComponents.Logging
{
    /// <summary>
    /// Occurrences of messages, events, VoIP and device changes, as they start, are accepted and end.
    /// </summary>
    public interface ISucesosService
    {
        event SucesoIniciadoEventHandler SucesoIniciado;
        event SucesoTerminadoEventHandler SucesoTerminado;
        event SucesoAceptadoEventHandler SucesoAceptado;
        event SucesoPuntualEventHandler SucesoPuntual;
    }
}
