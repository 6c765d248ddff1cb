/*
 * Renders the shared map element on Android as Google Maps markers, each with an icon chosen by
 * Constants.PraticianCode, plus a custom info window built from a layout, and hands driving
 * directions to an outside maps app. On each element change it keeps the forms map and its pins,
 * requests the native map, and resets the marker-to-pin record. OnMapReady then wires the click
 * handlers and installs this class as the info window adapter. MessagingCenter messages rebuild
 * the markers from Constants.Pins, open the info window of a given pin, or start navigation to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using IxraTia.Sante.Commons;
using IxraTia.Sante.Customs;
using IxraTia.Sante.Droid.Customs;
using IxraTia.Sante.Properties;
using IxraTia.Sante.ViewModels.Wrappers;
using Java.Lang;
using Plugin.CurrentActivity;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using Xamarin.Forms.Maps.Android;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(IxraTia.Sante.Customs.BindableMap), typeof(IxraTia.Sante.Droid.Customs.CustomMapRenderer))]
namespace IxraTia.Sante.Droid.Customs
{
    public class CustomMapRenderer : MapRenderer, GoogleMap.IInfoWindowAdapter
    {
        public CustomMapRenderer(Context context) : base(context)
        {
            // Unsubscribing first keeps one live handler. The subscriber key is the literal
            // string, so a renderer created later replaces the earlier one's subscription instead
            // of adding a second callback.
            Xamarin.Forms.MessagingCenter.Unsubscribe<string>("Pins", "Refresh");
            Xamarin.Forms.MessagingCenter.Subscribe<string>("Pins", "Refresh", sender =>
            {
                if (sender == "Pins")
                {
                    // Clears every native marker and their record, then rebuilds them from
                    // Constants.Pins (CreateMarker adds each marker). An empty or null list leaves
                    // the map empty.
                    NativeMap.Clear();
                    _markerPinDictionary.Clear();
                    if (Constants.Pins?.Any() == true)
                    {
                        foreach (var pin in Constants.Pins)
                        {
                            CreateMarker(pin);
                        }
                    }
                }
            });

            Xamarin.Forms.MessagingCenter.Unsubscribe<string, GeolocalizationWrapper>("InfoWindow", "Open");
            Xamarin.Forms.MessagingCenter.Subscribe<string, GeolocalizationWrapper>("InfoWindow", "Open", (sender, pin) =>
            {
                if (sender == "InfoWindow")
                {
                    // Compares each recorded pin with the given one using ==. First throws
                    // InvalidOperationException when no recorded marker matches, for example after
                    // the pins were rebuilt.
                    var kvp = _markerPinDictionary.First(x => x.Value == pin);
                    kvp.Key.ShowInfoWindow();
                }

            });

            Xamarin.Forms.MessagingCenter.Unsubscribe<string, GeolocalizationWrapper>("Navigate", "To");
            Xamarin.Forms.MessagingCenter.Subscribe<string, GeolocalizationWrapper>("Navigate", "To", (sender, pin) =>
            {
                if (sender == "Navigate")
                {
                    Navigate(pin);
                }
            });
        }
        /// <summary>
        /// Snapshot of the forms map's MapPins, taken on each element change; it is null when
        /// MapPins is null.
        /// </summary>
        private List<GeolocalizationWrapper> _customPins;

        /// <summary>
        /// Maps each native marker to the pin it was built from and is filled only in CreateMarker.
        /// It is recreated empty on every element change, including detach, and cleared on a pins
        /// refresh.
        /// </summary>
        private Dictionary<Marker, Pin> _markerPinDictionary;

        private BindableMap _formsMap;

        protected override void OnElementChanged(ElementChangedEventArgs<Map> e)
        {
            base.OnElementChanged(e);

            // Detaches the handlers that OnMapReady attached, so a reused renderer does not fire
            // them twice.
            if (e.OldElement != null)
            {
                NativeMap.MarkerClick -= NativeMap_MarkerClick;
                NativeMap.InfoWindowClick -= OnInfoWindowClick;
            }

            if (e.NewElement != null)
            {
                _formsMap = e.NewElement as BindableMap;
                _customPins = _formsMap.MapPins?.ToList();
                // Requests the native map asynchronously. OnMapReady runs later, so the handlers
                // and the adapter are not yet in place when this returns.
                Control.GetMapAsync(this);
            }
            _markerPinDictionary = new Dictionary<Marker, Pin>();
        }

        protected override void OnMapReady(GoogleMap map)
        {
            base.OnMapReady(map);
            NativeMap.MarkerClick += NativeMap_MarkerClick;
            NativeMap.InfoWindowClick += OnInfoWindowClick;
            // With this adapter set, GetInfoWindow returning null makes the map keep its default
            // frame and ask GetInfoContents for the body.
            NativeMap.SetInfoWindowAdapter(this);
            NativeMap.UiSettings.ZoomControlsEnabled = false;
        }

        void NativeMap_MarkerClick(object sender, GoogleMap.MarkerClickEventArgs e)
        {
            // Marking the click handled stops the map's default reaction of moving the camera and
            // showing the window. Only the info window opens, and the camera stays put.
            e.Handled = true;
            if (!object.Equals(e.Marker, null))
            {
                e.Marker.ShowInfoWindow();
            }
        }

        /// <summary>
        /// Adds the marker to the native map here so the returned Marker object can key the
        /// dictionary, and still returns the options to the caller. The icon is decoded again for
        /// each pin from the current practitioner code.
        /// </summary>
        protected override MarkerOptions CreateMarker(Pin pin)
        {
            var marker = new MarkerOptions();
            marker.SetPosition(new LatLng(pin.Position.Latitude, pin.Position.Longitude));
            marker.SetTitle(pin.Label);
            marker.SetSnippet(pin.Address);
            marker.SetIcon(GetIcon());

            _markerPinDictionary.Add(NativeMap.AddMarker(marker), pin);
            return marker;
        }

        void OnInfoWindowClick(object sender, GoogleMap.InfoWindowClickEventArgs e)
        {
            // Resolves the tapped marker by position, stores the result for the details page (it
            // can be null), and announces it.
            Constants.Partner = GetCustomPin(e.Marker);
            Xamarin.Forms.MessagingCenter.Send<string>("ShowDetails", "Partner");
        }

        /// <summary>
        /// Builds the info window body from the PartnerInfoWindow layout: the title in semibold,
        /// the snippet as HTML and the localized LblMore text. It throws when the marker's position
        /// matches no pin in Constants.Pins, and returns null when no inflater is available.
        /// </summary>
        public Android.Views.View GetInfoContents(Marker marker)
        {
            var localizedResources = new LocalizedResources(typeof(SanteResources), Constants.CultureInfo);
            var inflater = Android.App.Application.Context.GetSystemService(Context.LayoutInflaterService) as Android.Views.LayoutInflater;
            if (inflater != null)
            {
                var customPin = GetCustomPin(marker);
                if (customPin == null)
                {
                    throw new System.Exception("Custom pin not found");
                }

                var view = inflater.Inflate(Resource.Layout.PartnerInfoWindow, null);

                var tvName = view.FindViewById<TextView>(Resource.Id.tvName);
                var tvAddress = view.FindViewById<TextView>(Resource.Id.tvAddress);
                var tvMore = view.FindViewById<TextView>(Resource.Id.tvMore);

                if (tvName != null)
                {
                    tvName.Typeface = Typeface.CreateFromAsset(Context.Assets, "Raleway-SemiBold.ttf");
                    tvName.Text = marker.Title;
                }

                if (tvAddress != null)
                {
                    tvAddress.Typeface = Typeface.CreateFromAsset(Context.Assets, "Raleway-Regular.ttf");
                    if (Build.VERSION.SdkInt >= BuildVersionCodes.N)
                    {
                        // Newlines become <br/> because HTML parsing collapses them into spaces,
                        // so "A\nB" shows on two lines. API 24 and above use the flags overload,
                        // and older versions use the single-argument one.
                        tvAddress.SetText(Html.FromHtml(marker.Snippet.Replace("\n", "<br/>"), FromHtmlOptions.ModeLegacy), TextView.BufferType.Spannable);
                    }
                    else
                    {
                        tvAddress.SetText(Html.FromHtml(marker.Snippet.Replace("\n", "<br/>")), TextView.BufferType.Spannable);
                    }
                }

                tvMore.Text = localizedResources["LblMore"];
                tvMore.Typeface = Typeface.CreateFromAsset(Context.Assets, "Raleway-SemiBold.ttf");

                return view;
            }
            return null;
        }

        public Android.Views.View GetInfoWindow(Marker marker)
        {
            return null;
        }

        /// <summary>
        /// Picks the marker drawable from the practitioner code in Constants, scales it to 100 by
        /// 125 pixels with filtering, and recycles the decoded bitmap after scaling.
        /// </summary>
        BitmapDescriptor GetIcon()
        {
            Bitmap icon = null;
            switch (Constants.PraticianCode)
            {
                case "OPTI": icon = BitmapFactory.DecodeResource(Context.Resources, Resource.Drawable.opti); break;
                case "CHRF": icon = BitmapFactory.DecodeResource(Context.Resources, Resource.Drawable.chrf); break;
                case "DENT": icon = BitmapFactory.DecodeResource(Context.Resources, Resource.Drawable.dent); break;
                case "IMPL": icon = BitmapFactory.DecodeResource(Context.Resources, Resource.Drawable.impl); break;
                case "PHAR": icon = BitmapFactory.DecodeResource(Context.Resources, Resource.Drawable.phar); break;
                case "HOSP": icon = BitmapFactory.DecodeResource(Context.Resources, Resource.Drawable.hosp); break;
                case "AUDI": icon = BitmapFactory.DecodeResource(Context.Resources, Resource.Drawable.audi); break;
                case "AUXI": icon = BitmapFactory.DecodeResource(Context.Resources, Resource.Drawable.auxi); break;
                case "LABO": icon = BitmapFactory.DecodeResource(Context.Resources, Resource.Drawable.labo); break;
                case "RADL": icon = BitmapFactory.DecodeResource(Context.Resources, Resource.Drawable.radl); break;
                case "INFI": icon = BitmapFactory.DecodeResource(Context.Resources, Resource.Drawable.infi); break;
                case "KINE": icon = BitmapFactory.DecodeResource(Context.Resources, Resource.Drawable.kine); break;
                case "PSYC": icon = BitmapFactory.DecodeResource(Context.Resources, Resource.Drawable.psyc); break;
            }

            Bitmap scaledIcon = Bitmap.CreateScaledBitmap(icon, 100, 125, true);
            icon.Recycle();

            return BitmapDescriptorFactory.FromBitmap(scaledIcon);
        }

        /// <summary>
        /// Searches Constants.Pins in order for a pin at exactly the marker's latitude and
        /// longitude. If two pins share a position the first one wins, and no match gives null.
        /// </summary>
        GeolocalizationWrapper GetCustomPin(Marker annotation)
        {
            var position = new Position(annotation.Position.Latitude, annotation.Position.Longitude);
            foreach (var pin in Constants.Pins)
            {
                if (pin.Position == position)
                {
                    return pin;
                }
            }
            return null;
        }
        private void Navigate(Pin pin)
        {
            // ToString follows the current culture, so a comma decimal separator is turned into a
            // dot: 48,85 becomes 48.85. The start address is left empty, and the pin's coordinates
            // are the destination.
            var geoUri = Android.Net.Uri.Parse("http://maps.google.com/maps?" + "saddr=&" + "daddr=" + pin.Position.Latitude.ToString().Replace(",", ".") + "," + pin.Position.Longitude.ToString().Replace(",", "."));
            var mapIntent = new Intent(Intent.ActionView, geoUri);
            CrossCurrentActivity.Current.Activity.StartActivity(mapIntent);
        }
    }
}
