/*
 * Delegate signature for handlers of events carrying ChangingAudioStreamEventArgs, plus sender.
 */
namespace Evbeto.AIP
{
	public delegate void ChangingAudioStreamEventHandler(object sender, ChangingAudioStreamEventArgs e);
}
