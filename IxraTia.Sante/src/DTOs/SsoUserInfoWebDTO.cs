/*
 * Four strings read from the JSON keys Language, IpaasToken, objectId and email; unlike the other
 * reply types here, it does not derive from DataTransferHandlerResult.
 */
using Newtonsoft.Json;

namespace IxraTia.Sante.DTOs
{
    public class SsoUserInfoWebDTO
    {
        [JsonProperty(PropertyName = "Language")]
        public string Language { get; set; }

        [JsonProperty(PropertyName = "IpaasToken")]
        public string IpaasToken { get; set; }

        [JsonProperty(PropertyName = "objectId")]
        public string ObjectId { get; set; }

        [JsonProperty(PropertyName = "email")]
        public string Email { get; set; }
    }
}
