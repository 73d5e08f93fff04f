/*
 * Delegate signature for handlers of events carrying ExternalAudioStreamEventArgs, plus sender.
 */
namespace Evbeto.AIP
{
	public delegate void ExternalAudioStreamEventHandler(object sender, ExternalAudioStreamEventArgs e);
}
