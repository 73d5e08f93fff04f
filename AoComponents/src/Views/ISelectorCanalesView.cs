/*
 * A disposable modal channel picker whose read-only Seleccionado holds the pick once ShowDialog
 * returns.
 */
using System;
using System.Windows.Forms;
using AoComponents.Model;

namespace AoComponents.Views
{
    /// <summary>
    /// Picks a channel.
    /// </summary>
    public interface ISelectorCanalesView : IDisposable
    {
        bool MostrarSoloPermanentes { get; set; }
        Canal Seleccionado { get; }
        DialogResult ShowDialog();
    }
}
