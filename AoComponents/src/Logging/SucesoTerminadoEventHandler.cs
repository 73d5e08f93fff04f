/*
 * Handler signature for an occurrence ending, finished or cancelled.
 */
namespace AoComponents.Logging
{
    public delegate void SucesoTerminadoEventHandler(object sender, SucesoTerminadoEventArgs e);
}
