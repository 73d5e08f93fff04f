/*
 * Configuration page that exposes GetAhora, returning a DateTime, alongside the shared page
 * members.
 */
using TelveRel;
using Evbeto.AIP.Configurators;
using System;

namespace AoComponents.Controllers.ConfiguracionDispositivo
{
    public interface IFechaHoraController : IConfiguracionPage, IHaveDisplayName, IChangesAware
    {
        DateTime GetAhora();
    }
}
