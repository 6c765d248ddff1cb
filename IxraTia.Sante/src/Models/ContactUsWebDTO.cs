/*
 * Wraps the RechercheContactResponse payload, whose Contact entry is read as an Address, together
 * with its Statut return status.
 */
using IxraTia.Sante.DataTransferService;

using Newtonsoft.Json;
namespace IxraTia.Sante.Models
{
	public class ContactUsWebDTO : DataTransferHandlerResult
	{
		[JsonProperty("RechercheContactResponse")]
		public ContactUs Data { get; set; }
	}

	public class ContactUs
	{
		[JsonProperty("Contact")]

		public Address Contact { get; set; }

		[JsonProperty("Statut")]
		public Statut Statut { get; set; }
	}
}
