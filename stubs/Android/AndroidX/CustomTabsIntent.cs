// Stand-in for AndroidX.Browser.CustomTabs.CustomTabsIntent (Xamarin.AndroidX.Browser): opens an address in a
// tab of the phone's browser.
using Android.Content;

namespace AndroidX.Browser.CustomTabs
{
    public class CustomTabsIntent
    {
        private CustomTabsIntent()
        {
        }

        public void LaunchUrl(Context context, Android.Net.Uri url)
        {
            context.StartActivity(new Intent(Intent.ActionView, url));
        }

        public class Builder
        {
            public CustomTabsIntent Build() => new CustomTabsIntent();
        }
    }
}
