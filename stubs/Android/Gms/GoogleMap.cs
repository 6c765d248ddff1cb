// Stand-in for Android.Gms.Maps (Xamarin.GooglePlayServices.Maps): the map view and the map in it with its
// markers, their click events and info window. The stand-in screen prints each marker (tap: the marker is
// clicked) and, under the marker whose info window is open, the window's contents (tap: the window is clicked).
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Gms.Maps.Model;
using StandIn.Phone;

namespace Android.Gms.Maps
{
    public interface IOnMapReadyCallback
    {
        void OnMapReady(GoogleMap googleMap);
    }

    public class MapView : Views.View
    {
        private readonly GoogleMap _map = new GoogleMap();

        public MapView(Context context) : base(context)
        {
        }

        /// <summary>Hands the map to the callback on the UI thread once it is ready.</summary>
        public void GetMapAsync(IOnMapReadyCallback callback)
        {
            // With no UI thread, the callback runs at once, inside this call. Google Play services
            // always calls OnMapReady later, on the main thread.
            if (UiThread.Current != null)
                UiThread.Current.Post(() => callback.OnMapReady(_map));
            else
                callback.OnMapReady(_map);
        }

        internal override void Print(ScreenWriter screen) => _map.Print(screen);
    }

    public sealed class GoogleMap : Java.Lang.Object
    {
        private readonly List<Marker> _markers = new List<Marker>();
        private IInfoWindowAdapter _adapter;

        internal GoogleMap()
        {
        }

        public UiSettings UiSettings { get; } = new UiSettings();

        internal Marker InfoWindowShown { get; set; }

        public event EventHandler<MarkerClickEventArgs> MarkerClick;

        public event EventHandler<InfoWindowClickEventArgs> InfoWindowClick;

        public Marker AddMarker(MarkerOptions options)
        {
            var marker = new Marker(this, options);
            _markers.Add(marker);
            return marker;
        }

        internal void Remove(Marker marker)
        {
            _markers.Remove(marker);
            if (InfoWindowShown == marker)
                InfoWindowShown = null;
        }

        public void Clear()
        {
            _markers.Clear();
            InfoWindowShown = null;
        }

        public void SetInfoWindowAdapter(IInfoWindowAdapter adapter) => _adapter = adapter;

        internal void Print(ScreenWriter screen)
        {
            foreach (var marker in _markers.ToArray())
            {
                screen.Item("(pin) " + marker.Title + " (" + marker.Position.Latitude + ", " + marker.Position.Longitude + ")", new ScreenItem { Tap = () => Click(marker) });
                if (marker != InfoWindowShown)
                    continue;
                var window = screen.Part();
                var contents = _adapter?.GetInfoWindow(marker) ?? _adapter?.GetInfoContents(marker);
                if (contents != null)
                    contents.Print(window);
                else
                {
                    window.Line(marker.Title);
                    window.Line(marker.Snippet);
                }
                window.Item("(info window)", new ScreenItem { Tap = () => InfoWindowClick?.Invoke(this, new InfoWindowClickEventArgs(marker)) });
                screen.Append(window, 4);
            }
        }

        /// <summary>A click on a marker: its handlers, else (not handled) the marker's info window opens.</summary>
        private void Click(Marker marker)
        {
            var args = new MarkerClickEventArgs(marker);
            MarkerClick?.Invoke(this, args);
            // An unhandled click only opens the info window here. The real map by default also
            // moves the camera to center on the marker.
            if (!args.Handled)
                marker.ShowInfoWindow();
        }

        public interface IInfoWindowAdapter
        {
            Views.View GetInfoContents(Marker marker);

            Views.View GetInfoWindow(Marker marker);
        }

        public class MarkerClickEventArgs : EventArgs
        {
            public MarkerClickEventArgs(Marker marker)
            {
                Marker = marker;
            }

            public bool Handled { get; set; }

            public Marker Marker { get; }
        }

        public class InfoWindowClickEventArgs : EventArgs
        {
            public InfoWindowClickEventArgs(Marker marker)
            {
                Marker = marker;
            }

            public Marker Marker { get; }
        }
    }

    public sealed class UiSettings : Java.Lang.Object
    {
        public bool ZoomControlsEnabled { get; set; } = true;
    }
}
