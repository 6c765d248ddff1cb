/*
 * Holds a partner's optical services. These flags and the frame count are not nullable, so missing
 * values read as false and 0.
 */
using Newtonsoft.Json;

namespace IxraTia.Sante.Models
{
	public class Optic
	{
		[JsonProperty("EspaceDedieExamensVue")]
		public bool IsEyeExam { get; set; }

		[JsonProperty("NbMontures")]
		public int GlassesCount { get; set; }

		[JsonProperty("AdaptationLentille")]
		public bool LensAdaptation { get; set; }

		[JsonProperty("CompatibiliteBasseVision")]
		public bool IsLowVisionCompatible { get; set; }
	}
}
