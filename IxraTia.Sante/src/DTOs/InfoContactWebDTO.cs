/*
 * Reads the "ModificationPersonneResponse" JSON object into the Person it carries and a Statut.
 */
using IxraTia.Sante.DataTransferService;
using IxraTia.Sante.Models;
using Newtonsoft.Json;

namespace IxraTia.Sante.DTOs
{
    public class InfoContactWebDTO : DataTransferHandlerResult
    {
        [JsonProperty(PropertyName = "ModificationPersonneResponse")]
        public InfoContact Data { get; set; }
    }

    public class InfoContact
    {
        [JsonProperty(PropertyName = "Personne")]
        public Person Person { get; set; }
        [JsonProperty(PropertyName = "Statut")]
        public Statut Statut { get; set; }
    }
}
