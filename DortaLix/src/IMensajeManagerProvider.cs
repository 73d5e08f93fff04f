using Evbeto.AIP.Services;


namespace DortaLix
{
    /// <summary>
    /// <para>
    /// Interface que obliga a implementar un <see cref="AoMensajeManager"/> que puede
    /// ser facilitado externamente.
    /// </para>
    /// </summary>
    /// <seealso cref="AoMensajeManager">Clase que la que gestiona los ficheros de mensaje.</seealso>
    public interface IMensajeManagerProvider
    {
        /// <summary>
        /// Get-only, so consumers can read the manager but cannot replace it through this
        /// interface.
        /// </summary>
        AoMensajeManager MensajeManager { get; }
    }
}
