// Stand-in for Android.App.AlertDialog and its Builder (Mono.Android): a dialog with a list of items, shown on
// the stand-in phone's screen; tapping an item closes it and calls the click handler, the back key cancels it.
using System;
using Android.Content;

namespace Android.App
{
    public class AlertDialog : Java.Lang.Object
    {
        private AlertDialog()
        {
        }

        public event EventHandler CancelEvent;

        public class Builder : Java.Lang.Object
        {
            private string[] _items;
            private EventHandler<DialogClickEventArgs> _handler;

            public Builder(Context context)
            {
            }

            public Builder SetItems(string[] items, EventHandler<DialogClickEventArgs> handler)
            {
                _items = items;
                _handler = handler;
                return this;
            }

            public AlertDialog Show()
            {
                var dialog = new AlertDialog();
                StandIn.Phone.Screen.Current.ShowItems(_items, which => _handler?.Invoke(dialog, new DialogClickEventArgs(which)), () => dialog.CancelEvent?.Invoke(dialog, EventArgs.Empty));
                return dialog;
            }
        }
    }

    /// <summary>An activity's result code (values as in Android).</summary>
    public enum Result
    {
        Canceled = 0,
        FirstUser = 1,
        Ok = -1,
    }
}
