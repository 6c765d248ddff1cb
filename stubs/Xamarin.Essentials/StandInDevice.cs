// Stand-in for the phone behind Xamarin.Essentials: its storage folder, installed app, network,
// permission answers and the outside apps (browser, dialer, mail, SMS, share sheet) that the app opens.
// The stand-in phone's screen prints what those apps show; tests read Shown.
using System;
using System.Collections.Generic;
using System.IO;

namespace Xamarin.Essentials
{
    public static class StandInDevice
    {
        private static string _dataDirectory;

        /// <summary>The folder that holds the installed app's data (preferences, files, cache).</summary>
        public static string DataDirectory
        {
            get => _dataDirectory ?? (_dataDirectory = Environment.GetEnvironmentVariable("STANDIN_DEVICE_DIR")
                ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".standin-phone"));
            set { _dataDirectory = value; Preferences.Reload(); SecureStorage.Reload(); Permissions.Forget(); }
        }

        public static string AppVersion { get; set; } = "1.0";
        public static string PackageName { get; set; } = "com.qualarel.openidpoc";
        public static string OsVersion { get; set; } = "11.0";
        public static NetworkAccess NetworkAccess { get; set; } = NetworkAccess.Internet;

        /// <summary>The answer the person gives to a permission request.</summary>
        public static PermissionStatus PermissionAnswer { get; set; } = PermissionStatus.Granted;

        /// <summary>What outside apps were opened, oldest first: (app, what it shows).</summary>
        public static List<KeyValuePair<string, string>> Shown { get; } = new List<KeyValuePair<string, string>>();

        public static event Action<string, string> Showing;

        public static void Show(string app, string text)
        {
            lock (Shown)
                Shown.Add(new KeyValuePair<string, string>(app, text));
            Showing?.Invoke(app, text);
        }

        internal static string Folder(string name)
        {
            var path = Path.Combine(DataDirectory, name);
            Directory.CreateDirectory(path);
            return path;
        }
    }
}
