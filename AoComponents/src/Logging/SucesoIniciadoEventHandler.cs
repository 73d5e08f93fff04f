/*
 * Handler signature for the start of an occurrence across devices.
 */
namespace AoComponents.Logging
{
    public delegate void SucesoIniciadoEventHandler(object sender, SucesoIniciadoEventArgs e);
}
