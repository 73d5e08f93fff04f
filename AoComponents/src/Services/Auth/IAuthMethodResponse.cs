/*
 * The outcome of one password request: a cancel flag and the password.
 */
namespace AoComponents.Services.Auth
{
    public interface IAuthMethodResponse
    {
        bool Canceled { get; }
        string Password { get; }
    }
}
