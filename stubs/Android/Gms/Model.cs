// Stand-in for Android.Gms.Maps.Model (Xamarin.GooglePlayServices.Maps): markers, their options, positions and
// icons.
using Android.Graphics;

namespace Android.Gms.Maps.Model
{
    public sealed class LatLng : Java.Lang.Object
    {
        public LatLng(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }

        public double Longitude { get; }
    }

    public sealed class BitmapDescriptor : Java.Lang.Object
    {
        internal BitmapDescriptor(Bitmap image)
        {
            Image = image;
        }

        internal Bitmap Image { get; }
    }

    public static class BitmapDescriptorFactory
    {
        public static BitmapDescriptor FromBitmap(Bitmap image) => new BitmapDescriptor(image);
    }

    public sealed class MarkerOptions : Java.Lang.Object
    {
        internal LatLng Position { get; private set; }
        internal string Title { get; private set; }
        internal string Snippet { get; private set; }
        internal BitmapDescriptor Icon { get; private set; }

        public MarkerOptions SetPosition(LatLng latlng)
        {
            Position = latlng;
            return this;
        }

        public MarkerOptions SetTitle(string title)
        {
            Title = title;
            return this;
        }

        public MarkerOptions SetSnippet(string snippet)
        {
            Snippet = snippet;
            return this;
        }

        public MarkerOptions SetIcon(BitmapDescriptor icon)
        {
            Icon = icon;
            return this;
        }
    }

    public sealed class Marker : Java.Lang.Object
    {
        private readonly GoogleMap _map;

        /// <summary>
        /// The options' icon is not kept, so the marker has no icon in this stub. A real marker is
        /// drawn with the icon it was given.
        /// </summary>
        internal Marker(GoogleMap map, MarkerOptions options)
        {
            _map = map;
            Position = options.Position;
            Title = options.Title;
            Snippet = options.Snippet;
        }

        public LatLng Position { get; }

        public string Title { get; }

        public string Snippet { get; }

        public void ShowInfoWindow() => _map.InfoWindowShown = this;

        public void Remove() => _map.Remove(this);
    }
}
