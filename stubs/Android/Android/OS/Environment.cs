// Stand-in for Android.OS.Environment (Mono.Android): the phone's shared storage, a folder "sdcard" in the
// stand-in phone's data folder.
namespace Android.OS
{
    public static class Environment
    {
        public static string DirectoryDownloads => "Download";

        public static string DirectoryPictures => "Pictures";

        internal static string ExternalStorage => System.IO.Path.Combine(Xamarin.Essentials.StandInDevice.DataDirectory, "sdcard");

        public static Java.IO.File GetExternalStoragePublicDirectory(string type)
        {
            var folder = System.IO.Path.Combine(ExternalStorage, type);
            System.IO.Directory.CreateDirectory(folder);
            return new Java.IO.File(folder);
        }
    }
}
