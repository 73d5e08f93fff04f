namespace AoComponents.Services.Auth
{
    /// <summary>
    /// How the password is asked of the user.
    /// </summary>
    public interface IAuthMethod
    {
        IAuthMethodResponse RequestPassword();
        void NotifyAuthFailed();
    }
}
