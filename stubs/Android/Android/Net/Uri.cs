// Stand-in for Android.Net.Uri (Mono.Android): an address as the app hands it to the system.
namespace Android.Net
{
    public class Uri : Java.Lang.Object, Android.OS.IParcelable
    {
        private readonly string _text;

        private Uri(string text)
        {
            _text = text;
        }

        public static Uri Parse(string uriString) => new Uri(uriString);

        public string Scheme
        {
            get
            {
                var colon = _text.IndexOf(':');
                return colon < 0 ? null : _text.Substring(0, colon);
            }
        }

        public override string ToString() => _text;
    }
}
