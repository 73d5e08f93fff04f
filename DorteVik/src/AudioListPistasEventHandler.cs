/*
 * Handler signature for events that pass an AudioListPistasEventArgs with the sender.
 */
namespace DorteVik
{
    public delegate void AudioListPistasEventHandler(object sender, AudioListPistasEventArgs e);
}
