/*
 * Signature of handlers that receive the sender and a CanalAudioEventArgs.
 */
namespace AoComponents.Services
{
    public delegate void CanalAudioEventHandler(object sender, CanalAudioEventArgs e);
}
