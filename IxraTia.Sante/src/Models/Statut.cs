/*
 * Return status used by the web replies here: return code and message, treatment indicator, and
 * separate error code and message, all as strings.
 */
using Newtonsoft.Json;


namespace IxraTia.Sante.Models
{
	public class Statut
	{
		[JsonProperty("CodeRetour")]
		public string Code{ get; set; }

		[JsonProperty("MsgRetour")]
		public string Message { get; set; }

		[JsonProperty("IndicateurTRT")]
		public string TreatmentIndicator { get; set; }

		[JsonProperty("CodeErreur")]
		public string CodeErreur { get; set; }

		[JsonProperty("MessageErreur")]
		public string MessageErreur { get; set; }
	}
}
