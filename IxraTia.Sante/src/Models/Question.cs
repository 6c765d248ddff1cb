using IxraTia.Sante.Commons;

using PageUpX.Core.Entities;

using SQLite;

using System.Globalization;

namespace IxraTia.Sante.Models
{
	/// <summary>
	/// Question
	/// </summary>
	public class Question : IPuxEntity
	{
		/// <summary>
		/// SQLite-net needs the parameterless constructor to build rows it reads.
		/// </summary>
		public Question() { }
		/// <summary>
		/// Argument order is text, frequent flag, culture, then app flag. Id is supplied by the
		/// caller, not generated.
		/// </summary>
		public Question(long id, long sectionId, string text, int isFrequentQuestion, string cultureInfo, int isSanteApp)
		{
			Id = id;
			SectionId = sectionId;
			Text = text;
			IsFrequentQuestion = isFrequentQuestion;
			IsSanteApp = isSanteApp;
			CultureInfo = cultureInfo;
		}

		/// <summary>
		/// Identifiant de la question
		/// </summary>
		[PrimaryKey]
		public long Id { get; set; }

		/// <summary>
		/// Identifiant de la section associée 
		/// </summary>
		public long SectionId { get; set; }

		/// <summary>
		/// Le texte de la question
		/// </summary>
		public string Text { get; set; }

		/// <summary>
		/// détermine si la question est fréquente
		/// </summary>
		public int IsFrequentQuestion { get; set; }

		/// <summary>
		/// détermine si la question est affichée sur l'application santé 
		/// </summary>
		public int IsSanteApp { get; set; }

		/// <summary>
		/// Clé de la langue
		/// </summary>
		public string CultureInfo { get; set; }

		/// <summary>
		/// Définit si la question est fréquente
		/// </summary>
		[Ignore]
		public bool IsFrequent
		{
			// Only exactly 1 is true; 0 and any other value read as false. Ignore keeps this
			// member out of the table.
			get => IsFrequentQuestion == 1;
		}

		/// <summary>
		/// Définit si la question est affichée sur l'application santé
		/// </summary>
		[Ignore]
		public bool IsSante
		{
			// Only exactly 1 is true; any other stored value reads as false.
			get => IsSanteApp == 1;
		}
	}
}
