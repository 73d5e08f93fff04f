/*
 * Signature of handlers that receive the sender and a CanalPermanenteEventArgs.
 */
namespace AoComponents.Services
{
    public delegate void CanalPermanenteEventHandler(object sender, CanalPermanenteEventArgs e);
}
