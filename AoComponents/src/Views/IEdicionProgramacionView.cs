/*
 * Defines the scheduled-action editor view: a write-only busy flag, plus one call per validation
 * error and one that clears them all.
 */
using TelveRel;

namespace AoComponents.Views
{
    /// <summary>
    /// The editor of a scheduled action.
    /// </summary>
    public interface IEdicionProgramacionView : IDialogView
    {
        bool Ocupado { set; }
        void LimpiarErrores();
        void SetErrorNombreExiste();
        void SetErrorNombreNoValido();
        void SetErrorNombreVacio();
        void SetErrorOrdenFechas();
        void SetErrorSinDiasSemana();
    }
}
