// Stand-in for Android.Content.Context (Mono.Android): the base of everything that runs in the app's process;
// it asks the system to start activities.
namespace Android.Content
{
    public abstract class Context
    {
        /// <summary>Asks the system to start what the intent names (the stand-in phone's screen plays the system).</summary>
        public virtual void StartActivity(Intent intent)
        {
            StandIn.Phone.Screen.Current.StartActivity(intent);
        }
    }
}
