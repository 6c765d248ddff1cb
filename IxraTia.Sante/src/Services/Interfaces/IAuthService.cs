/*
 * Contract for the session lifecycle: signing in, up and out, keeping the session valid with or
 * without a token refresh, changing password or email, and exposing the held tokens with their
 * expiry. Each async operation returns a bool.
 */
using System;
using System.Threading.Tasks;

namespace IxraTia.Sante.Services.Interfaces
{
    public interface IAuthService
    {
        Task<bool> SignInAsync(bool isFromSignUp = false);

        Task<bool> EnsureLoggedInAsync();

        Task<bool> EnsureLoggedInWithoutRefreshAsync();

        Task<bool> LogoutAsync();

        Task<bool> ChangePassword();

        Task<bool> ChangeEmail();

        Task<bool> SignUpAsync();

        Task<bool> RefreshTokenAsync();

        void ClearPreferences();

        string AccessToken { get; set; }

        string RefreshToken { get; set; }

        string IdToken { get; set; }

        string IpaasToken { get; set; }

        /// <summary>
        /// Nullable, so having no known expiry is a value of its own.
        /// </summary>
        DateTime? TokenExpirationDate { get; set; }
    }
}
