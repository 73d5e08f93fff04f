using Evbeto.AIP.Configurators;
using System;

namespace AoComponents.Services.Gate
{
  /// <summary>
  /// Encapsula el acceso a un dispositivo AIP por red.
  /// </summary>
  public class GateAddressBuilder
  {
    /// <summary>
    /// Construye un Uri desde las propiedades del configurador.
    /// </summary>
    /// <param name="webserverConfigurator"></param>
    /// <returns></returns>
    public static Uri UriFromConfigurator(IWebserverConfigurator webserverConfigurator)
    {
      // No port is written, so the scheme's default port applies: 443 with SSL, 80 without.
      return new Uri(
          $"{(webserverConfigurator.SSLEnabled ? "https" : "http")}://{webserverConfigurator.Network.IP}");
    }
  }
}
