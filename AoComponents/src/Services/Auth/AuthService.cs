/*
 * Gates privileged mode behind a password and a session timer. EnableAuth stores a random 16-byte
 * salt and a 32-byte PBKDF2 hash of the password, and turning Enabled on clears Super through
 * OnEnabledChanged. Elevate and ElevateSilently then ask the IAuthMethod for a password and
 * restore Super when its hash matches. The ITickSource acts as the session clock: it is restarted
 * for SessionDuration seconds by EnableAuth, by every successful elevation and by every duration
 * change while enabled, and each tick calls Drop, which clears Super. While auth is disabled,
 * Super stays true and the timer is stopped.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using AoComponents.Services.Timing;

namespace AoComponents.Services.Auth
{
    public class AuthService : IAuthService, IAuthConfiguration
    {
        private const int DEFAULT_SESSION_DURATION = 30;
        private const int HASH_ITERATIONS = 10000;
        private readonly IAuthMethod _authMethod;
        private readonly ITickSource _tickSource;

        private byte[] _passwordHash;
        private byte[] _passwordSalt;
        private int _sessionDuration = DEFAULT_SESSION_DURATION;
        private bool _enabled = false;
        /// <summary>
        /// Starts true, so while auth has never been enabled every Elevate call succeeds without a
        /// prompt.
        /// </summary>
        private bool _super = true;

        public AuthService(ITickSource tickSource, IAuthMethod authMethod)
        {
            if (tickSource == null)
                throw new System.NullReferenceException("No tick source defined");

            if (authMethod == null)
                throw new System.NullReferenceException($"No auth method defined");

            _tickSource = tickSource;
            _authMethod = authMethod;
        }

        public void EnableAuth(string password)
        {
            if (string.IsNullOrEmpty(password))
                throw new System.ArgumentException("Password cannot be null or empty");

            _passwordSalt = CreateSalt();
            _passwordHash = GetPasswordHash(password, _passwordSalt);

            // Must come before ResetTickSource, which only restarts the timer when Enabled is
            // true. Calling EnableAuth again while already enabled leaves Super unchanged; it only
            // replaces the hash and restarts the session.
            Enabled = true;
            ResetTickSource();
        }

        public void DisableAuth()
        {
            Enabled = false;
            _super = true; // Sin autenticación => siempre tenemos privilegios de superusuario
            _tickSource.Stop();
        }

        #region Password
        static private byte[] CreateSalt()
        {
            var salt = new byte[16];
            using (var rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(salt);
            }
            return salt;
        }

        static private byte[] GetPasswordHash(string password, byte[] salt)
        {
            // Convertir la cadena de entrada en un array de bytes y calcular el hash
            using (var pbkdf2 = new Rfc2898DeriveBytes(Encoding.Default.GetBytes(password), salt, HASH_ITERATIONS))
            {
                // A 32-byte derived key; hashing the same password with the same salt and
                // iteration count reproduces it, which is what ElevateCore compares against.
                return pbkdf2.GetBytes(32);
            }
        }

        #endregion

        #region IAuthConfiguration

        public int SessionDuration
        {
            get => _sessionDuration;
            set
            {
                // Only zero is rejected. The value is in seconds and is multiplied by 1000 for the
                // tick source, so 30 gives a 30000 ms session.
                if (value == 0)
                    throw new System.ArgumentException("Invalid session duration");

                if (_sessionDuration == value)
                    return;

                _sessionDuration = value;
                OnSessionDurationChanged();
            }
        }

        private void OnSessionDurationChanged()
        {
            if(Enabled)
            {
                ResetTickSource();
            }
        }

        private void ResetTickSource()
        {
            _tickSource.Stop();
            // Stopping first and then restarting means the countdown always begins again from the
            // full duration; while disabled, the timer is left stopped.
            if (Enabled)
                _tickSource.Start(SessionDuration * 1000, Drop);
        }

        public bool Enabled
        {
            get => _enabled;
            private set
            {
                if (_enabled == value)
                    return;

                _enabled = value;
                OnEnabledChanged();
            }
        }

        private void OnEnabledChanged()
        {

            EnabledChanged?.Invoke(this, EventArgs.Empty);
            // EnabledChanged is raised before Super changes, so its handlers still see the old
            // Super value.
            Super = !Enabled;
        }

        public event EventHandler EnabledChanged;

        #endregion

        #region IAuthService

        public bool Super
        {
            get => _super;
            private set
            {
                if (_super == value)
                    return;

                _super = value;
                SuperChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler SuperChanged;

        public void Drop()
        {
            // Called by the tick source when the session runs out; once Super is false, further
            // calls raise no SuperChanged.
            Super = false;
        }

        private bool ElevateCore(bool notify)
        {
            // Already elevated: there is no prompt, and the session is extended by restarting the
            // timer.
            if (Super)
            {
                ResetTickSource();
            }
            else
            {
                var response = this._authMethod.RequestPassword();
                // A cancelled prompt returns false without the failure notice, even when notify is
                // true.
                if (response.Canceled)
                    return false;

                var passwordAttempt = GetPasswordHash(response.Password, _passwordSalt);
                // The timer is restarted after a successful password check, so a full session
                // begins from now.
                Super = this._passwordHash.SequenceEqual(passwordAttempt);
                if (Super)
                    ResetTickSource();

                if (!Super && notify)
                {
                    this._authMethod.NotifyAuthFailed();
                }
            }

            return Super;
        }

        public bool Elevate()
        {
            return ElevateCore(true);
        }

        public bool ElevateSilently()
        {
            return ElevateCore(false);
        }
        #endregion 

      
    }
}
