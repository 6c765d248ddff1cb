/*
 * Maps one health professional from JSON: identity, phone, location, contact, qualifications,
 * opening hours, access flags and optical details. The nullable flags stay null when the reply
 * gives no value. The properties under PerformanceProperty derive display values from these
 * fields.
 */
using IxraTia.Sante.Helpers;

using Newtonsoft.Json;

using Xamarin.Forms;

namespace IxraTia.Sante.Models
{
	public class HealthPartner
	{
		[JsonProperty("PartenaireGeoloc")]
		public string NetworkName { get; set; }

		[JsonProperty("IDPS")]
		public string IDPS { get; set; }

		[JsonProperty("Nom")]
		public string LastName { get; set; }

		[JsonProperty("Prenom")]
		public string FirstName { get; set; }

		[JsonProperty("RaisonSociale")]
		public string SocialReason { get; set; }

		[JsonProperty("Enseigne")]
		public string CompanyName { get; set; }

		[JsonProperty("Telephone")]
		public string Phone { get; set; }

		[JsonProperty("Localisation")]
		public Localisation Localisation { get; set; }

		[JsonProperty("Details")]
		public string Details { get; set; }

		[JsonProperty("Contact")]
		public Contact Contact { get; set; }

		[JsonProperty("Qualifications")]
		public Qualifications Qualifications { get; set; }

		[JsonProperty("Horaires")]
		public Schedule Schedule { get; set; }

		[JsonProperty("GratuiteParking")]
		public bool? IsParkingFree { get; set; }

		[JsonProperty("Mobilite")]
		public bool? IsMobilityAccess { get; set; }

		[JsonProperty("EspaceEnfant")]
		public bool? IsChildSpace { get; set; }

		[JsonProperty("Optique")]
		public Optic Optic { get; set; }


#region PerformanceProperty
		public string FullName
		{
			get
			{
				var fullname = LastName + " " + FirstName;
				// Removing spaces makes missing first and last names count as empty: null LastName
				// and FirstName give " ", so the method falls back to SocialReason.
				if (string.IsNullOrEmpty(fullname.Replace(" ", "")))
					fullname = SocialReason;

				return fullname;
			}
		}
		public string FormattedPhone
		{
			get => StringHelper.TelephoneFormat(Phone);
		}
		public string Email
		{
			// The null-conditional returns null when no Contact object was received, and WebSite
			// does the same.
			get => Contact?.Mail;
		}
		public string WebSite
		{
			get => Contact?.SiteWebUrl;
		}
		#endregion
	}
}
