/*
 * Runs OpenID Connect browser flows for sign-in, sign-up, logout, password change and email
 * change, each against an authority URL built from Settings, and keeps the session across
 * launches. Tokens go to SecureStorage and the access-token expiry goes to Preferences.
 * SetPreferences writes all of these together, and ClearPreferences blanks them. After each login
 * or refresh, the provider's user-info endpoint is called with the new access token to get an
 * IpaasToken, and the set is stored only if that call succeeds. EnsureLoggedInAsync reads this
 * stored state to decide whether the session is usable, and refreshes it when only the refresh
 * window is still open.
 */
using IdentityModel.Client;
using IdentityModel.OidcClient;
using IdentityModel.OidcClient.Browser;
using PageUpX.Core.Log;
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Forms;
using JWT;
using IxraTia.Sante.Commons;
using IxraTia.Sante.Services.Interfaces;
using System.Collections.Generic;
using Xamarin.Essentials;
using Newtonsoft.Json;
using IxraTia.Sante.DTOs;
using IxraTia.Sante.Services.DataTransferService;

[assembly: Dependency(typeof(IxraTia.Sante.Services.AuthService))]

namespace IxraTia.Sante.Services
{
/// <summary>
/// Registered with the Xamarin.Forms DependencyService through the assembly attribute above, so
/// callers resolve it through IAuthService.
/// </summary>
public class AuthService : IAuthService
    {
        /// <summary>
        /// Both redirect URIs take the form "msauth.&lt;AppId&gt;://..." and must match what the
        /// browser returns to. LogoutUrl below spells out the logout redirect as a URL-encoded
        /// literal, so a change to AppId does not reach it.
        /// </summary>
        private string RedirectUri { get => "msauth." + AppId + "://auth"; }
        private string PostLogoutRedirectUri { get => "msauth." + AppId + "://logout"; }
        private readonly string AppId = "com.qualarel.openidpoc";
        private readonly string ClientID = Settings.EmbarkClientId;
        private readonly string _clientCountryId = Settings.EmbarkClientCountryId;
        /// <summary>
        /// Counted from the stored access-token expiry, not from when the refresh token was issued;
        /// only IsRefreshTokenStillValid reads it.
        /// </summary>
        private readonly int _refreshTokenValidityInDays = 30;
        /// <summary>
        /// Evaluated once, when the object is built. A "language" preference of "FRA", which is
        /// also the default when the preference is unset, gives fr-FR; any other value gives en-US.
        /// </summary>
        private readonly string _uiLocale = Preferences.Get("language", "FRA") == "FRA" ? "fr-FR" : "en-US";
        private readonly string ChangePasswordPolicyParameter = "B2C_1A_PEX_ChangePassword";
        private readonly string PolicyParameter = "p";

        private string LoginAuthority = $"{Settings.EmbarkUrl}/{Settings.EmbarkLoginLogoutPolicy}";
        private string LogoutUrl = $"{Settings.EmbarkUrl}/{Settings.EmbarkLoginLogoutPolicy}/oauth2/logout?post_logout_redirect_uri=msauth.com.qualarel.openidpoc%3A%2F%2Flogout";
        private string SignUpAuthority = $"{Settings.EmbarkUrl}/B2C_1A_PEX_SelfIdentification";
        private string ChangeEmailAuthority = $"{Settings.EmbarkUrl}/B2C_1A_PEX_ChangeSignInName";

        /// <summary>
        /// Each getter blocks on SecureStorage and returns an empty string for a missing key. Each
        /// setter waits for the write. Clearing stores an empty string, which the validity checks
        /// treat the same as absent.
        /// </summary>
        public string AccessToken { get => SecureStorage.GetAsync("access_token").Result ?? string.Empty; set => SecureStorage.SetAsync("access_token", value).Wait(); }
        public string RefreshToken { get => SecureStorage.GetAsync("refresh_token").Result ?? string.Empty; set => SecureStorage.SetAsync("refresh_token", value).Wait(); }
        public string IdToken { get => SecureStorage.GetAsync("id_token").Result ?? string.Empty; set => SecureStorage.SetAsync("id_token", value).Wait(); }
        public string IpaasToken { get => SecureStorage.GetAsync("ipaas_token").Result ?? string.Empty; set => SecureStorage.SetAsync("ipaas_token", value).Wait(); }
        /// <summary>
        /// DateTime.MinValue in Preferences stands for "no expiry", so both setting null and never
        /// having signed in read back as null.
        /// </summary>
        public DateTime? TokenExpirationDate { get { var expirationDate = Preferences.Get("token_expiration_date", DateTime.MinValue); return expirationDate == DateTime.MinValue ? (DateTime?)null : expirationDate; } set { if (value.HasValue) Preferences.Set("token_expiration_date", value.Value); else Preferences.Set("token_expiration_date", DateTime.MinValue); } }

        private readonly IBrowser _browser;

        private readonly IPuxLogger _logger;

        /// <summary>
        /// Logger and browser are resolved once here. Every OidcClient created later shares this
        /// same browser.
        /// </summary>
        public AuthService()
        {
            _logger = DependencyService.Get<IPuxLogger>();
            _browser = DependencyService.Get<IBrowser>();
        }


        /// <summary>
        /// LoadProfile is false, so the library does not call user-info itself; GetIpaasTokenAsync
        /// makes that call by hand to read the IpaasToken.
        /// </summary>
        private OidcClientOptions GetOidcClientOptions(string authority)
        {
            var oidcOptions = new OidcClientOptions()
            {
                Authority = authority,
                LoadProfile = false,
                ClientId = ClientID,
                Scope = "openid",
                RedirectUri = RedirectUri,
                PostLogoutRedirectUri = PostLogoutRedirectUri,
                Browser = _browser,
            };

            // Issuer-name checks on tokens and discovery, and endpoint checks in discovery, are
            // switched off. The authority URL therefore need not match the issuer the provider
            // reports.
            oidcOptions.Policy.ValidateTokenIssuerName = false;
            oidcOptions.Policy.Discovery.ValidateIssuerName = false;
            oidcOptions.Policy.Discovery.ValidateEndpoints = false;

            return oidcOptions;
        }

        private void SetPreferences(string accessToken, string refreshToken, string idToken, string ipaasToken, DateTime accessTokenExpirationDate)
        {
            AccessToken = accessToken;
            RefreshToken = refreshToken;
            IdToken = idToken;
            IpaasToken = ipaasToken;
            TokenExpirationDate = accessTokenExpirationDate;
        }
        private bool IsTokenStillValid()
        {
            // All five stored values must be present. A session with any one of them blank counts
            // as signed out.
            bool preferenceValuesExist = TokenExpirationDate != null && !string.IsNullOrEmpty(AccessToken) && !string.IsNullOrEmpty(RefreshToken) && !string.IsNullOrEmpty(IdToken) && !string.IsNullOrEmpty(IpaasToken);
            // Requires at least five minutes of life left. For example, with an expiry of 10:04
            // and a current time of 10:00, 10:04 >= 10:05 is false, so the token is treated as
            // expired.
            return preferenceValuesExist && TokenExpirationDate >= DateTime.Now.AddMinutes(5);
        }

        private bool IsRefreshTokenStillValid()
        {
            bool preferenceValuesExist = TokenExpirationDate != null && !string.IsNullOrEmpty(AccessToken) && !string.IsNullOrEmpty(RefreshToken) && !string.IsNullOrEmpty(IdToken) && !string.IsNullOrEmpty(IpaasToken);
            // The refresh window ends 30 days after the access-token expiry, minus 1 h 5 min. An
            // expiry at 12:00 on day 0 keeps refresh allowed until 10:55 on day 30.
            return preferenceValuesExist && DateTime.Now <= TokenExpirationDate.Value.AddDays(_refreshTokenValidityInDays).AddHours(-1).AddMinutes(-5);
        }

        /// <summary>
        /// Shared by the public SignInAsync and by the sign-up fallback. It stores tokens only
        /// after both the browser login and the user-info call succeed, so a failure leaves the
        /// previous stored set untouched.
        /// </summary>
        private async Task<bool> SignInAsync(string authority, bool isFromSignUp = false)
        {
            try
            {
                var options = GetOidcClientOptions(authority);
                var client = new OidcClient(options);
                var loginRequest = new LoginRequest();
                // Extra parameters are sent on the front-channel authorize request, so the login
                // page gets the country and the UI language.
                loginRequest.FrontChannelExtraParameters.Add("clientCountryId", _clientCountryId);
                loginRequest.FrontChannelExtraParameters.Add("ui_locales", _uiLocale);
                var loginResult = await client.LoginAsync(loginRequest);

                if (loginResult.IsError)
                {
                    _logger.Error("Error during login : " + loginResult.Error);
                    return false;
                }

                _logger.Info("ACCESS Token received");

                var decodedToken = new JwtDecoder(new JWT.Serializers.JsonNetSerializer(), new JwtBase64UrlEncoder()).DecodeToObject<Dictionary<string, object>>(loginResult.IdentityToken);
                // The indexer throws if the identity token has no email claim. The catch below
                // then rethrows to the caller.
                var email = decodedToken["email"];
                Preferences.Set("oauth_login", email?.ToString()??"");
                _logger.Debug($"Email : {email}");
                
                // On the sign-up path, an externalId claim means the member record must be updated
                // first. The access token is saved beforehand so it is already in SecureStorage
                // during UpdateMemberAsync. If the update fails, the user is logged out and
                // sign-in reports false.
                if (isFromSignUp)
                {
                    var externalId = decodedToken.ContainsKey("externalId") ? decodedToken["externalId"] : null;

                    if (externalId != null)
                    {
                        AccessToken = loginResult.AccessToken;
                        var success = await new DataTransferHandlerService().UpdateMemberAsync();
                        if (!success)
                        {
                            await LogoutAsync();
                            return false;
                        }
                    }
                }

                // The user-info endpoint comes from the discovery document that LoginAsync loaded
                // into client.Options.
                var userInfoResult = await GetIpaasTokenAsync(loginResult.AccessToken, client.Options.ProviderInformation.UserInfoEndpoint);

                if (!userInfoResult.Item1)
                    return false;

                SetPreferences(loginResult.AccessToken, loginResult.RefreshToken, loginResult.IdentityToken, userInfoResult.Item2, loginResult.AccessTokenExpiration.DateTime);
                return true;
            }
            catch (Exception e)
            {
                // Unlike LogoutAsync, exceptions are rethrown after printing, so callers of
                // SignInAsync must handle them.
                Console.WriteLine(e);
                throw;
            }
        }
        /// <summary>
        /// Runs the self-identification authority. Success returns true without storing any tokens.
        /// </summary>
        public async Task<bool> SignUpAsync()
        {
            var options = GetOidcClientOptions(SignUpAuthority);
            var client = new OidcClient(options);
            var loginRequest = new LoginRequest();
            loginRequest.FrontChannelExtraParameters.Add("clientCountryId", _clientCountryId);
            loginRequest.FrontChannelExtraParameters.Add("ui_locales", _uiLocale);
            var loginResult = await client.LoginAsync(loginRequest);

            if (loginResult.IsError)
            {
                _logger.Error("Error during login : " + loginResult.Error);
                // A null Error counts as no match. Only an error text containing invalid_grant
                // falls back to a normal sign-in with isFromSignUp set to true.
                if (loginResult.Error?.Contains("invalid_grant") ?? false)
                {
                    return await SignInAsync(true);
                }

                _logger.Error("Error during login : " + loginResult.Error);
                return false;
            }
            return true;


        }

        /// <summary>
        /// Returns (ok, IpaasToken). A non-success status, any exception, or a body that
        /// deserializes to null (reading user.IpaasToken then throws) all yield (false, null).
        /// </summary>
        private async Task<(bool, string)> GetIpaasTokenAsync(string accessToken, string userInfoEndpoint)
        {
            try
            {
                _logger.Info("Getting user info on endpoint : " + userInfoEndpoint);
                var httpClient = new HttpClient();
                httpClient.SetBearerToken(accessToken);
                var response = await httpClient.GetAsync(userInfoEndpoint);

                if (!response.IsSuccessStatusCode)
                {
                    _logger.Error("Error during login : " + response.ReasonPhrase);
                    return (false, null);
                }

                var content = await response.Content.ReadAsStringAsync();
                _logger.Info("User info received");
                var user = JsonConvert.DeserializeObject<SsoUserInfoWebDTO>(content);
                return (true, user.IpaasToken);
            }
            catch (Exception e)
            {
                _logger.Error("Error during parsing userInfo", e);
                return (false, null);
            }
        }

        /// <summary>
        /// Sends the email held under "oauth_login", which ChangeEmail has just overwritten.
        /// Exceptions become false.
        /// </summary>
        private async Task<bool> UpdateIpaasEmailAsync()
        {
            try
            {
                return await new DataTransferHandlerService().UpdateEmailAsync(Preferences.Get("oauth_login", ""));

            }
            catch (Exception e)
            {
                _logger.Error("UpdateIpaasEmailAsync", e);
                return false;
            }
        }

        /// <summary>
        /// Blanks every stored value and nulls the expiry, so both IsTokenStillValid and
        /// IsRefreshTokenStillValid fail afterwards.
        /// </summary>
        public void ClearPreferences()
        {
            AccessToken = string.Empty;
            RefreshToken = string.Empty;
            IdToken = string.Empty;
            IpaasToken = string.Empty;
            TokenExpirationDate = null;
        }

        /// <summary>
        /// Runs a hidden-browser end-session through OidcClient, then a plain GET on LogoutUrl.
        /// Stored tokens are cleared only if both succeed; any error or exception returns false and
        /// leaves them in place.
        /// </summary>
        public async Task<bool> LogoutAsync()
        {
            try
            {
                _logger.Debug("===> Logout");

                var options = GetOidcClientOptions(LoginAuthority);
                var client = new OidcClient(options);

                var logoutRequest = new LogoutRequest();
                logoutRequest.BrowserDisplayMode = IdentityModel.OidcClient.Browser.DisplayMode.Hidden;

                var result = await client.LogoutAsync(logoutRequest);

                if (result.IsError)
                {
                    _logger.Error("Error during logout : " + result.Error);
                    return false;
                }

                var httpClient = new HttpClient();
                var response = await httpClient.GetAsync(LogoutUrl);

                if (!response.IsSuccessStatusCode)
                {
                    _logger.Error("Error during logout : " + response.ReasonPhrase);
                    return false;
                }

                ClearPreferences();
                return true;
            }
            catch (Exception e)
            {
                _logger.Error("Error during logout : " + e?.ToString());
                return false;
            }
        }

        public Task<bool> SignInAsync(bool isFromSignUp = false)
        {
            _logger.Debug("===> Login");

            return SignInAsync(LoginAuthority, isFromSignUp);
        }

        /// <summary>
        /// A still-valid access token wins. Otherwise a refresh is tried only inside the refresh
        /// window, and a failed refresh may already have cleared the stored tokens.
        /// </summary>
        public async Task<bool> EnsureLoggedInAsync()
        {
            if (IsTokenStillValid())
                return true;

            if (IsRefreshTokenStillValid())
            {
                var tokenRefreshed = await RefreshTokenAsync();
                if (tokenRefreshed)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Never refreshes and contains no await, so the task completes synchronously. Returns true
        /// only when the access token passes the five-minute rule and the refresh window is open.
        /// </summary>
        public async Task<bool> EnsureLoggedInWithoutRefreshAsync()
        {
            return IsTokenStillValid() && IsRefreshTokenStillValid();
        }

        /// <summary>
        /// Runs the login authority with the "p" parameter set to the change-password policy. The
        /// returned tokens are not stored; only whether the browser flow succeeded is reported.
        /// </summary>
        public async Task<bool> ChangePassword()
        {
            var options = GetOidcClientOptions(LoginAuthority);
            var client = new OidcClient(options);
            var loginRequest = new LoginRequest();
            loginRequest.FrontChannelExtraParameters.Add("clientCountryId", _clientCountryId);
            loginRequest.FrontChannelExtraParameters.Add("ui_locales", _uiLocale);
            loginRequest.FrontChannelExtraParameters.Add("p", ChangePasswordPolicyParameter);
            var loginResult = await client.LoginAsync(loginRequest);

            if (loginResult.IsError)
            {
                _logger.Error("Error during login : " + loginResult.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Uses its own authority. It reads the new email claim from the returned identity token,
        /// overwrites "oauth_login", then pushes that value through UpdateIpaasEmailAsync. Tokens
        /// are not stored.
        /// </summary>
        public async Task<bool> ChangeEmail()
        {
            var options = GetOidcClientOptions(ChangeEmailAuthority);
            var client = new OidcClient(options);
            var loginRequest = new LoginRequest();
            loginRequest.FrontChannelExtraParameters.Add("clientCountryId", _clientCountryId);
            loginRequest.FrontChannelExtraParameters.Add("ui_locales", _uiLocale);
            var loginResult = await client.LoginAsync(loginRequest);

            if (loginResult.IsError)
            {
                _logger.Error("Error during login : " + loginResult.Error);
                return false;
            }

            var decodedToken = new JwtDecoder(new JWT.Serializers.JsonNetSerializer(), new JwtBase64UrlEncoder()).DecodeToObject<Dictionary<string, object>>(loginResult.IdentityToken);
            var email = decodedToken["email"];
            Preferences.Set("oauth_login", email?.ToString() ?? "");
            return await UpdateIpaasEmailAsync();
        }
        /// <summary>
        /// Uses the stored refresh token and sends the country id and redirect URI as extra
        /// parameters.
        /// </summary>
        public async Task<bool> RefreshTokenAsync()
        {
            _logger.Debug("Refreshing token");

            var options = GetOidcClientOptions(LoginAuthority);
            var client = new OidcClient(options);
            var refreshResult = await client.RefreshTokenAsync(RefreshToken, new Parameters { { "clientCountryId", _clientCountryId }, { "redirect_uri", RedirectUri } } );

            if (refreshResult.IsError)
            {
                _logger.Error("Error during login : " + refreshResult.Error);
                // A rejected refresh clears every stored value, so the next EnsureLoggedInAsync
                // returns false without trying again.
                ClearPreferences();
                return false;
            }

            var userInfoResult = await GetIpaasTokenAsync(refreshResult.AccessToken, client.Options.ProviderInformation.UserInfoEndpoint);

            // A user-info failure returns false without clearing, so the old stored set remains.
            if (!userInfoResult.Item1)
                return false;

            // Replaces all five values, including the rotated refresh token and the new expiry,
            // which moves the refresh window forward.
            SetPreferences(refreshResult.AccessToken, refreshResult.RefreshToken, refreshResult.IdentityToken, userInfoResult.Item2, refreshResult.AccessTokenExpiration.DateTime);
            return true;
        }
    }
}
