using IxraTia.Sante.Commons;

using PageUpX.Core.Entities;

using SQLite;

using System.Globalization;

namespace IxraTia.Sante.Models
{
	/// <summary>
	/// Réponse d'une question
	/// </summary>
	public class Answer : IPuxEntity
	{
		/// <summary>
		/// SQLite-net needs the parameterless constructor to build rows it reads.
		/// </summary>
		public Answer() { }
		/// <summary>
		/// Id is a plain primary key, not auto-increment, so callers supply it. Inserting an
		/// existing Id breaks the key constraint.
		/// </summary>
		public Answer(long id, long questionId, string text, string cultureInfo, string link = null)
		{
			Id = id;
			QuestionId = questionId;
			Text = text;
			CultureInfo = cultureInfo;
			Link = link;
		}

		/// <summary>
		/// Identifiant de la réponse
		/// </summary>
		[PrimaryKey]
		public long Id { get; set; }

		/// <summary>
		/// Identifiant de la question associée 
		/// </summary>
		public long QuestionId { get; set; }

		/// <summary>
		/// Texte de l'aide
		/// </summary>
		public string Text { get; set; }

		/// <summary>
		/// Clé de la langue
		/// </summary>
		public string CultureInfo { get; set; }

		/// <summary>
		/// Lien cliquable
		/// </summary>
		public string Link { get; set; }
	}
}
