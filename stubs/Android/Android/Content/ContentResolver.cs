// Stand-in for Android.Content.ContentResolver and ContentValues (Mono.Android): the media store's rows. A row
// inserted into a media collection is a file in the phone's shared storage (its folder named by the
// collection, its name by DisplayName and MimeType), opened for writing by its content URI.
using System.Collections.Generic;
using System.IO;
using Android.Webkit;

namespace Android.Content
{
    public class ContentResolver : Java.Lang.Object
    {
        private static readonly Dictionary<string, string> Files = new Dictionary<string, string>();

        public Android.Net.Uri Insert(Android.Net.Uri url, ContentValues values)
        {
            var folder = Provider.MediaStore.FolderOf(url);
            if (folder == null)
                return null;
            values.Values.TryGetValue(Provider.MediaStore.MediaColumns.DisplayName, out var name);
            values.Values.TryGetValue(Provider.MediaStore.MediaColumns.MimeType, out var mime);
            var extension = MimeTypeMap.Singleton.GetExtensionFromMimeType(mime as string);
            var file = Path.Combine(folder.AbsolutePath, (name as string ?? "file") + (extension == null ? string.Empty : "." + extension));
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            lock (Files)
            {
                var uri = Android.Net.Uri.Parse(url + "/" + (Files.Count + 1));
                Files[uri.ToString()] = file;
                return uri;
            }
        }

        public Stream OpenOutputStream(Android.Net.Uri uri)
        {
            lock (Files)
                return Files.TryGetValue(uri.ToString(), out var file) ? new FileStream(file, FileMode.Create, FileAccess.Write) : throw new Java.IO.FileNotFoundException(uri.ToString());
        }
    }

    public class ContentValues : Java.Lang.Object
    {
        internal Dictionary<string, object> Values { get; } = new Dictionary<string, object>();

        public void Put(string key, string value) => Values[key] = value;

        public void Put(string key, long value) => Values[key] = value;
    }
}
