// Stand-in for AndroidX.Core.Content.FileProvider (Xamarin.AndroidX.Core): the content address another app
// (e.g. the camera) is given for one of the app's files: content://<authority>/<path in the phone's storage>.
using Android.Content;

namespace AndroidX.Core.Content
{
    public class FileProvider
    {
        public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file) =>
            Android.Net.Uri.Parse("content://" + authority + "/" + System.IO.Path.GetRelativePath(Xamarin.Essentials.StandInDevice.DataDirectory, file.AbsolutePath).Replace('\\', '/'));
    }
}
