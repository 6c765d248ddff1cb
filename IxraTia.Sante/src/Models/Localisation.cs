/*
 * Holds a partner's coordinates, kept as strings, and up to three address lines with zip and city.
 */
using IxraTia.Sante.Helpers;

using Newtonsoft.Json;

namespace IxraTia.Sante.Models
{
	public class Localisation
	{
		[JsonProperty("Longitude")]
		public string Longitude { get; set; }

		[JsonProperty("Latitude")]
		public string Latitude { get; set; }

		[JsonProperty("AdresseLigne1")]
		public string First { get; set; }

		[JsonProperty("AdresseLigne2")]
		public string Second { get; set; }

		[JsonProperty("AdresseLigne3")]
		public string Third { get; set; }

		[JsonProperty("CodePostal")]
		public string Zip { get; set; }

		[JsonProperty("Ville")]
		public string City { get; set; }

		public override string ToString()
		{
			// This short one-line form uses only the first line: First "2 RUE", Zip "69001" and
			// City "LYON" give "2 RUE, 69001 LYON".
			return First + ", " + Zip + " " + City;
		}

		#region PerformanceProperty

		[JsonIgnore]
		public string FullAddress
		{
			// Unlike ToString, this skips blank lines and recases them with CamelCase, while City
			// is left as received.
			get => (string.IsNullOrWhiteSpace(First) ? "" : StringHelper.CamelCase(First) + "\n") +
				(string.IsNullOrWhiteSpace(Second) ? "" : StringHelper.CamelCase(Second) + "\n") +
				(string.IsNullOrWhiteSpace(Third) ? "" : StringHelper.CamelCase(Third) + "\n") + Zip + " " + City;
		} 
		#endregion
	}

}
