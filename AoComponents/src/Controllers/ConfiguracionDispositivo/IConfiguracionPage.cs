using TelveRel;
using Evbeto.AIP.Configurators;

namespace AoComponents.Controllers.ConfiguracionDispositivo
{
    /// <summary>
    /// Result of applying a configuration page, telling the dialog whether a device restart is
    /// needed.
    /// </summary>
    public enum CambioConfiguracionResult
    {
        /// <summary>
        /// No se han hecho cambios que se puedan aplicar
        /// </summary>
        SinCambios,
        /// <summary>
        /// Los cambios se han hecho con éxito
        /// </summary>
        Aplicados,
        /// <summary>
        /// Se han hecho cambios y requieren que el dispositivo se reinicie
        /// </summary>
        AplicadosAlReiniciar
    }

    /// <summary>
    /// Interfaz para un controlador que controlará una de las subpáginas
    /// de la configuración del dispositivo.
    /// </summary>
    public interface IConfiguracionPage : IHaveDisplayName, IChangesAware
    {
        /// <summary>
        /// Informa si es aplicable a la configuración del dispositivo dado.
        /// </summary>
        /// <param name="dispositivo">El dispositivo del que se mostrará la configuración.</param>
        bool EsAplicableADispositivo(IConfigurator dispositivo);

        /// <summary>
        /// Configurator al que pertenece la página
        /// </summary>
        IConfigurator Configurator {get; set;}

        /// <summary>
        /// Aplica los cambios hechos en la configuración del dispositivo
        /// </summary>
        /// <returns>Informa si se han hecho cambios y qué requiere el dispositivo</returns>
        CambioConfiguracionResult AplicarCambios();

        /// <summary>
        /// Refrescar cambios si los cambios provenían de origen externo.
        /// </summary>
        void RefrescarCambios();
    }
}
