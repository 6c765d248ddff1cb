/*
 * Supplies localized strings to bindings through the indexer and switches culture at runtime. Each
 * instance subscribes to CultureChangedMessage with an empty message name, swaps the culture it
 * reads with, and raises PropertyChanged for "Item" so indexer bindings read their strings again.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Resources;
using Xamarin.Forms;

namespace IxraTia.Sante.Commons
{
    public class LocalizedResources : INotifyPropertyChanged
    {
        private const string DEFAULT_LANGUAGE = "en";
        private readonly ResourceManager ResourceManager;
        private CultureInfo CurrentCultureInfo;

        public string this[string key]
        {
            get
            {
                return ResourceManager.GetString(key, CurrentCultureInfo);

            }
        }

        /// <summary>
        /// With no language the culture falls back to "en"; an unknown culture name throws from the
        /// CultureInfo constructor.
        /// </summary>
        public LocalizedResources(Type resource, string language = null) : this(resource, new CultureInfo(language ?? DEFAULT_LANGUAGE))
        {
        }

        public LocalizedResources(Type resource, CultureInfo cultureInfo)
        {
            CurrentCultureInfo = cultureInfo;

            ResourceManager = new ResourceManager(resource);

            // Only messages sent with sender type object and an empty message name reach this
            // handler.
            MessagingCenter.Subscribe<object, CultureChangedMessage>(this, string.Empty, OnCultureChanged);
        }

        private void OnCultureChanged(object s, CultureChangedMessage ccm)
        {
            CurrentCultureInfo = ccm.NewCultureInfo;

            // "Item" is the name indexers use for change notification, so every indexer binding on
            // this instance refreshes.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Item"));
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }

    public class CultureChangedMessage
    {
        public CultureInfo NewCultureInfo { get; private set; }

        public CultureChangedMessage(string lngName) : this(new CultureInfo(lngName))
        {
        }

        public CultureChangedMessage(CultureInfo newCultureInfo)
        {
            NewCultureInfo = newCultureInfo;
        }
    }
}
