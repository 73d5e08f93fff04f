/*
 * Handler signature for events that pass an AoSeleccionandoNodoEventArgs with the sender.
 */
namespace DorteVik
{
    public delegate void AoSeleccionandoNodoEventHandler(object sender, AoSeleccionandoNodoEventArgs e);
}
