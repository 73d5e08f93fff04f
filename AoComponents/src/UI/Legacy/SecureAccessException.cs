using System;

namespace AoComponents.UI.Legacy
{
    /// <summary>
    /// A secured window in strict mode was asked to show without the access it requires.
    /// </summary>
    public class SecureAccessException : Exception
    {
        public SecureAccessException() : base("Access to the secured window was refused")
        {
        }
    }
}
