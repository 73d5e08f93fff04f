/*
 * Handler signature for a one-off occurrence, one with no duration.
 */
namespace AoComponents.Logging
{
    public delegate void SucesoPuntualEventHandler(object sender, SucesoPuntualEventArgs e);
}
