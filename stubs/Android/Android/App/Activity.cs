// Stand-in for Android.App.Activity (Mono.Android): the lifecycle callbacks the system calls, the back key,
// finishing, its layout inflater and activities started for a result. The stand-in phone
// (StandIn.Phone.Screen) plays the system's part on its UI thread.
using System;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.App
{
    public class Activity : Context
    {
        public bool IsFinishing { get; private set; }

        /// <summary>The intent that started the activity.</summary>
        public Intent Intent { get; internal set; }

        /// <summary>Raised when the activity asks to be finished; the system then pauses, stops and destroys it.</summary>
        internal event Action Finishing;

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnResume()
        {
        }

        protected virtual void OnPause()
        {
        }

        protected virtual void OnStop()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        /// <summary>The back key when nothing in the activity takes it: the activity is finished.</summary>
        public virtual void OnBackPressed()
        {
            Finish();
        }

        public virtual void Finish()
        {
            if (IsFinishing)
                return;
            IsFinishing = true;
            Finishing?.Invoke();
        }

        /// <summary>Finishes this activity and the ones below it in the task; the app has only this one.</summary>
        public void FinishAffinity()
        {
            Finish();
        }

        public LayoutInflater LayoutInflater => new LayoutInflater(this);

        /// <summary>Asks the system to start the intent; its answer would come back through OnActivityResult.</summary>
        public void StartActivityForResult(Intent intent, int requestCode)
        {
            StartActivity(intent);
        }

        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
        }

        internal void PerformCreate(Bundle savedInstanceState) => OnCreate(savedInstanceState);
        internal void PerformStart() => OnStart();
        internal void PerformResume() => OnResume();
        internal void PerformPause() => OnPause();
        internal void PerformStop() => OnStop();
        internal void PerformDestroy() => OnDestroy();
    }
}
