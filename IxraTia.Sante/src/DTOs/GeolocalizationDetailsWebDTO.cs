/*
 * Unwraps the "GeolocalisationDetailsResponse" JSON object into one HealthPartner, read from its
 * "PS" key, and a Statut.
 */
using IxraTia.Sante.DataTransferService;
using IxraTia.Sante.Helpers;
using IxraTia.Sante.Models;
using Newtonsoft.Json;

namespace IxraTia.Sante.DTOs
{
    public class GeolocalizationDetailsWebDTO : DataTransferHandlerResult
    {
        [JsonProperty(PropertyName = "GeolocalisationDetailsResponse")]
        public GeolocalizationDetails Data { get; set; }
    }

    public class GeolocalizationDetails
    {
        [JsonProperty(PropertyName = "PS")]
        public HealthPartner Partner { get; set; }

        [JsonProperty(PropertyName = "Statut")]
        public Statut Statut { get; set; }
    }
}
