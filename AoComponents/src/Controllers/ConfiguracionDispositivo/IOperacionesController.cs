/*
 * Configuration page for device operations: firmware update from a file path or to the next
 * version, restart, and a check of an update file.
 */
using TelveRel;
using Evbeto.AIP.Configurators;

namespace AoComponents.Controllers.ConfiguracionDispositivo
{
    public interface IOperacionesController : IConfiguracionPage, IHaveDisplayName, IChangesAware
    {
        string DirectorioFirmware { get; }
        void Actualizar(string pathArchivo);
        void ActualizarSiguienteVersion();
        void Reiniciar();

        bool EsArchivoActualizacionValido(string pathArchivo);
    }
}
