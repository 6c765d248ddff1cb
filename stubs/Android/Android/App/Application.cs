// Stand-in for Android.App.Application (Mono.Android): the app's process-wide context.
using Android.Content;

namespace Android.App
{
    public class Application : Context
    {
        /// <summary>The application context.</summary>
        public static Context Context { get; } = new Application();
    }
}
