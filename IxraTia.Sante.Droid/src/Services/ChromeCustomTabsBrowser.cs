using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using AndroidX.Browser.CustomTabs;
using IdentityModel.OidcClient.Browser;
using IxraTia.Sante.Customs;
using IxraTia.Sante.Droid.Services;
using Plugin.CurrentActivity;
using Xamarin.Forms;

[assembly: Dependency(typeof(ChromeCustomTabsBrowser))]

namespace IxraTia.Sante.Droid.Services
{
    /// <summary>
    /// Opens the sign-in tenant's pages in a custom tab of the system browser. The tenant's redirect
    /// to the app's scheme comes back through OidcCallbackActivity, which completes the pending call.
    /// A hidden call (sign-out) is sent without showing anything; its redirect to the app is its answer.
    /// </summary>
    public class ChromeCustomTabsBrowser : ISessionBrowser
    {
        private static TaskCompletionSource<BrowserResult> _pending;

        public async Task<BrowserResult> InvokeAsync(BrowserOptions options, CancellationToken cancellationToken = default)
        {
            if (options.DisplayMode == DisplayMode.Hidden)
            {
                using (var httpClient = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }))
                {
                    var response = await httpClient.GetAsync(options.StartUrl, cancellationToken);
                    return new BrowserResult
                    {
                        ResultType = (int)response.StatusCode < 400 ? BrowserResultType.Success : BrowserResultType.HttpError,
                        Response = response.Headers.Location?.ToString(),
                    };
                }
            }

            // A new sign-in replaces one that the person left unfinished.
            _pending?.TrySetResult(new BrowserResult { ResultType = BrowserResultType.UserCancel });
            _pending = new TaskCompletionSource<BrowserResult>();
            Open(options);
            return await _pending.Task;
        }

        public void SignUp(BrowserOptions options) => Open(options);

        /// <summary>
        /// The tenant redirected to the app's scheme with this URL.
        /// </summary>
        public static void OnCallback(string url)
        {
            _pending?.TrySetResult(new BrowserResult { ResultType = BrowserResultType.Success, Response = url });
        }

        private static void Open(BrowserOptions options)
        {
            var customTabsIntent = new CustomTabsIntent.Builder().Build();
            customTabsIntent.LaunchUrl(CrossCurrentActivity.Current.Activity, Android.Net.Uri.Parse(options.StartUrl));
        }
    }
}
