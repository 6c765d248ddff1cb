// Stand-in for Xamarin.Essentials.Platform of Xamarin.Essentials' Android build: keeps the activity the app
// runs in (the rest of the stand-in Essentials is in stubs/Xamarin.Essentials).
using Android.App;
using Android.OS;

namespace Xamarin.Essentials
{
    public static class Platform
    {
        public static Activity CurrentActivity { get; private set; }

        public static void Init(Activity activity, Bundle bundle)
        {
            CurrentActivity = activity;
        }
    }
}
