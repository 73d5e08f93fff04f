/*
 * Handler signature for events that pass an AudioListPistasMovidasEventArgs with the sender.
 */
namespace DorteVik
{
    public delegate void AudioListPistasMovidasEventHandler(object sender, AudioListPistasMovidasEventArgs e);
}
