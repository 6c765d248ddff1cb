/*
 * Wraps the CreationCourrierResponse payload of a certificate request reply, which carries an
 * Address and a Statut return status.
 */
using IxraTia.Sante.DataTransferService;
using IxraTia.Sante.Helpers;

using Newtonsoft.Json;
namespace IxraTia.Sante.Models
{
	public class CertificateRequestWebDTO : DataTransferHandlerResult
	{
		[JsonProperty("CreationCourrierResponse")]
		public CertificateRequest Data { get; set; }
	}

	public class CertificateRequest
	{
		[JsonProperty("Adresse")]	
		public Address Address { get; set; }

		[JsonProperty("statut")]
		public Statut Statut { get; set; }
	}
}
