namespace AoComponents.Model.Sip
{
    /// <summary>
    /// Almacena información sobre los usuarios de una conferencia.
    /// </summary>
    public class ConferenceUser
    {
        /// <summary>
        /// Constructor principal.
        /// </summary>
        /// <param name="name">Extensión del usuario.</param>
        public ConferenceUser(string name)
        {
            // The name is the user's extension, not a display name.
            Name = name;
        }

        /// <summary>
        /// Extensión del usuario dentro de la conferencia.
        /// </summary>
        public string Name { get; }
    }
}
