/*
 * Kinds of one-off occurrence: device, channel, assignment, stream and session changes. Since the
 * logs carry these names, renaming a member changes what gets written.
 */
namespace AoComponents.Logging
{
    /// <summary>
    /// XmlAppender writes these names into the logs.
    /// </summary>
    public enum TipoSucesoPuntual
    {
        DispositivoConectado,
        DispositivoDesconectado,
        DispositivoRedCambio,
        DispositivoVolumenCambio,
        DispositivoLiberado,
        CanalCreado,
        CanalExternoDetectado,
        CanalMusicaAsignado,
        VozAsignado,
        MensajeAsignado,
        InstantaneoAsignado,
        EventoAsignado,
        CambioStreamSolicitado,
        ProgramacionIniciada,
        SesionTerminada
    }
}
