using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AoComponents.Model;

namespace AoComponents.Views
{
    /// <summary>
    /// Picks the target devices of a channel, a message or a button.
    /// </summary>
    public interface IEditorDispositivosDestinoView : IDisposable
    {
        bool FiltrarServidoresPC { get; set; }
        Func<Dispositivo, bool> FiltroUsuario { get; set; }
        string[] MacsSeleccionadas { get; set; }
        IEnumerable<Dispositivo> Seleccionados { get; set; }
        bool SoloConectados { get; set; }
        bool SoloReproductores { get; set; }
        string Titulo { get; set; }
        DialogResult ShowDialog();
    }
}
