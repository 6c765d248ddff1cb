// Stand-in for Xam.Plugin.Geolocator: the stand-in phone's GPS, at Geolocator.DevicePosition. It has no
// geocoding service: a position gives back an address that holds only its coordinates, and an address
// text gives back no position.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Plugin.Geolocator.Abstractions;

namespace Plugin.Geolocator.Abstractions
{
    public class Position
    {
        public Position() { }

        public Position(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }

    public class Address
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public string Locality { get; set; }
        public string PostalCode { get; set; }
        public string Thoroughfare { get; set; }
        public string CountryName { get; set; }
    }

    public interface IGeolocator
    {
        bool IsGeolocationAvailable { get; }
        bool IsGeolocationEnabled { get; }
        Task<Position> GetPositionAsync(TimeSpan? timeout = null);
        Task<IEnumerable<Address>> GetAddressesForPositionAsync(Position position, string mapKey = null);
        Task<IEnumerable<Position>> GetPositionsForAddressAsync(string address, string mapKey = null);
    }
}

namespace Plugin.Geolocator
{
    public static class CrossGeolocator
    {
        public static IGeolocator Current { get; } = new Geolocator();
    }

    public class Geolocator : IGeolocator
    {
        /// <summary>Where the stand-in phone is; null when its GPS is off.</summary>
        public static Position DevicePosition { get; set; } = new Position(48.8566, 2.3522);

        /// <summary>
        /// Fixed at true in this stub, whereas the plugin reports whether the device actually has a
        /// location provider.
        /// </summary>
        public bool IsGeolocationAvailable => true;
        public bool IsGeolocationEnabled => DevicePosition != null;

        /// <summary>
        /// The timeout is ignored here and the position comes back at once; the plugin waits for a
        /// fix for up to that timeout.
        /// </summary>
        public Task<Position> GetPositionAsync(TimeSpan? timeout = null)
        {
            if (DevicePosition == null)
                throw new InvalidOperationException("Location is off.");
            return Task.FromResult(new Position(DevicePosition.Latitude, DevicePosition.Longitude));
        }

        public Task<IEnumerable<Address>> GetAddressesForPositionAsync(Position position, string mapKey = null)
        {
            return Task.FromResult<IEnumerable<Address>>(position == null ? new Address[0] : new[] { new Address { Latitude = position.Latitude, Longitude = position.Longitude } });

        }

        public Task<IEnumerable<Position>> GetPositionsForAddressAsync(string address, string mapKey = null)
        {
            return Task.FromResult<IEnumerable<Position>>(new Position[0]);
        }
    }
}
