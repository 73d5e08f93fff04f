/*
 * Registers and unregisters the message targets that receive notifications.
 */
namespace Evbeto.AIP.Private
{
    public interface IMessageSource
    {
        void AddTarget(IMessageTarget target);
        void RemoveTarget(IMessageTarget target);
    }
}
