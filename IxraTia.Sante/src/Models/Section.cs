using IxraTia.Sante.Commons;

using PageUpX.Core.Entities;

using SQLite;

using System.Globalization;

namespace IxraTia.Sante.Models
{
	/// <summary>
	/// Section 
	/// </summary>
	public class Section : IPuxEntity
	{
		public Section() { }
		/// <summary>
		/// Id is supplied by the caller; a repeated Id breaks the primary key on insert.
		/// </summary>
		public Section(long id, string text, string cultureInfo, int isSanteApp)
		{
			Id = id;
			Text = text;
			CultureInfo = cultureInfo;
			IsSanteApp = isSanteApp;
		}

		/// <summary>
		/// Identifiant de la section
		/// </summary>
		[PrimaryKey]
		public long Id { get; set; }

		/// <summary>
		/// Le titre de la section
		/// </summary>
		public string Text { get; set; }

		/// <summary>
		/// Clé de la langue
		/// </summary>
		public string CultureInfo { get; set; }

		/// <summary>
		/// détermine si la section est affichée sur l'application santé 
		/// </summary>
		public int IsSanteApp { get; set; }
		/// <summary>
		/// Définit si la section est affichée sur l'application santé
		/// </summary>
		[Ignore]
		public bool IsSante
		{
			// Only exactly 1 is true; any other stored value reads as false.
			get => IsSanteApp == 1;
		}
	}
}
