using System;
using System.Linq;
using System.Reflection;
using AoComponents;
using Evbeto.AIP;
using TelveRel;
using ZenteTo;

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

    /// <summary>
    /// Joins ServiceLocator as the program does: the main window makes the dialog navigator, which
    /// registers itself, before anything resolves it (ServiceLocator keeps a failed lookup of it).
    /// </summary>
    public static class Programa
    {
        /// <summary>
        /// The data file in a folder of the test's own, created and upgraded as at the start.
        /// </summary>
        public static ZenteToProvider Datos(string ruta)
        {
            var provider = ZenteToProvider.Inicializar(new ZenteToSet(), ruta);
            Xunit.Assert.True(new DbUpgradeManager().AseguraArchivoDB(ruta));
            provider.CargarDataSet();
            return provider;
        }

        public static void Unir(ZenteToProvider provider, AipServiceHub hub)
        {
            ServiceLocator.Inicializar(provider, hub);
            if (!IocContainer.Current.ResolveMany<IDialogNavigator>().Any())
                new DialogNavigator(provider, hub);
        }
    }
}
