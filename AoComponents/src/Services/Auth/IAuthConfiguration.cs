/*
 * Switches password protection on with a given password, or off, and holds a session duration.
 */
namespace AoComponents.Services.Auth
{
    public interface IAuthConfiguration
    {
        void EnableAuth(string password);
        void DisableAuth();
        int SessionDuration { get; set; }
        bool Enabled { get; }
    }
}
