// Stand-in for Xamarin.Forms.Platform.Android.FormsAppCompatActivity: the activity that hosts a Forms
// Application, passes the activity's lifecycle on to it and hands it the back key. Its pages are shown by
// the stand-in phone's screen (StandIn.Phone.Screen).
using System.Linq;
using Android.App;
using Rg.Plugins.Popup.Services;

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : Activity
    {
        private bool _started;

        /// <summary>The application this activity shows.</summary>
        internal Application FormsApplication { get; private set; }

        protected void LoadApplication(Application application)
        {
            FormsApplication = application;
            Application.SetCurrentApplication(application);
        }

        protected override void OnStart()
        {
            base.OnStart();
            if (_started)
                FormsApplication?.SendResume();
            else
                FormsApplication?.SendStart();
            _started = true;
        }

        protected override void OnStop()
        {
            FormsApplication?.SendSleep();
            base.OnStop();
        }

        /// <summary>
        /// The back key goes to the top Rg popup (which closes unless it takes the key, as Rg's
        /// Popup.SendBackPressed does), else closes an open flyout menu, else to the top modal page or the
        /// main page (a NavigationPage pops); when no page takes it, the activity finishes.
        /// </summary>
        public override void OnBackPressed()
        {
            var popups = PopupNavigation.Instance.PopupStack;
            if (popups.Count > 0)
            {
                var popup = popups[popups.Count - 1];
                if (!popup.SendBackButtonPressed())
                    PopupNavigation.Instance.RemovePageAsync(popup);
                return;
            }

            var page = FormsApplication?.NavigationProxy.ModalStack.LastOrDefault() ?? FormsApplication?.MainPage;
            if (page is FlyoutPage flyout && flyout.IsPresented)
            {
                flyout.IsPresented = false;
                return;
            }
            if (page == null || !page.SendBackButtonPressed())
                base.OnBackPressed();
        }
    }
}
