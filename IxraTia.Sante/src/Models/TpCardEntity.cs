using IxraTia.Sante.Commons;

using PageUpX.Core.Entities;

using SQLite;

using System;

namespace IxraTia.Sante.Models
{
	/// <summary>
	/// Objet enregistré en base de données contenant les éléments nécessaires à l'affichage d'une carte
	/// </summary>
	public class TpCardEntity : IPuxEntity
	{
		/// <summary>
		/// Identifiant unique
		/// </summary>
		[PrimaryKey, AutoIncrement]
		public long Id { get; set; }

		/// <summary>
		/// Année de validité de la carte
		/// </summary>
		public int Year { get; set; }

		/// <summary>
		/// Identifiant unique de la carte
		/// </summary>
		public string CertificateId { get; set; }

		/// <summary>
		/// Chaîne de caractère Base64 contenant les données au format pdf recto de la carte
		/// </summary>
		public string Recto { get; set; }

		/// <summary>
		/// Chaîne de caractère Base64 contenant les données au format pdf verso de la carte
		/// </summary>
		public string Verso { get; set; }

		/// <summary>
		/// Chaîne de caractère Base64 contenant les données TIFF du datamatrix de la carte
		/// </summary>
		public string Datamatrix { get; set; }

		/// <summary>
		/// Nom du bénéficiaire de la carte
		/// </summary>
		public string Beneficiary { get; set; }

		/// <summary>
		/// Date de mise à jour de la carte
		/// </summary>
		public DateTime? UpdatedAt { get; set; }
	}
}
