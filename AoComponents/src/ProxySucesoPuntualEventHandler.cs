/*
 * Signature for handlers of events that carry ProxySucesoPuntualEventArgs.
 */
using AoComponents.Services;

namespace AoComponents
{
    public delegate void ProxySucesoPuntualEventHandler(object sender, ProxySucesoPuntualEventArgs e);

}
