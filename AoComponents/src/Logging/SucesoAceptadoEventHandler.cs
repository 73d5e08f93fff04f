/*
 * Handler signature for a device accepting an occurrence already started.
 */
namespace AoComponents.Logging
{
    public delegate void SucesoAceptadoEventHandler(object sender, SucesoAceptadoEventArgs e);
}
