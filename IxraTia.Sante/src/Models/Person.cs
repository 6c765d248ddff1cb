/*
 * Maps the member profile from JSON: civility, names, birth date, language code, Address,
 * RibListe, EmailAlert and Dematerialisation blocks. It also builds a FullName for display.
 */
using IxraTia.Sante.DTOs;
using IxraTia.Sante.Helpers;

using Newtonsoft.Json;

using System;

namespace IxraTia.Sante.Models
{
	public class Person
	{

		#region JSON_PROPERTY

		[JsonProperty("LibCivilite")]
		public string Civility { get; set; }
		[JsonProperty("Nom")]
		public string LastName { get; set; }
		[JsonProperty("Prenom")]
		public string FirstName { get; set; }

		[JsonProperty("DateNaissance")]
		public DateTime? Birthday { get; set; }

		[JsonProperty("CodeLangue")]
		public string Language { get; set; }

		[JsonProperty("Adresse")]	
		public Address Address { get; set; }

		[JsonProperty("RibListe")]
		public RIBList RIBs { get; set; }

		[JsonProperty("AlerteMail")]
		public EmailAlert EmailAlert { get; set; }

		[JsonProperty("Dematerialisation")]
		public Dematerialisation Dematerialisation { get; set; }

		#endregion

		#region PerformanceProperty

		[JsonIgnore]
		public string FullName
		{
			// The first name is recased and the last name uppercased, so FirstName "ANA" and
			// LastName "ruiz" give "Ana RUIZ". A null or empty LastName adds nothing after the
			// space.
			get => StringHelper.CamelCase(FirstName) + " " + (string.IsNullOrEmpty(LastName) ? string.Empty : LastName.ToUpper());
		}
		#endregion
	}
}
