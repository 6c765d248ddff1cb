using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using IxraTia.Sante.Droid.Services;

namespace IxraTia.Sante.Droid
{
    /// <summary>
    /// Receives the sign-in tenant's redirects to the app's scheme and hands them to the browser.
    /// </summary>
    [Activity(NoHistory = true, LaunchMode = LaunchMode.SingleTop, Exported = true)]
    [IntentFilter(new[] { Intent.ActionView },
        Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable },
        DataScheme = "msauth.com.qualarel.openidpoc")]
    public class OidcCallbackActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            ChromeCustomTabsBrowser.OnCallback(Intent.DataString);
            Finish();
        }
    }
}
