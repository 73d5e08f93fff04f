/*
 * A disposable whose Dispose has no effect, returned by Disposable.Empty.
 */
using System;

namespace TelveRel.Disposables
{
    class NullDisposable : IDisposable
    {
        public void Dispose()
        {
        }
    }
}
