/*
 * DataTransferHandlerResult subtype whose only added field is the Statut object read from the
 * "Statut" JSON key.
 */
using IxraTia.Sante.DataTransferService;
using IxraTia.Sante.Models;
using Newtonsoft.Json;

namespace IxraTia.Sante.DTOs
{
    public class BaseStatusWebDTO : DataTransferHandlerResult
    {
        [JsonProperty(PropertyName = "Statut")]
        public Statut Statut { get; set; }
    }
}
