// Stand-in for Xamarin.Forms' Android platform services (Device.PlatformServices, the animation ticker and
// Device.Info): work goes to the stand-in phone's one UI thread, sizes are Android's, the screen is a phone's.
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using StandIn.Phone;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    internal class AndroidPlatformServices : IPlatformServices
    {
        private static readonly HttpClient Http = new HttpClient();
        private readonly UiThread _ui;

        public AndroidPlatformServices(UiThread ui)
        {
            _ui = ui;
        }

        public bool IsInvokeRequired => !_ui.IsCurrent;

        /// <summary>
        /// Always Light here; Android's platform services follow the system's night mode.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public string RuntimePlatform => Device.Android;

        public void BeginInvokeOnMainThread(Action action) => _ui.Post(action);

        public Ticker CreateTicker() => new UiTicker(_ui);

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input)
        {
            using (var md5 = MD5.Create())
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));
        }

        /// <summary>Android's text sizes in sp.</summary>
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 14;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                case NamedSize.Body: return 16;
                case NamedSize.Caption: return 12;
                case NamedSize.Header: return 96;
                case NamedSize.Title: return 24;
                case NamedSize.Subtitle: return 16;
                default: return 14;
            }
        }

        public Color GetNamedColor(string name) => Color.Default;

        public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            var response = await Http.GetAsync(uri, cancellationToken).ConfigureAwait(false);
            return response.IsSuccessStatusCode ? await response.Content.ReadAsStreamAsync().ConfigureAwait(false) : null;
        }

        public IIsolatedStorageFile GetUserStoreForApplication() => new AppStorage();

        /// <summary>Device.OpenUri: the phone opens the link in its browser.</summary>
        public void OpenUriAction(Uri uri) => StandInDevice.Show("Browser", uri.ToString());

        public void StartTimer(TimeSpan interval, Func<bool> callback) => _ui.StartTimer(interval, callback);

        public void QuitApplication() => Xamarin.Essentials.Platform.CurrentActivity?.Finish();

        /// <summary>A text takes 8 units a character on a line of 20 units.</summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            // Android measures the native view; here only a Label's, Button's, Entry's or Editor's
            // text counts, so other views measure 0 by 20, and two lines of 2 and 3 characters
            // give 24 by 40.
            var text = (view as Label)?.Text ?? (view as Button)?.Text ?? (view as Entry)?.Text ?? (view as Editor)?.Text ?? string.Empty;
            var lines = text.Split('\n');
            var width = Math.Min(lines.Max(l => l.Length) * 8, double.IsInfinity(widthConstraint) ? double.MaxValue : widthConstraint);
            return new SizeRequest(new Size(width, 20 * lines.Length));
        }

        /// <summary>The app's own storage (Forms keeps its image cache there).</summary>
        private class AppStorage : IIsolatedStorageFile
        {
            private static string Full(string path) => Path.Combine(FileSystem.CacheDirectory, path);

            public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(Full(path)));

            public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));

            public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));

            public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Full(path))));

            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => OpenFileAsync(path, mode, access, FileShare.Read);

            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) =>
                Task.FromResult<Stream>(new FileStream(Full(path), mode, access, share));
        }
    }

    /// <summary>Forms' animation clock: a tick every 16 ms on the UI thread while animations run.</summary>
    internal class UiTicker : Ticker
    {
        private readonly UiThread _ui;
        private Timer _timer;

        public UiTicker(UiThread ui)
        {
            _ui = ui;
        }

        protected override void EnableTimer()
        {
            // A thread-pool timer posts each tick to the UI thread, where a busy thread lets ticks
            // queue up; Android's ticker follows the display's frames.
            _timer = new Timer(_ => _ui.Post(() => SendSignals()), null, 16, 16);
        }

        protected override void DisableTimer()
        {
            _timer?.Dispose();
            _timer = null;
        }
    }

    /// <summary>A phone screen of 411 x 731 units at 2.625 pixels a unit, held upright.</summary>
    internal class AndroidDeviceInfo : Xamarin.Forms.Internals.DeviceInfo
    {
        /// <summary>
        /// Fixed here, where Android reads the display: 411 x 731 units give 1078.875 x 1918.875
        /// pixels, and the orientation never changes.
        /// </summary>
        private const double Density = 2.625;

        public AndroidDeviceInfo()
        {
            CurrentOrientation = DeviceOrientation.Portrait;
        }

        public override Size PixelScreenSize => new Size(ScaledScreenSize.Width * Density, ScaledScreenSize.Height * Density);

        public override Size ScaledScreenSize => new Size(411, 731);

        public override double ScalingFactor => Density;
    }

    /// <summary>The system styles Device.Styles names, with Android's text sizes.</summary>
    internal class SystemResourcesProvider : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources()
        {
            var resources = new ResourceDictionary();
            // Each style sets only the font size; Android's provider reads sizes and colours from
            // the theme's text appearances.
            void Add(string key, NamedSize size) =>
                resources[key] = new Style(typeof(Label)) { Setters = { new Setter { Property = Label.FontSizeProperty, Value = Device.GetNamedSize(size, typeof(Label)) } } };
            Add(Device.Styles.TitleStyleKey, NamedSize.Title);
            Add(Device.Styles.SubtitleStyleKey, NamedSize.Subtitle);
            Add(Device.Styles.BodyStyleKey, NamedSize.Body);
            Add(Device.Styles.CaptionStyleKey, NamedSize.Caption);
            Add(Device.Styles.ListItemTextStyleKey, NamedSize.Default);
            Add(Device.Styles.ListItemDetailTextStyleKey, NamedSize.Small);
            return resources;
        }
    }
}
