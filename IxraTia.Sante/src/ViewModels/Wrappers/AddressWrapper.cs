/*
 * Wraps a geocoded address and builds a one-line label in the form "street, locality, country".
 * The street part is left out when it is empty. FullAddress is computed on each read and does not
 * raise change notifications.
 */
using IxraTia.Sante.Commons;
using IxraTia.Sante.DTOs;
using Plugin.Geolocator.Abstractions;

namespace IxraTia.Sante.ViewModels.Wrappers
{
    public class AddressWrapper : BaseRaiseEvent
    {
        #region Constructor

        public AddressWrapper(Address address)
        {
            Address = address;
        }

        #endregion

        #region Notified properties

        public Address Address { get; set; }

        public string FullAddress
        {
            // Example: Thoroughfare "Street", Locality "City", CountryName "Country" gives
            // "Street, City, Country"; an empty Thoroughfare gives "City, Country". A null Address
            // throws here.
            get => ((!string.IsNullOrEmpty(Address.Thoroughfare) ? Address.Thoroughfare + ", " : "") +
                    Address.Locality + ", " + Address.CountryName);
        }

        #endregion

    }
}
