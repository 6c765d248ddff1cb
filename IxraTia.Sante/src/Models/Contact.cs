/*
 * Holds the mail address and website URL of a health partner.
 */
using Newtonsoft.Json;

namespace IxraTia.Sante.Models
{
	public class Contact
	{
		[JsonProperty("Mail")]
		public string Mail { get; set; }

		[JsonProperty("AdresseSiteWeb")]
		public string SiteWebUrl { get; set; }
	}
}
