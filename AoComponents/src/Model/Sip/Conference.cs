using System.Linq;

namespace AoComponents.Model.Sip
{
    /// <summary>
    /// Almacena la información sobre una conferencia con su nombre y los usuarios que están dentro.
    /// </summary>
    public class Conference
    {
        /// <summary>
        /// Constructor principal.
        /// </summary>
        /// <param name="conferenceName">Nombre de la conferencia.</param>
        /// <param name="extensions">Extensionse de los usuarios dentro.</param>
        public Conference(string conferenceName, string[] extensions)
        {
            Name = conferenceName;
            // Each extension string becomes one ConferenceUser in the same order; a null array
            // throws.
            Extensions = extensions.Select(ex => new ConferenceUser(ex)).ToArray();
        }

        /// <summary>
        /// Nombre de la conferencia.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Información sobre los usuarios que están dentro de la conferencia.
        /// </summary>
        public ConferenceUser[] Extensions { get; }
    }
}
