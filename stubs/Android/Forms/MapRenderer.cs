// Stand-in for Xamarin.Forms.Maps.Android.MapRenderer (Xamarin.Forms.Maps' Android platform): a MapView for the
// Map. Once the native map is ready (NativeMap) it adds a marker for each of the map's pins (CreateMarker makes
// its options) and keeps them in step as pins come and go; the stand-in screen prints the markers.
using System.Collections.Generic;
using System.Collections.Specialized;
using Android.Content;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Xamarin.Forms.Platform.Android;

namespace Xamarin.Forms.Maps.Android
{
    /// <summary>
    /// Only pins are handled here: Xamarin.Forms.Maps' renderer also applies the map's type,
    /// region, clicks and shapes, and sets each pin's MarkerId to its marker's id, which this stub
    /// never does.
    /// </summary>
    public class MapRenderer : ViewRenderer<Map, MapView>, IOnMapReadyCallback
    {
        private readonly Dictionary<Pin, Marker> _markers = new Dictionary<Pin, Marker>();

        protected GoogleMap NativeMap;

        public MapRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Map> e)
        {
            base.OnElementChanged(e);
            if (e.OldElement != null)
            {
                ((INotifyCollectionChanged)e.OldElement.Pins).CollectionChanged -= OnPinsChanged;
                NativeMap = null;
            }
            if (e.NewElement == null)
                return;
            if (Control == null)
                SetNativeControl(new MapView(Context));
            ((INotifyCollectionChanged)e.NewElement.Pins).CollectionChanged += OnPinsChanged;
            Control.GetMapAsync(this);
        }

        void IOnMapReadyCallback.OnMapReady(GoogleMap map)
        {
            NativeMap = map;
            OnMapReady(map);
            RemovePins(new List<Pin>(_markers.Keys));
            AddPins(Element.Pins);
        }

        protected virtual void OnMapReady(GoogleMap map)
        {
        }

        protected virtual MarkerOptions CreateMarker(Pin pin) =>
            new MarkerOptions().SetPosition(new LatLng(pin.Position.Latitude, pin.Position.Longitude)).SetTitle(pin.Label).SetSnippet(pin.Address);

        private void OnPinsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (NativeMap == null)
                return;
            RemovePins(e.Action == NotifyCollectionChangedAction.Reset ? new List<Pin>(_markers.Keys) : e.OldItems ?? new List<Pin>());
            AddPins(e.Action == NotifyCollectionChangedAction.Reset ? Element.Pins : e.NewItems ?? new List<Pin>());
        }

        private void AddPins(System.Collections.IEnumerable pins)
        {
            foreach (Pin pin in pins)
                _markers[pin] = NativeMap.AddMarker(CreateMarker(pin));
        }

        private void RemovePins(System.Collections.IEnumerable pins)
        {
            foreach (Pin pin in pins)
                if (_markers.Remove(pin, out var marker))
                    marker.Remove();
        }
    }
}
