using System;
using System.Reflection;

namespace DortaLix.Tests
{
    /// <summary>
    /// The program looks its texts up in the entry assembly (StringResourceManager), which xunit's
    /// AppDomain lacks. Running this assembly's empty Main in the test domain makes it the entry
    /// assembly; it embeds the program's string table under the same name.
    /// </summary>
    public static class EntryAssembly
    {
        private static readonly object Lock = new object();

        public static void Ensure()
        {
            lock (Lock)
            {
                if (Assembly.GetEntryAssembly() == null)
                    AppDomain.CurrentDomain.ExecuteAssembly(typeof(EntryAssembly).Assembly.Location);
            }
        }

        public static void Main()
        {
        }
    }
}
