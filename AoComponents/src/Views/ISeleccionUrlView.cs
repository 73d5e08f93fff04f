using System;
using AoComponents.Model.Playlists;
using TelveRel;

namespace AoComponents.Views
{
    /// <summary>
    /// Asks for a stream or playlist URL and reports the steps of its check.
    /// </summary>
    public interface ISeleccionUrlView : IDialogView, IProgress<UrlCheckingState>
    {
        bool MostrarNombreCanal { get; set; }
    }
}
