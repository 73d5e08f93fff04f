using System.Collections.Generic;
using System.Linq;

namespace AoComponents.Data
{
    /// <summary>
    /// Gathers validation errors by field name, in the shape IHasErrorFields views show.
    /// </summary>
    public class ErrorsBuilder
    {
        private readonly Dictionary<string, List<string>> _errors = new Dictionary<string, List<string>>();

        /// <summary>
        /// A new empty dictionary each time, so a view that is given it sees a different value.
        /// </summary>
        public static IDictionary<string, string[]> EmptyErrors => new Dictionary<string, string[]>();

        public IDictionary<string, string[]> Errors => _errors.ToDictionary(e => e.Key, e => e.Value.ToArray());

        public ErrorsBuilder AddErrorIf(bool condition, string field, string message)
        {
            if (condition)
            {
                List<string> messages;
                if (!_errors.TryGetValue(field, out messages))
                    _errors[field] = messages = new List<string>();
                messages.Add(message);
            }
            return this;
        }

        public bool AnyError(params string[] fields)
        {
            return fields.Any(_errors.ContainsKey);
        }
    }
}
