using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Evbeto.AIP.Configurators;

namespace AoComponents.Data
{
    /// <summary>
    /// Exposes validation errors grouped by topic.
    /// </summary>
    public interface IErrorDescriptor
    {
        /// <summary>
        /// Returns true if there are some errors.
        /// </summary>
        bool HasErrors { get; }

        /// <summary>
        /// Returns the errors of the specified topic
        /// </summary>
        /// <param name="topic">Topic</param>
        /// <returns>A enumerable of the errors that matches topic.</returns>
        IEnumerable<string> GetErrors(string topic);

        /// <summary>
        /// Runs the action with the errors for the given topic.
        /// </summary>
        void ApplyError(string topic, Action<IEnumerable<string>> action);
    }
}
