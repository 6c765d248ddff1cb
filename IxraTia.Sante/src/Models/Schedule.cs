/*
 * Maps a partner's opening hours: a list of days with two time strings each, and a list of closing
 * days with morning and afternoon flags.
 */
using IxraTia.Sante.Helpers;

using Newtonsoft.Json;

using System.Collections.Generic;

namespace IxraTia.Sante.Models
{
	public class Schedule
	{
		[JsonProperty("ListeHorairesAvecInterruptions")]
		public InterruptedTimes Times { get; set; }

		[JsonProperty("ListeJoursFermeture")]
		public ClosingDays ClosingDays { get; set; }
	}

	/// <summary>
	/// Unlike InterruptedTimes, JourneeFermeture has no SingleOrArrayConverter attribute, so it is
	/// read with the default list handling.
	/// </summary>
	public class ClosingDays
	{
		[JsonProperty("JourneeFermeture")]
		public List<ClosingDay> Days { get; set; }
	}
	public class ClosingDay
	{
		[JsonProperty("Jour")]
		public string Day { get; set; }

		/// <summary>
		/// This is null when the reply gives no morning value, which keeps it distinct from false.
		/// </summary>
		[JsonProperty("FermeMatin")]
		public bool? IsClosingMorning { get; set; }

		[JsonProperty("FermeApresMidi")]
		public bool? IsClosingAfternoon { get; set; }
	}

	public class InterruptedTimes
	{
		[JsonProperty("HorairesAvecInterruptions")]
		[JsonConverter(typeof(SingleOrArrayConverter<InterruptedTime>))]
		public List<InterruptedTime> Times { get; set; }
	}

	public class InterruptedTime
	{
		[JsonProperty("Jour")]
		public string Day { get; set; }

		[JsonProperty("Horaire1")]
		public string FirstTime { get; set; }

		[JsonProperty("Horaire2")]
		public string SecondTime { get; set; }
	}
}
