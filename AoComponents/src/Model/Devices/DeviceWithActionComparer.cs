/*
 * Compares devices by MAC plus the set of their actions, each action taken as name with selection.
 * Action order, repeats and Alias play no part, and a null action list equals an empty one.
 */
using System.Collections.Generic;
using System.Linq;

namespace AoComponents.Model.Devices
{
    /// <summary>
    /// Equal when the MAC and the actions (name and selection) are the same.
    /// </summary>
    public class DeviceWithActionComparer : IEqualityComparer<DeviceWithActions>
    {
        public static readonly DeviceWithActionComparer Default = new DeviceWithActionComparer();

        public bool Equals(DeviceWithActions x, DeviceWithActions y)
        {
            if (x == null || y == null)
                return x == y;

            return x.MAC == y.MAC && Acciones(x).SetEquals(Acciones(y));
        }

        /// <summary>
        /// The hash uses the MAC only, which keeps it consistent with Equals, since equal devices
        /// share a MAC.
        /// </summary>
        public int GetHashCode(DeviceWithActions obj) => obj.MAC?.GetHashCode() ?? 0;

        private static HashSet<string> Acciones(DeviceWithActions device)
            => new HashSet<string>((device.Actions ?? new List<DeviceAction>()).Select(a => a.Name + ":" + a.Selected));
    }
}
