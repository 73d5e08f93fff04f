using System.Configuration;

namespace DortaLix.Properties
{
    /// <summary>
    /// Project/Assembly Info reference class definition for <c>AIPGo</c>
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Visual Studio", "14.0.0.0")]
    public partial class ApplicationProperties : System.Configuration.ApplicationSettingsBase
    {
        private static string applicationAssemblyDateTime = "18/07/2017 16:49:40";
    }
}
