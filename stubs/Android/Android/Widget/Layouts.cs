// Stand-in for Android.Widget.FrameLayout and LinearLayout (Mono.Android): view groups; the screen prints
// their children one under the other.
using Android.Content;

namespace Android.Widget
{
    public class FrameLayout : Views.ViewGroup
    {
        public FrameLayout(Context context) : base(context)
        {
        }
    }

    public class LinearLayout : Views.ViewGroup
    {
        public LinearLayout(Context context) : base(context)
        {
        }
    }
}
