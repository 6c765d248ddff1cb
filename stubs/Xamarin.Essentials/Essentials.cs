// Stand-in for the Xamarin.Essentials device APIs that the app calls (called members only), backed by
// StandInDevice: preferences and secure storage persisted to files of the stand-in phone, its folders,
// app info, connectivity, permissions and the outside apps it opens.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Xamarin.Essentials
{
    internal class KeyValueFile
    {
        private readonly string _name;
        private Dictionary<string, string> _values;

        public KeyValueFile(string name) { _name = name; }

        private string Path => System.IO.Path.Combine(StandInDevice.Folder("shared_prefs"), _name);

        public void Reload() { lock (this) _values = null; }

        public string Get(string key)
        {
            lock (this)
            {
                Load();
                return _values.TryGetValue(key, out var v) ? v : null;
            }
        }

        public void Set(string key, string value)
        {
            lock (this)
            {
                Load();
                if (value == null) _values.Remove(key); else _values[key] = value;
                File.WriteAllText(Path, JsonConvert.SerializeObject(_values, Formatting.Indented));
            }
        }

        private void Load()
        {
            if (_values == null)
                _values = File.Exists(Path) ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(Path)) : new Dictionary<string, string>();
        }
    }

    public static class Preferences
    {
        private static readonly KeyValueFile Store = new KeyValueFile("preferences.json");

        internal static void Reload() => Store.Reload();

        public static string Get(string key, string defaultValue) => Store.Get(key) ?? defaultValue;

        public static bool Get(string key, bool defaultValue) => bool.TryParse(Store.Get(key), out var v) ? v : defaultValue;

        public static DateTime Get(string key, DateTime defaultValue) =>
            long.TryParse(Store.Get(key), out var v) ? DateTime.FromBinary(v) : defaultValue;

        public static void Set(string key, string value) => Store.Set(key, value);

        public static void Set(string key, bool value) => Store.Set(key, value.ToString(CultureInfo.InvariantCulture));

        public static void Set(string key, DateTime value) => Store.Set(key, value.ToBinary().ToString(CultureInfo.InvariantCulture));
    }

    public static class SecureStorage
    {
        private static readonly KeyValueFile Store = new KeyValueFile("keystore.json");

        internal static void Reload() => Store.Reload();

        public static Task<string> GetAsync(string key) => Task.FromResult(Store.Get(key));

        public static Task SetAsync(string key, string value)
        {
            Store.Set(key, value);
            return Task.CompletedTask;
        }
    }

    public static class FileSystem
    {
        public static string AppDataDirectory => StandInDevice.Folder("files");
        public static string CacheDirectory => StandInDevice.Folder("cache");
    }

    public static class AppInfo
    {
        public static string VersionString => StandInDevice.AppVersion;
        public static string PackageName => StandInDevice.PackageName;
    }

    public readonly struct DevicePlatform : IEquatable<DevicePlatform>
    {
        private readonly string _name;
        private DevicePlatform(string name) { _name = name; }

        public static DevicePlatform Android { get; } = new DevicePlatform("Android");
        public static DevicePlatform iOS { get; } = new DevicePlatform("iOS");

        public bool Equals(DevicePlatform other) => _name == other._name;
        public override bool Equals(object obj) => obj is DevicePlatform p && Equals(p);
        public override int GetHashCode() => _name?.GetHashCode() ?? 0;
        public override string ToString() => _name ?? string.Empty;
        public static bool operator ==(DevicePlatform left, DevicePlatform right) => left.Equals(right);
        public static bool operator !=(DevicePlatform left, DevicePlatform right) => !left.Equals(right);
    }

    public static class DeviceInfo
    {
        public static DevicePlatform Platform => DevicePlatform.Android;
        public static Version Version => new Version(StandInDevice.OsVersion);
    }

    public enum NetworkAccess { Unknown, None, Local, ConstrainedInternet, Internet }

    public static class Connectivity
    {
        public static NetworkAccess NetworkAccess => StandInDevice.NetworkAccess;
    }

    public enum PermissionStatus { Unknown, Denied, Disabled, Granted, Restricted }

    public static class Permissions
    {
        private static readonly Dictionary<Type, PermissionStatus> Answers = new Dictionary<Type, PermissionStatus>();

        public abstract class BasePermission { }
        public class Camera : BasePermission { }
        public class Microphone : BasePermission { }
        public class Photos : BasePermission { }
        public class StorageRead : BasePermission { }
        public class StorageWrite : BasePermission { }
        public class LocationWhenInUse : BasePermission { }

        public static Task<PermissionStatus> CheckStatusAsync<TPermission>() where TPermission : BasePermission, new()
        {
            lock (Answers)
                return Task.FromResult(Answers.TryGetValue(typeof(TPermission), out var s) ? s : PermissionStatus.Unknown);
        }

        /// <summary>The person answers the request with StandInDevice.PermissionAnswer; the answer is kept.</summary>
        public static Task<PermissionStatus> RequestAsync<TPermission>() where TPermission : BasePermission, new()
        {
            lock (Answers)
                Answers[typeof(TPermission)] = StandInDevice.PermissionAnswer;
            StandInDevice.Show("Permission", typeof(TPermission).Name + ": " + StandInDevice.PermissionAnswer);
            return Task.FromResult(StandInDevice.PermissionAnswer);
        }

        /// <summary>Another phone (a new data folder) has granted nothing yet.</summary>
        internal static void Forget()
        {
            lock (Answers)
                Answers.Clear();
        }
    }

    public enum BrowserLaunchMode { SystemPreferred, External }

    public enum BrowserTitleMode { Default, Show, Hide }

    public class BrowserLaunchOptions
    {
        public BrowserLaunchMode LaunchMode { get; set; }
        public BrowserTitleMode TitleMode { get; set; }
        public System.Drawing.Color? PreferredToolbarColor { get; set; }
        public System.Drawing.Color? PreferredControlColor { get; set; }
    }

    public static class Browser
    {
        public static Task<bool> OpenAsync(string uri, BrowserLaunchOptions options)
        {
            StandInDevice.Show("Browser", uri);
            return Task.FromResult(true);
        }
    }

    public static class Launcher
    {
        public static Task OpenAsync(string uri)
        {
            StandInDevice.Show("Launcher", uri);
            return Task.CompletedTask;
        }
    }

    public class EmailMessage
    {
        public string Subject { get; set; }
        public string Body { get; set; }
        public List<string> To { get; set; } = new List<string>();
    }

    public static class Email
    {
        public static Task ComposeAsync(EmailMessage message)
        {
            StandInDevice.Show("Email", "To: " + string.Join(", ", message?.To ?? new List<string>()) + "\nSubject: " + message?.Subject + "\n" + message?.Body);
            return Task.CompletedTask;
        }
    }

    public class SmsMessage
    {
        public SmsMessage(string body, IEnumerable<string> recipients)
        {
            Body = body;
            Recipients = recipients?.ToList() ?? new List<string>();
        }

        public string Body { get; set; }
        public List<string> Recipients { get; set; }
    }

    public static class Sms
    {
        public static Task ComposeAsync(SmsMessage message)
        {
            StandInDevice.Show("SMS", "To: " + string.Join(", ", message.Recipients) + "\n" + message.Body);
            return Task.CompletedTask;
        }
    }

    public static class PhoneDialer
    {
        public static void Open(string number) => StandInDevice.Show("Dialer", number);
    }

    public class ShareFile
    {
        public ShareFile(string fullPath) { FullPath = fullPath; }
        public string FullPath { get; }
    }

    public class ShareFileRequest
    {
        public string Title { get; set; }
        public ShareFile File { get; set; }
    }

    public static class Share
    {
        public static Task RequestAsync(ShareFileRequest request)
        {
            StandInDevice.Show("Share", request.Title + ": " + request.File?.FullPath);
            return Task.CompletedTask;
        }
    }
}
