/*
 * Queries feature support; the struct and IComparable constraint lets an enum serve as the feature
 * type.
 */
using System;

namespace Evbeto.AIP.Configurators
{
    public interface IHaveSupport<T>
        where T : struct, IComparable
    {
        bool HasSupport(T skill);
    }
}
