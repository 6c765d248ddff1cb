/*
 * Builds a map pin for a health partner, carrying the partner and flags the map view reads. One
 * constructor takes explicit coordinates and display strings. It removes "<small>" tags on every
 * platform except Android. The other takes coordinates and the name from the partner itself, with
 * no tag removal. Both constructors turn line breaks into "<br/>" for the pin's Address, and both
 * use the partner's IDPS as the MarkerId.
 */
using IxraTia.Sante.Commons;
using IxraTia.Sante.Models;
using System;
using Xamarin.Essentials;
using Xamarin.Forms.Maps;

namespace IxraTia.Sante.ViewModels.Wrappers
{
    /// <summary>
    /// Inherits Pin, so Position, Label, Address and MarkerId are the map pin's own properties.
    /// </summary>
    public class GeolocalizationWrapper : Pin
    {
        #region Constructor

        public GeolocalizationWrapper()
        {
        }

        public GeolocalizationWrapper(HealthPartner partner, double latitude, double longitude, string name, string specialityAndNetwork, string address, bool isNetwork, bool isDetailsAvailable)
        {
            Position = new Xamarin.Forms.Maps.Position(latitude, longitude);
            IsNetwork = isNetwork;
            IsDetailsAvailable = isDetailsAvailable;
            Label = name;
            // Example: specialityAndNetwork "Spec\n<small>Net</small>" with address "A" gives
            // "Spec<br/><small>Net</small><br/>A" on Android. On other platforms it gives
            // "Spec<br/>Net<br/>A".
            Address = (DeviceInfo.Platform == DevicePlatform.Android ? specialityAndNetwork + "\n" + address : specialityAndNetwork.Replace("<small>", "").Replace("</small>", "") + "\n" + address).Replace("\n", "<br/>");
            Partner = partner;
            // The same Android-only rule applies here, without the line-break conversion.
            SpecialityAndNetwork = DeviceInfo.Platform == DevicePlatform.Android ? specialityAndNetwork : specialityAndNetwork.Replace("<small>", "").Replace("</small>", "");

            // partner is first dereferenced here, so a null partner throws at this line.
            MarkerId = partner.IDPS;
        }

        public GeolocalizationWrapper(HealthPartner partner, string specialityAndNetwork, bool isNetwork, bool isDetailsAvailable)
        {
            // If the location is missing or either coordinate is empty, the pin keeps its default
            // position. Text that is not a number makes double.Parse throw.
            if (partner.Localisation != null && !string.IsNullOrEmpty(partner.Localisation.Latitude) && !string.IsNullOrEmpty(partner.Localisation.Longitude))
            {
                // The coordinates come with a dot as decimal separator, whatever the device's culture.
                Position = new Xamarin.Forms.Maps.Position(double.Parse(partner.Localisation.Latitude, System.Globalization.CultureInfo.InvariantCulture), double.Parse(partner.Localisation.Longitude, System.Globalization.CultureInfo.InvariantCulture));
            }

            IsNetwork = isNetwork;
            IsDetailsAvailable = isDetailsAvailable;
            // The label is the partner's FullName.
            Label = partner.FullName;
            // A partner with no location has no address line.
            Address = (specialityAndNetwork + "\n" + partner.Localisation?.FullAddress).Replace("\n", "<br/>");
            Partner = partner;
            SpecialityAndNetwork = specialityAndNetwork;

            // The marker id lets a tapped pin be matched back to its partner.
            MarkerId = partner.IDPS;
        }

        #endregion

        #region Model

        public bool IsNetwork { get; set; }

        public bool IsDetailsAvailable { get; set; }

        public HealthPartner Partner { get; set; }

        public string SpecialityAndNetwork { get; set; }

        #endregion

    }
}
