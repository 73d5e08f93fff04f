using System;

namespace AoComponents.Services.Auth
{
    /// <summary>
    /// The super-user session that secured windows ask for.
    /// </summary>
    public interface IAuthService
    {
        bool Super { get; }
        event EventHandler SuperChanged;
        bool Enabled { get; }
        event EventHandler EnabledChanged;
        void Drop();
        bool Elevate();
        bool ElevateSilently();
    }
}
