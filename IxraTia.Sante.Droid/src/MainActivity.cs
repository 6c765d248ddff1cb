/*
 * Hosts the Xamarin.Forms app. OnCreate sets up the popup, Essentials and current-activity
 * plugins, then Forms, and then loads App. The activity also lets callers start another activity
 * and get its result back through a callback keyed by request code.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Plugin.CurrentActivity;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace IxraTia.Sante.Droid
{
    /// <summary>
    /// The listed configuration changes do not recreate the activity, so pending callbacks survive
    /// rotation.
    /// </summary>
    [Activity(Label = "Expat QUALAREL", Theme = "@style/MainTheme", MainLauncher = true, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.UiMode | ConfigChanges.ScreenLayout | ConfigChanges.SmallestScreenSize)]
    public class MainActivity : FormsAppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            Rg.Plugins.Popup.Popup.Init(this);
            Xamarin.Essentials.Platform.Init(this, savedInstanceState);
            CrossCurrentActivity.Current.Init(this, savedInstanceState);
            Forms.Init(this, savedInstanceState);
            // Needs Forms.Init to have run on the line above.
            LoadApplication(new App());
        }

        private readonly Dictionary<int, Action<int, Result, Intent>> _resultCallbacks = new Dictionary<int, Action<int, Result, Intent>>();

        /// <summary>
        /// Starts an activity for a result (the camera, the gallery, a file picker) and hands that result to the
        /// callback.
        /// </summary>
        public void StartActivity(Intent intent, int requestCode, Action<int, Result, Intent> resultCallback)
        {
            // Reusing a request code replaces the earlier callback.
            _resultCallbacks[requestCode] = resultCallback;
            StartActivityForResult(intent, requestCode);
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Remove returns the callback and drops it in one step, so each callback runs at most
            // once. A result whose code has no registered callback is ignored.
            if (_resultCallbacks.Remove(requestCode, out var resultCallback))
                resultCallback(requestCode, resultCode, data);
        }
    }
}
