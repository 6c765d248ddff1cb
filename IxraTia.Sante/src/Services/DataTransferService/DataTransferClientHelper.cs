/*
 * Sends the app's HTTP calls to the API at Settings.ApiUrl through one HttpClient per helper and
 * turns the replies into typed results, raw bytes or a success flag. Each public method follows
 * the same path: check for Internet access, make sure the user is logged in (except the roles
 * call), build a request with CreateHttpRequestMessage or its roles variant, log it, send it, log
 * the reply, then deserialize or return the body. Any status other than 200 OK gives a default,
 * null or false result. A 403 Forbidden, or a failed login check, also ends the session through
 * FinishUserSession. Exceptions are not rethrown; they are logged and stored in
 * Constants.Exception and Constants.Status for callers to read after a default result.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using IxraTia.Sante.Commons;
using IxraTia.Sante.DataTransferService;
using IxraTia.Sante.Enums;
using IxraTia.Sante.Models;
using IxraTia.Sante.Services.Interfaces;
using Newtonsoft.Json;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace IxraTia.Sante.Services.DataTransferService
{
    public class DataTransferClientHelper : IDataTransferClientHelper
    {

        /// <summary>
        /// Built once in the constructor and reused by every call on this instance, so its timeout
        /// and Accept header apply to all requests. The request builders set absolute URIs, so its
        /// BaseAddress is not applied to them.
        /// </summary>
        private readonly HttpClient _httpClient;
        /// <summary>
        /// Both services are resolved from the Xamarin.Forms DependencyService when the helper is
        /// created, so they must be registered before the first instance is constructed.
        /// </summary>
        private readonly ILoggerService _loggerService = DependencyService.Get<ILoggerService>();
        private readonly IAuthService _authService = DependencyService.Get<IAuthService>();
        public DataTransferClientHelper()
        {
            if (_httpClient == null)
            {

                _httpClient = new HttpClient()
                {
                    BaseAddress = new Uri(Settings.ApiUrl)
                };

                // The three minutes cover the whole send; when they run out SendAsync throws, and
                // the calling method's catch turns that into a default result.
                _httpClient.Timeout = TimeSpan.FromMinutes(3);
                _httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            }
        }
        /// <summary>
        /// Returns the response body deserialized as TResult, or default(TResult) (null for a
        /// class) when offline, not logged in, on a non-200 status, on unreadable JSON or on any
        /// exception, so callers must check for default before use.
        /// </summary>
        public async Task<TResult> SendClientAsync<TResult>(string route, DataSyncHttpMethod httpMethod, string jsonContent = null, bool tokenRequired = true, CancellationToken cancellationToken = default)
            where TResult : DataTransferHandlerResult
        {
            try
            {
                // Only full Internet access passes; any other NetworkAccess value skips the call
                // and returns default without logging or touching Constants.Status.
                if (Connectivity.NetworkAccess == NetworkAccess.Internet)
                {
                    // Checked before the request is built, since CreateHttpRequestMessage reads
                    // _authService.IpaasToken at build time.
                    var isLoggedIn = await _authService.EnsureLoggedInAsync();
                    if (!isLoggedIn)
                    {            // ⬅️ important : stoppe tout
                        FinishUserSession();
                        // Returns before any request is built or sent, after FinishUserSession has
                        // cleared the session state.
                        return default!;
                    }
                    var client = GetClient(cancellationToken);

                    var request = CreateHttpRequestMessage(
                        httpMethod, route, jsonContent);

                    _loggerService.Info("**************************************************************************************************************");
                    _loggerService.Info("##### API : " + route);
                    // Only header names are logged, so the iPaaSToken value stays out of the log;
                    // the JSON body and the full reply below are logged as they are.
                    _loggerService.Info("##### Header : " + string.Join(", ", request.Headers.Select(header => header.Key)));
                    _loggerService.Info("##### Json : " + jsonContent);

                    var response = await client.SendAsync(request, cancellationToken);

                    // The body is decoded as UTF-8 whatever charset the reply declares, and it is
                    // read before the status check so that error bodies are logged too.
                    var result = System.Text.Encoding.UTF8.GetString(await response.Content.ReadAsByteArrayAsync());

                    _loggerService.Info("##### Result :" + result);

                    // Only 200 counts as success, so a 201 or 204 reply also returns default. Of
                    // the failures, only 403 ends the session; a 401 or 500 just returns default.
                    if (response.StatusCode != System.Net.HttpStatusCode.OK)
                    {
                        if (response.StatusCode == System.Net.HttpStatusCode.Forbidden)
                        {
                            FinishUserSession();
                        }
                        return default(TResult);
                    }
                    // Deserialization runs on a pool thread. Its own catch stops unreadable JSON
                    // from reaching the outer catch, with the same logging and Constants updates.
                    // If cancellationToken is already cancelled when Task.Run is reached, the
                    // awaited task is cancelled and the outer catch handles it.
                    return await Task.Run(() =>
                    {
                        try
                        {
                            return JsonConvert.DeserializeObject<TResult>(result);
                        }
                        catch (Exception ex)
                        {
                            Constants.Exception = ex;
                            Constants.Status = new Statut { Message = ex.Message };
                            _loggerService.Error(null, ex);
                            return default(TResult);
                        }
                    }, cancellationToken);
                }

                return default!;

            }
            catch (Exception ex)
            {
                // Constants.Exception and Constants.Status are shared, so each failure overwrites
                // whatever the last failing call recorded.
                Constants.Exception = ex;
                Constants.Status = new Statut { Message = ex.Message };
                _loggerService.Error(null, ex);
                return default!;
            }


        }

        /// <summary>
        /// Unlike the generic SendClientAsync, this call skips EnsureLoggedInAsync and sends the
        /// access token as a Bearer header instead of iPaaSToken. It returns true only for a 200
        /// reply, and uses the body for nothing but the log.
        /// </summary>
        public async Task<bool> SendQualarelRolesAsync(string route, DataSyncHttpMethod httpMethod, string jsonContent = null, bool tokenRequired = true, CancellationToken cancellationToken = default)
        {
            try
            {
                if (Connectivity.NetworkAccess == NetworkAccess.Internet)
                {
                    var client = GetClient(cancellationToken);

                    var request = CreateQualarelRolesHttpRequestMessage(
                        httpMethod, route, jsonContent);

                    _loggerService.Info("**************************************************************************************************************");
                    // Logs the full address built from the client's BaseAddress, where the other
                    // methods log only the route.
                    _loggerService.Info($"##### API : {client.BaseAddress}{route}");
                    _loggerService.Info("##### Header : " + string.Join(", ", request.Headers.Select(header => header.Key)));
                    _loggerService.Info("##### Json : " + jsonContent);

                    var response = await client.SendAsync(request, cancellationToken);

                    var result = System.Text.Encoding.UTF8.GetString(await response.Content.ReadAsByteArrayAsync());

                    _loggerService.Info("##### Result :" + result);

                    if (response.StatusCode != System.Net.HttpStatusCode.OK)
                    {
                        if (response.StatusCode == System.Net.HttpStatusCode.Forbidden)
                        {
                            FinishUserSession();
                        }
                        return false;
                    }

                    return true;
                }

                return false;

            }
            catch (Exception ex)
            {
                Constants.Exception = ex;
                Constants.Status = new Statut { Message = ex.Message };
                _loggerService.Error(null, ex);
                return false;
            }
        }

        /// <summary>
        /// Binary variant with the same checks and request as the generic overload. It returns the
        /// raw body bytes on 200 and null otherwise, and logs only the status code instead of the
        /// body.
        /// </summary>
        public async Task<byte[]> SendClientAsync(string route, DataSyncHttpMethod httpMethod, string jsonContent = null, CancellationToken cancellationToken = default)
        {
            try
            {
                if (Connectivity.NetworkAccess == NetworkAccess.Internet)
                {
                    var isLoggedIn = await _authService.EnsureLoggedInAsync();
                    if (!isLoggedIn)
                    {            // ⬅️ important : stoppe tout
                        FinishUserSession();
                        return null;
                    }
                    var client = GetClient(cancellationToken);

                    var request = CreateHttpRequestMessage(
                        httpMethod, route, jsonContent);

                    _loggerService.Info("**************************************************************************************************************");
                    _loggerService.Info("##### API : " + route);
                    _loggerService.Info("##### Header : " + string.Join(", ", request.Headers.Select(header => header.Key)));
                    _loggerService.Info("##### Json : " + jsonContent);

                    var response = await client.SendAsync(request, cancellationToken);

                    _loggerService.Info($"##### Result :{response.StatusCode}");

                    if (response.StatusCode != System.Net.HttpStatusCode.OK)
                    {
                        if (response.StatusCode == System.Net.HttpStatusCode.Forbidden)
                        {
                            FinishUserSession();
                        }
                        return null;
                    }

                    return await response.Content.ReadAsByteArrayAsync();
                }

                return null;

            }
            catch (Exception ex)
            {
                Constants.Exception = ex;
                Constants.Status = new Statut { Message = ex.Message };
                _loggerService.Error(null, ex);
                return null;
            }
        }

        /// <summary>
        /// Same flow as the generic SendClientAsync with the method fixed to PUT. jsonContent must
        /// not be null: CreateHttpRequestMessage passes it straight to StringContent, which throws
        /// on null, and the catch then returns default.
        /// </summary>
        public async Task<TResult> PutClientAsync<TResult>(string route, string jsonContent, CancellationToken cancellationToken = default)
            where TResult : DataTransferHandlerResult
        {
            try
            {
                if (Connectivity.NetworkAccess == NetworkAccess.Internet)
                {
                    var isLoggedIn = await _authService.EnsureLoggedInAsync();
                    if (!isLoggedIn)
                    {            // ⬅️ important : stoppe tout
                        FinishUserSession();
                        return default!;
                    }
                    var client = GetClient(cancellationToken);

                    var request = CreateHttpRequestMessage(
                        DataSyncHttpMethod.Put, route, jsonContent);

                    _loggerService.Info("**************************************************************************************************************");
                    _loggerService.Info("##### API : " + route);
                    _loggerService.Info("##### Header : " + string.Join(", ", request.Headers.Select(header => header.Key)));
                    _loggerService.Info("##### Json : " + jsonContent);

                    var response = await client.SendAsync(request, cancellationToken);

                    // Read as a string, so the charset in the reply's Content-Type decides the
                    // decoding, unlike the byte-based reading in the generic SendClientAsync.
                    var result = await response.Content.ReadAsStringAsync();
                    _loggerService.Info("##### Result :" + result);

                    if (response.StatusCode != System.Net.HttpStatusCode.OK)
                    {
                        if (response.StatusCode == System.Net.HttpStatusCode.Forbidden)
                        {
                            FinishUserSession();
                        }

                        return default(TResult);
                    }

                    return await Task.Run(() =>
                    {
                        try
                        {
                            return JsonConvert.DeserializeObject<TResult>(result);
                        }
                        catch (Exception ex)
                        {
                            Constants.Exception = ex;
                            Constants.Status = new Statut { Message = ex.Message };
                            _loggerService.Error(null, ex);
                            return default(TResult);
                        }
                    }, cancellationToken);
                }

                return default!;

            }
            catch (Exception ex)
            {
                Constants.Exception = ex;
                Constants.Status = new Statut { Message = ex.Message };
                _loggerService.Error(null, ex);
                return default!;
            }
        }

        /// <summary>
        /// Same as PutClientAsync apart from the PATCH method, including the rule that jsonContent
        /// must not be null.
        /// </summary>
        public async Task<TResult> PatchClientAsync<TResult>(string route, string jsonContent, CancellationToken cancellationToken = default)
            where TResult : DataTransferHandlerResult
        {
            try
            {
                if (Connectivity.NetworkAccess == NetworkAccess.Internet)
                {
                    var isLoggedIn = await _authService.EnsureLoggedInAsync();
                    if (!isLoggedIn)
                    {            // ⬅️ important : stoppe tout
                        FinishUserSession();
                        return default!;
                    }
                    var client = GetClient(cancellationToken);

                    var request = CreateHttpRequestMessage(
                        DataSyncHttpMethod.Patch, route, jsonContent);

                    _loggerService.Info("**************************************************************************************************************");
                    _loggerService.Info("##### API : " + route);
                    _loggerService.Info("##### Header : " + string.Join(", ", request.Headers.Select(header => header.Key)));
                    _loggerService.Info("##### Json : " + jsonContent);

                    var response = await client.SendAsync(request, cancellationToken);

                    var result = await response.Content.ReadAsStringAsync();
                    _loggerService.Info("##### Result :" + result);

                    if (response.StatusCode != System.Net.HttpStatusCode.OK)
                    {
                        if (response.StatusCode == System.Net.HttpStatusCode.Forbidden)
                        {
                            FinishUserSession();
                        }

                        return default(TResult);
                    }

                    return await Task.Run(() =>
                    {
                        try
                        {
                            return JsonConvert.DeserializeObject<TResult>(result);
                        }
                        catch (Exception ex)
                        {
                            Constants.Exception = ex;
                            Constants.Status = new Statut { Message = ex.Message };
                            _loggerService.Error(null, ex);
                            return default(TResult);
                        }
                    }, cancellationToken);
                }

                return default!;

            }
            catch (Exception ex)
            {
                Constants.Exception = ex;
                Constants.Status = new Statut { Message = ex.Message };
                _loggerService.Error(null, ex);
                return default!;
            }
        }

        /// <summary>
        /// Every caller gets the same HttpClient built in the constructor.
        /// </summary>
        private HttpClient GetClient(CancellationToken cancellationToken = default)
        {
            return _httpClient;
        }

        /// <summary>
        /// Builds the request for every public method except SendQualarelRolesAsync. The route is
        /// appended to Settings.ApiUrl as plain text, so the separator must come from one of the
        /// two: with an ApiUrl ending in "/api/" and the route "users", the URI ends in
        /// "/api/users".
        /// </summary>
        private HttpRequestMessage CreateHttpRequestMessage(DataSyncHttpMethod httpMethod, string uriString, string jsonContent)
        {
            var request = new HttpRequestMessage();

            request.Method = ConvertDataSyncHttpMethodToHttpClientMethod(httpMethod);

            // Added only when a token is present; without one the request goes out without the
            // header, and a 403 reply then ends the session.
            if (!string.IsNullOrEmpty(_authService.IpaasToken)) request.Headers.Add("iPaaSToken", _authService.IpaasToken ?? "");
            uriString = Settings.ApiUrl + uriString;

            switch (httpMethod)
            {
                case DataSyncHttpMethod.Get:

                    request.RequestUri = new Uri(uriString);
                    break;

                case DataSyncHttpMethod.PostJson:

                    request.RequestUri = new Uri(uriString);
                    // A null jsonContent makes StringContent throw ArgumentNullException, while an
                    // empty string sends an empty body typed as JSON.
                    request.Content = new StringContent(jsonContent,
                                                            System.Text.Encoding.UTF8,
                                                            "application/json");
                    break;

                case DataSyncHttpMethod.Put:
                case DataSyncHttpMethod.Patch:
                    request.RequestUri = new Uri(uriString);
                    request.Content = new StringContent(jsonContent,
                                                            System.Text.Encoding.UTF8,
                                                            "application/json");
                    break;

                // Any other method gets a URI but no body, matching the GET that
                // ConvertDataSyncHttpMethodToHttpClientMethod falls back to.
                default:

                    request.RequestUri = new Uri(uriString);
                    break;
            }

            return request;
        }

        /// <summary>
        /// Builds requests the same way as CreateHttpRequestMessage but sends a Bearer access
        /// token. A null or empty jsonContent leaves the request without a body instead of
        /// throwing.
        /// </summary>
        private HttpRequestMessage CreateQualarelRolesHttpRequestMessage(DataSyncHttpMethod httpMethod, string uriString, string jsonContent)
        {
            var request = new HttpRequestMessage();

            request.Method = ConvertDataSyncHttpMethodToHttpClientMethod(httpMethod);

            if (!string.IsNullOrEmpty(_authService.AccessToken))
            {
                request.Headers.Add("Authorization", "Bearer " + _authService.AccessToken);

            }

            uriString = Settings.ApiUrl + uriString;

            switch (httpMethod)
            {
                case DataSyncHttpMethod.Get:

                    request.RequestUri = new Uri(uriString);
                    break;

                case DataSyncHttpMethod.PostJson:

                    request.RequestUri = new Uri(uriString);
                    if (!string.IsNullOrEmpty(jsonContent)) request.Content = new StringContent(jsonContent,
                                                            System.Text.Encoding.UTF8,
                                                            "application/json");
                    break;

                case DataSyncHttpMethod.Put:
                case DataSyncHttpMethod.Patch:
                    request.RequestUri = new Uri(uriString);
                    if (!string.IsNullOrEmpty(jsonContent)) request.Content = new StringContent(jsonContent,
                                                            System.Text.Encoding.UTF8,
                                                            "application/json");
                    break;

                default:

                    request.RequestUri = new Uri(uriString);
                    break;
            }

            return request;
        }

        /// <summary>
        /// PATCH is created from its name, and any enum value not listed here becomes GET.
        /// </summary>
        private HttpMethod ConvertDataSyncHttpMethodToHttpClientMethod(DataSyncHttpMethod httpMethod)
        {
            switch (httpMethod)
            {
                case DataSyncHttpMethod.Get:

                    return HttpMethod.Get;

                case DataSyncHttpMethod.PostJson:

                    return HttpMethod.Post;

                case DataSyncHttpMethod.Put:

                    return HttpMethod.Put;

                case DataSyncHttpMethod.Patch:

                    return new HttpMethod("PATCH");

                default:

                    return HttpMethod.Get;
            }
        }
        /// <summary>
        /// Ends the session: clears stored preferences, sets Constants.IsExpiredSession and sends
        /// the "Expired" message from sender "Session" through MessagingCenter, so subscribers must
        /// listen with a string sender type to receive it. It runs after a failed login check and
        /// on any 403 reply.
        /// </summary>
        private void FinishUserSession()
        {
            _authService.ClearPreferences();
            Constants.IsExpiredSession = true;
            MessagingCenter.Send("Session", "Expired");
        }
    }
}
