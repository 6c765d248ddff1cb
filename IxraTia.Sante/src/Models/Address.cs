/*
 * Maps a postal address and its phone, mobile, fax and email from JSON with French field names,
 * and builds display strings from it. FullAddress joins the optional lines, zip, city and country,
 * recased by StringHelper.CamelCase. The Formatted properties pass each number through
 * StringHelper.TelephoneFormat. Every computed property is marked JsonIgnore.
 */
using IxraTia.Sante.Helpers;

using Newtonsoft.Json;

namespace IxraTia.Sante.Models
{
	public class Address
	{
		[JsonProperty("LigneAdresse1")]
		public string First { get; set; }
		[JsonProperty("LigneAdresse2")]
		public string Second { get; set; }
		[JsonProperty("LibPostal")]
		public string PostalLabel { get; set; }
		[JsonProperty("Destinataire")]
		public string Recipient { get; set; }
		[JsonProperty("ComplementAdresse")]
		public string Complement { get; set; }
		[JsonProperty("CodePostal")]
		public string Zip { get; set; }
		[JsonProperty("Ville")]
		public string City { get; set; }
		[JsonProperty("CodePays")]
		public string CountryCode { get; set; }
		[JsonProperty("LibPays")]
		public string CountryName { get; set; }
		[JsonProperty("Telephone")]
		public string Phone { get; set; }
		[JsonProperty("Portable")]
		public string Mobile { get; set; }
		[JsonProperty("Fax")]
		public string Fax { get; set; }
		[JsonProperty("Email")]
		public string Email { get; set; }

		[JsonIgnore]
		public string FullAddress
		{
			get
			{
				// Each optional line carries its own newline only when it is present, while zip
				// and city always share one line. First "CHEMIN", empty Second and Complement, Zip
				// "75001", City "PARIS" and CountryName "FRANCE" give "Chemin\n75001
				// Paris\nFrance".
				return string.Format("{0}" +
				                     "{1}" +
				                     "{2}" +
				                     "{3} " +
				                     "{4}\n" + 
				                     "{5}",

					string.IsNullOrEmpty(First) ? "" : StringHelper.CamelCase(First) + "\n",
					string.IsNullOrEmpty(Second) ? "" : StringHelper.CamelCase(Second) + "\n",
					string.IsNullOrEmpty(Complement) ? "" : StringHelper.CamelCase(Complement) + "\n",
					Zip,
					StringHelper.CamelCase(City),
					StringHelper.CamelCase(CountryName));
			}

		}

		[JsonIgnore]
		public string FormattedPhone
		{
			// TelephoneFormat removes dots and spaces out ten-character numbers: "01.23.45.67.89"
			// becomes "01 23 45 67 89".
			get => StringHelper.TelephoneFormat(Phone);
		}
		[JsonIgnore]
		public string FormattedMobile
		{
			get => StringHelper.TelephoneFormat(Mobile);
		}
		[JsonIgnore]
		public string FormattedFax
		{
			get => StringHelper.TelephoneFormat(Fax);
		}
	}


}
