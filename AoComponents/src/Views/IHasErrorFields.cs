using System.Collections.Generic;

namespace AoComponents.Views
{
    /// <summary>
    /// A view that shows validation errors beside its fields: field name → error texts.
    /// </summary>
    public interface IHasErrorFields
    {
        IDictionary<string, string[]> Errors { get; set; }
    }
}
