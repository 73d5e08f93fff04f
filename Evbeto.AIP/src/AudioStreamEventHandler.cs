/*
 * Delegate signature for handlers of events carrying AudioStreamEventArgs, plus sender.
 */
namespace Evbeto.AIP
{
	public delegate void AudioStreamEventHandler(object sender, AudioStreamEventArgs e);
}
