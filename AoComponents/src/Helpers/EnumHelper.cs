using System;
using System.Collections.Generic;
using System.Linq;

namespace AoComponents.Helpers
{
    public static class EnumHelper
    {
        /// <summary>
        /// Every value of the enum, in declaration order.
        /// </summary>
        public static IEnumerable<T> EnumAllValues<T>() where T : struct
        {
            return Enum.GetValues(typeof(T)).Cast<T>();
        }
    }
}
