/*
 * Signature of handlers that receive the sender and a CanalAudioDestruidoEventArgs.
 */
namespace AoComponents.Services
{
    public delegate void CanalAudioDestruidoEventHandler(object sender, CanalAudioDestruidoEventArgs e);
}
