/*
 * Wraps the ModificationDematResponse payload, which returns an EmailAlert and a Statut return
 * status for the request.
 */
using IxraTia.Sante.DataTransferService;
using IxraTia.Sante.DTOs;

using Newtonsoft.Json;
namespace IxraTia.Sante.Models
{
	public class EServicesWebDTO : DataTransferHandlerResult
	{
		[JsonProperty("ModificationDematResponse")]
		public EServices Data { get; set; }
	}

	public class EServices
	{
		[JsonProperty("AlerteMail")]
		public EmailAlert EmailAlert { get; set; }

		[JsonProperty("statut")]
		public Statut Statut { get; set; }
	}
}
