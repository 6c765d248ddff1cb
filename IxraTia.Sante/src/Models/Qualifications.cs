/*
 * Holds a partner's degree title and year, both as strings, and the ListeSpecialites entries.
 * Those entries are read through SingleOrArrayConverter into Speciality objects holding one name
 * each.
 */
using IxraTia.Sante.Helpers;

using Newtonsoft.Json;

using System.Collections.Generic;

namespace IxraTia.Sante.Models
{
	public class Qualifications
	{
		[JsonProperty("IntituleDiplome")]
		public string DegreeName { get; set; }

		[JsonProperty("AnneeDiplome")]
		public string DegreeYear { get; set; }

		[JsonProperty("ListeSpecialites")]
		[JsonConverter(typeof(SingleOrArrayConverter<Speciality>))]
		public List<Speciality> Specialities { get; set; }
	}

	public class Speciality
	{
		[JsonProperty("Specialite")]
		public string Name { get; set; }
	}
}
