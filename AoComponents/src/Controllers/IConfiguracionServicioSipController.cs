/*
 * Controller for SIP service configuration that adds or removes extensions and extension groups.
 * It also moves extensions into a group or removes a set of them by name.
 */
using System.Collections.Generic;

namespace AoComponents.Controllers
{
    public interface IConfiguracionServicioSipController
    {
        void AddExtension (string user, string password);
        void RemoveExtension (string user);
        void AddExtenionGroup (string name);
        void RemoveExtensionGroup (string name);

        void AddExtensionToGroup(string group, string extension);
        void RemoveExtensionsFromGroup(string group, IEnumerable<string> extensionNames);
    }
}
