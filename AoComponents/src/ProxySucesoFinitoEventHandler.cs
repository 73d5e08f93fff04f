/*
 * Signature for handlers of events that carry ProxySucesoFinitoEventArgs.
 */
using AoComponents.Services;

namespace AoComponents
{
    public delegate void ProxySucesoFinitoEventHandler(object sender, ProxySucesoFinitoEventArgs e);

}
