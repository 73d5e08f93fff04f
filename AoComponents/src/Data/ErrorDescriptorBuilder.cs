/*
 * Collects error messages under topic names, then freezes them into a read-only IErrorDescriptor.
 * AddError looks up the resource text at once and returns the builder, so calls can be chained.
 * Build copies every list into an array, so errors added later don't change a descriptor that was
 * already built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelveRel.Localization;

namespace AoComponents.Data
{
    /// <summary>
    /// Gathers errors by topic, each given by its resource key and translated when added.
    /// </summary>
    public class ErrorDescriptorBuilder
    {
        private readonly IStringResources _resources;
        private readonly Dictionary<string, List<string>> _errors = new Dictionary<string, List<string>>();

        public ErrorDescriptorBuilder(IStringResources resources)
        {
            _resources = resources;
        }

        public ErrorDescriptorBuilder AddError(string topic, string resourceKey)
        {
            List<string> messages;
            // The first error of a topic creates its list; later ones for the same topic are
            // appended, duplicates included.
            if (!_errors.TryGetValue(topic, out messages))
                _errors[topic] = messages = new List<string>();
            messages.Add(_resources.GetString(resourceKey));
            return this;
        }

        public IErrorDescriptor Build()
        {
            return new ErrorDescriptor(_errors.ToDictionary(e => e.Key, e => e.Value.ToArray()));
        }

        private class ErrorDescriptor : IErrorDescriptor
        {
            private readonly Dictionary<string, string[]> _errors;

            public ErrorDescriptor(Dictionary<string, string[]> errors)
            {
                _errors = errors;
            }

            /// <summary>
            /// True once any topic has an error, since a topic is only added together with a
            /// message.
            /// </summary>
            public bool HasErrors => _errors.Count > 0;

            public IEnumerable<string> GetErrors(string topic)
            {
                string[] errors;
                return _errors.TryGetValue(topic, out errors) ? errors : Enumerable.Empty<string>();
            }

            public void ApplyError(string topic, Action<IEnumerable<string>> action)
            {
                if (_errors.ContainsKey(topic))
                    action(_errors[topic]);
            }
        }
    }
}
