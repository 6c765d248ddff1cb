/*
 * Maps the CreationCarteTPResponse reply: a holder list, which here holds a single Porteur object
 * rather than an array, and a Statut. Each Holder carries names, the card label, the attestation
 * state and optional start and end dates.
 */
using IxraTia.Sante.DataTransferService;

using Newtonsoft.Json;
using System;
namespace IxraTia.Sante.Models
{
	public class TPCardRequestWebDTO : DataTransferHandlerResult
	{
		[JsonProperty("CreationCarteTPResponse")]
		public TpCard Data { get; set; }
	}

	public class TpCard
	{
		[JsonProperty("PorteurListe")]
		public HolderList HolderList { get; set; }

		[JsonProperty("Statut")]
		public Statut Statut { get; set; }
	}

	public class HolderList
	{
		[JsonProperty("Porteur")]
		public Holder Holder { get; set; }

	}

	public class Holder
	{

		[JsonProperty("Nom")]
		public string LastName { get; set; }

		[JsonProperty("Prenom")]
		public string FirstName { get; set; }

		[JsonProperty("LibCarteTP")]
		public string Name { get; set; }

		[JsonProperty("LibEtatAttestation")]
		public string CertificateState { get; set; }

		/// <summary>
		/// This is nullable, so a missing date stays null instead of becoming DateTime.MinValue.
		/// </summary>
		[JsonProperty("DateDebutAttestations")]
		public DateTime? StartDate { get; set; }

		[JsonProperty("DateFinAttestation")]
		public DateTime? EndDate { get; set; }
	}
}
