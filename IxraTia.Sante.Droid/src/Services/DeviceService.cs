/*
 * Lets shared code close the Android app; the Dependency attribute registers this class so
 * DependencyService can resolve it.
 */
using Android.App;
using IxraTia.Sante.Droid.Services;
using Plugin.CurrentActivity;
using Xamarin.Forms;

[assembly: Dependency(typeof(DeviceService))]

namespace IxraTia.Sante.Droid.Services
{
    public class DeviceService : IxraTia.Sante.Services.Interfaces.IDeviceService
    {
        /// <summary>
        /// The close app.
        /// </summary>
        public void CloseApp()
        {
            Activity activity = CrossCurrentActivity.Current.Activity;
            // FinishAffinity finishes this activity and those below it in the task that share its
            // affinity.
            activity.FinishAffinity();
        }
    }
}
