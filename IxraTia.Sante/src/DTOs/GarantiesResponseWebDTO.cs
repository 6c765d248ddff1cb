/*
 * Maps the JSON under "RechercheGarantieResponse" to a file content string kept in Base64File,
 * plus a type string nested one level deeper under "Garanties".
 */
using IxraTia.Sante.DataTransferService;
using Newtonsoft.Json;

namespace IxraTia.Sante.DTOs
{
    public class GarantiesResponseWebDTO : DataTransferHandlerResult
    {
        [JsonProperty(PropertyName = "RechercheGarantieResponse")]
        public GarantiesWebDTO GarantiesWebDTO { get; set; }
    }

    public class GarantiesWebDTO
    {
        /// <summary>
        /// Kept as the string received; nothing here decodes it.
        /// </summary>
        [JsonProperty(PropertyName = "ContenuFichier")]
        public string Base64File { get; set; }

        [JsonProperty(PropertyName = "Garanties")]
        public Garanties Garanties { get; set; }
    }

    public class Garanties
    {
        [JsonProperty(PropertyName = "TypeFichier")]
        public string FileType { get; set; }
    }
}
