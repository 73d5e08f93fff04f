using System;
using System.Windows.Forms;
using AoComponents.Model;
using Evbeto.AIP;

namespace AoComponents.Views
{
    /// <summary>
    /// Picks one device among those of the given types that pass the filter.
    /// </summary>
    public interface ISelectorDispositivosView : IDisposable
    {
        Dispositivo DispositivoSeleccionado { get; }
        DeviceType[] FiltroTipo { get; set; }
        Func<Dispositivo, bool> FiltroWhere { get; set; }
        DialogResult ShowDialog();
    }
}
