using IxraTia.Sante.Commons;

using PageUpX.Core.Entities;

using SQLite;


namespace IxraTia.Sante.Models
{
	/// <summary>
	/// Question associée
	/// </summary>
	public class AssociatedQuestion : IPuxEntity
	{
		/// <summary>
		/// SQLite-net needs the parameterless constructor to build rows it reads.
		/// </summary>
		public AssociatedQuestion() { }
		/// <summary>
		/// Pairs two question ids. Id is supplied by the caller, not generated.
		/// </summary>
		public AssociatedQuestion(long id, long firstId, long secondId)
		{
			Id = id;
			FirstQuestionId = firstId;
			SecondQuestionId = secondId;
		}

		/// <summary>
		/// Identifiant de la question associée
		/// </summary>
		[PrimaryKey]
		public long Id { get; set; }

		/// <summary>
		/// Identifiant de la première question
		/// </summary>
		public long FirstQuestionId { get; set; }

		/// <summary>
		/// Identifiant de la deuxiéme question associée
		/// </summary>
		public long SecondQuestionId { get; set; }
	}
}
