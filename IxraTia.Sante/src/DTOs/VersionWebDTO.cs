/*
 * DataTransferHandlerResult subtype whose "VersionAutorisee" value is kept as a string, not a
 * bool, with the "MessagePersonalise" text beside it.
 */
using IxraTia.Sante.DataTransferService;
using Newtonsoft.Json;

namespace IxraTia.Sante.DTOs
{
    public class VersionWebDTO : DataTransferHandlerResult
    {
        [JsonProperty(PropertyName = "VersionAutorisee")]
        public string IsAuthorizedVersion { get; set; }

        [JsonProperty(PropertyName = "MessagePersonalise")]
        public string Message { get; set; }
    }
}
