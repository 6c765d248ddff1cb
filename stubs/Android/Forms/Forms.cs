// Stand-in for Xamarin.Forms.Forms of Xamarin.Forms' Android platform: Forms.Init sets Forms going on the
// UI thread of the stand-in phone (platform services, device info, renderers and dependencies of the loaded
// assemblies, the system styles).
using System;
using Android.Content;
using Android.OS;
using StandIn.Phone;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static bool IsInitialized { get; private set; }

        public static void Init(Context activity, Bundle bundle)
        {
            var ui = UiThread.Current ?? throw new InvalidOperationException("Forms.Init runs on the UI thread.");
            Device.PlatformServices = new AndroidPlatformServices(ui);
            Device.Info = new AndroidDeviceInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            Ticker.SetDefault(null);
            Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
            IsInitialized = true;
        }
    }
}
