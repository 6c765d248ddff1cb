// Stand-in for Android.Provider.MediaStore (Mono.Android): the media collections of the phone's shared storage
// (each a folder under sdcard/ in the phone's data folder), their columns and the camera's intent.
namespace Android.Provider
{
    public static class MediaStore
    {
        public const string ActionImageCapture = "android.media.action.IMAGE_CAPTURE";
        public const string ExtraOutput = "output";

        /// <summary>The folder of shared storage that holds a collection's files; null for another address.</summary>
        internal static Java.IO.File FolderOf(Android.Net.Uri collection)
        {
            if (collection.ToString() == Downloads.ExternalContentUri.ToString())
                return OS.Environment.GetExternalStoragePublicDirectory(OS.Environment.DirectoryDownloads);
            if (collection.ToString() == Images.Media.ExternalContentUri.ToString())
                return OS.Environment.GetExternalStoragePublicDirectory(OS.Environment.DirectoryPictures);
            return null;
        }

        public static class Images
        {
            public static class Media
            {
                public static Android.Net.Uri ExternalContentUri { get; } = Android.Net.Uri.Parse("content://media/external/images/media");
            }
        }

        public static class Downloads
        {
            public static Android.Net.Uri ExternalContentUri { get; } = Android.Net.Uri.Parse("content://media/external/downloads");
        }

        public static class MediaColumns
        {
            public const string DisplayName = "_display_name";
            public const string MimeType = "mime_type";
            public const string Size = "_size";
            public const string Title = "title";
        }
    }
}
