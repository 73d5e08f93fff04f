/*
 * Takes a meter list and its statistics through two separate setters, which can be called
 * independently.
 */
using System.Collections.Generic;
using AoComponents.Model;
using TelveRel;

namespace AoComponents.Views
{
    /// <summary>
    /// The sound-level meter monitor.
    /// </summary>
    public interface IMonitorSonometrosView : IDialogView
    {
        void SetEstadisticas(EstadisticasSonometro estadisticas);
        void SetSonometros(IList<Sonometro> sonometros);
    }
}
