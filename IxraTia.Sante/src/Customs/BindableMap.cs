/*
 * Extends the Xamarin.Forms map with two bindable properties: one mirrors an ObservableCollection
 * of GeolocalizationWrapper items into the map's Pins, the other recenters the map on a Position.
 * Rebinding the collection rebuilds Pins from the new items. It also moves the CollectionChanged
 * handler, kept in _pinsChanged, from the old collection to the new one, so later changes reach
 * the map on the main thread.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using IxraTia.Sante.ViewModels.Wrappers;
using Xamarin.Forms;
using Xamarin.Forms.Maps;

namespace IxraTia.Sante.Customs
{
    public class BindableMap : Map
    {
        public BindableMap()
        {
        }

        /// <summary>
        /// The handler currently attached to the bound collection, kept so the next rebinding can
        /// detach it.
        /// </summary>
        private NotifyCollectionChangedEventHandler _pinsChanged;


        public static readonly BindableProperty MapPinsProperty =
            BindableProperty.Create(
            "Pins",
            typeof(ObservableCollection<GeolocalizationWrapper>),
            typeof(BindableMap),
            new ObservableCollection<GeolocalizationWrapper>(),
            BindingMode.OneWay,
            propertyChanged: (b, o, n) =>
            {
                var bindable = (BindableMap)b;

                // Pins from the previous collection are dropped first, so after a rebinding the
                // map shows only the new items.
                bindable.Pins.Clear();

                // A null binding is treated as an empty collection: the map ends up with no pins
                // and the code below still has an object to subscribe to.
                if (n == null)
                    n = new ObservableCollection<GeolocalizationWrapper>();

                var collection = ((ObservableCollection<GeolocalizationWrapper>)n);

                foreach (var pin in collection)
                {
                    bindable.Pins.Add(pin);
                }

                // The handler attached to an earlier collection is detached, so only the bound
                // collection changes this map's pins.
                if (o is ObservableCollection<GeolocalizationWrapper> old)
                    old.CollectionChanged -= bindable._pinsChanged;

                // Assigned only after the detach above, since until now the field still held the
                // delegate attached to the old collection.
                bindable._pinsChanged = (sender, eventArg) =>
                {
                    // Pin changes are queued to the main thread, so a collection changed on
                    // another thread still updates the map from the UI thread.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        switch (eventArg.Action)
                        {
                            case NotifyCollectionChangedAction.Add:
                            case NotifyCollectionChangedAction.Remove:
                            case NotifyCollectionChangedAction.Replace:
                                // Removal runs before adding, so a Replace of A by B takes A off
                                // the map and then appends B; new items go to the end of Pins, not
                                // to the event's index.
                                if (eventArg.OldItems != null)
                                {
                                    foreach (GeolocalizationWrapper item in eventArg.OldItems)
                                    {
                                        bindable.Pins.Remove(item);
                                    }
                                }
                                if (eventArg.NewItems != null)
                                {
                                    foreach (GeolocalizationWrapper item in eventArg.NewItems)
                                    {
                                        bindable.Pins.Add(item);
                                    }
                                }
                                break;

                            case NotifyCollectionChangedAction.Reset:
                                // ObservableCollection raises Reset on Clear, so clearing every
                                // pin matches the now empty collection.
                                bindable.Pins.Clear();
                                break;
                        }
                    });
                };
                collection.CollectionChanged += bindable._pinsChanged;
            });

        public static readonly BindableProperty MapPositionProperty =
            BindableProperty.Create(
            "MapPosition",
            typeof(Position),
            typeof(BindableMap),
            new Position(0, 0),
            BindingMode.OneWay,
            propertyChanged: (b, o, n) =>
             {
                 var bindable = (BindableMap)b;
                 // Each new Position recenters the map with a one-mile radius around it.
                 bindable.MoveToRegion(MapSpan.FromCenterAndRadius((Position)n, Distance.FromMiles(1)));
             }
    );

        public System.Collections.Generic.List<GeolocalizationWrapper> MapPins { get; set; }
        public Xamarin.Forms.Maps.Position MapPosition { get; set; }
    }
}
