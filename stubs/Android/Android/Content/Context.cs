// Stand-in for Android.Content.Context (Mono.Android): the base of everything that runs in the app's process.
namespace Android.Content
{
    public abstract class Context
    {
    }
}
