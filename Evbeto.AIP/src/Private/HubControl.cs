using System;

namespace Evbeto.AIP.Private
{
    /// <summary>
    /// Base of the hub's controls: a target of the device link that raises its public events on the
    /// context it was built on (the UI thread), in the order they happen.
    /// </summary>
    internal abstract class HubControl : MessageTargetBase
    {
        protected HubControl(IAipDeviceLink link)
        {
            Link = link;
            link.AddTarget(this);
        }

        protected IAipDeviceLink Link { get; }

        /// <summary>
        /// Raises an event on the control's context; for the components a control hands out.
        /// </summary>
        internal void Raise(Action action)
        {
            Post(action);
        }

        public override void Message(uint idEvent, uint param1, uint param2, uint idStream)
        {
        }
    }
}
