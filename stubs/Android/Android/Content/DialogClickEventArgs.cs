// Stand-in for Android.Content.DialogClickEventArgs (Mono.Android): which item of a dialog was tapped.
using System;

namespace Android.Content
{
    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which)
        {
            Which = which;
        }

        public int Which { get; }
    }
}
