/*
 * Holds one health partner under "PS" with its Statut return status.
 */
using Newtonsoft.Json;

namespace IxraTia.Sante.Models
{
	public class HealthPartnerDetails
	{
		[JsonProperty("PS")]
		public HealthPartner Partner { get; set; }

		[JsonProperty("Statut")]
		public Statut Statut { get; set; }
	}
}
