// Stand-in for Android.OS.Build.VERSION and BuildVersionCodes (Mono.Android): the stand-in phone runs Android 11
// (API 30), as Xamarin.Essentials' stand-in reports.
namespace Android.OS
{
    public static class Build
    {
        public static class VERSION
        {
            public static BuildVersionCodes SdkInt => BuildVersionCodes.R;
        }
    }

    public enum BuildVersionCodes
    {
        N = 24,
        O = 26,
        P = 28,
        Q = 29,
        R = 30,
    }
}
