using IxraTia.Sante.Commons;

using PageUpX.Core.Entities;

using SQLite;


namespace IxraTia.Sante.Models
{
	/// <summary>
	/// Pays  
	/// </summary>
	public class Country : IPuxEntity
	{
		public Country() { }
		/// <summary>
		/// Id is supplied by the caller; a repeated Id breaks the primary key on insert.
		/// </summary>
		public Country(long id, string code, string name)
		{
			Id = id;
			Code = code;
			Name = name;
		}
		/// <summary>
		/// identifiant du pays 
		/// </summary>
		[PrimaryKey]
		public long Id { get; set; }

		/// <summary>
		/// Code d’identification du pays
		/// </summary>
		public string Code { get; set; }

		/// <summary>
		/// Le nom du pays
		/// </summary>
		public string Name { get; set; }
	}
}
