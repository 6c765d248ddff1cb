/*
 * Wraps the GenereReleveResponse payload: a generated file as its type string and raw bytes, which
 * Json.NET reads from a base64 string, plus a Statut.
 */
using IxraTia.Sante.DataTransferService;

using Newtonsoft.Json;

namespace IxraTia.Sante.Models
{
	public class StatementWebDTO : DataTransferHandlerResult
	{
		[JsonProperty("GenereReleveResponse")]
		public Statement Data { get; set; }
	}

	public class Statement
	{
		[JsonProperty("TypeFichier")]
		public string FileType { get; set; }

		[JsonProperty("ContenuFichier")]
		public byte[] Content { get; set; }

		[JsonProperty("statut")]
		public Statut Statut { get; set; }
	}
}
