// Stand-in for Android.OS.IParcelable, ParcelFileDescriptor and CancellationSignal (Mono.Android): what can be
// put in an intent, an open file handed between the app and the system, and a cancel flag the system sets.
namespace Android.OS
{
    public interface IParcelable
    {
    }

    public class ParcelFileDescriptor : Java.Lang.Object
    {
        internal ParcelFileDescriptor(string path)
        {
            FileDescriptor = new Java.IO.FileDescriptor(path);
        }

        public Java.IO.FileDescriptor FileDescriptor { get; }
    }

    public sealed class CancellationSignal : Java.Lang.Object
    {
        public bool IsCanceled { get; internal set; }
    }
}
