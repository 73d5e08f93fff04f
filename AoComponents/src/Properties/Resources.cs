namespace AoComponents.Properties
{
    /// <summary>
    /// The assembly's resources under the name the designer files use.
    /// </summary>
    internal class Resources : global::AoComponents.Resources
    {
    }
}
