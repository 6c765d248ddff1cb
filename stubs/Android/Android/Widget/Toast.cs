// Stand-in for Android.Widget.Toast (Mono.Android): a short message the system shows over the app; the
// stand-in phone shows it under the page.
using Android.Content;

namespace Android.Widget
{
    public enum ToastLength
    {
        Short = 0,
        Long = 1,
    }

    public class Toast : Java.Lang.Object
    {
        private readonly string _text;

        private Toast(string text)
        {
            _text = text;
        }

        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);

        public void Show() => Xamarin.Essentials.StandInDevice.Show("Toast", _text);
    }
}
