/*
 * Signature of handlers that receive the sender and a BorrandoCanalAudioEventArgs.
 */
namespace AoComponents.Services
{
    public delegate void BorrandoCanalAudioEventHandler(object sender, BorrandoCanalAudioEventArgs e);
}
