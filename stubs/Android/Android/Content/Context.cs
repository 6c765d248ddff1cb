// Stand-in for Android.Content.Context (Mono.Android): the base of everything that runs in the app's process;
// it asks the system to start activities and hands out the system's services and the app's resources.
using Android.Content.Res;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string LayoutInflaterService = "layout_inflater";
        public const string PrintService = "print";

        /// <summary>The app's assets (the files packed under Assets/).</summary>
        public AssetManager Assets { get; } = new AssetManager();

        /// <summary>The app's resources (the files under Resources/, by their Resource ids).</summary>
        public Resources Resources { get; } = new Resources();

        public ContentResolver ContentResolver { get; } = new ContentResolver();

        public string PackageName => Xamarin.Essentials.StandInDevice.PackageName;

        /// <summary>Asks the system to start what the intent names (the stand-in phone's screen plays the system).</summary>
        public virtual void StartActivity(Intent intent)
        {
            StandIn.Phone.Screen.Current.StartActivity(intent);
        }

        /// <summary>The system service of that name; null for one the stand-in phone does not have.</summary>
        public Java.Lang.Object GetSystemService(string name)
        {
            switch (name)
            {
                case LayoutInflaterService: return new Views.LayoutInflater(this);
                case PrintService: return new Print.PrintManager();
                default: return null;
            }
        }
    }
}
