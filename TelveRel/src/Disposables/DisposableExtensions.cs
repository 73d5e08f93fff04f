/*
 * Lets any disposable register itself in a DisposableCollection with fluent call syntax.
 */
using System;

namespace TelveRel.Disposables
{
    public static class DisposableExtensions
    {
        public static void DisposeWith(this IDisposable disposable, DisposableCollection disposableCollection)
        {
            disposableCollection.Add(disposable);
        }
    }
}
