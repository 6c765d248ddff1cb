/*
 * Repository for Answer entities; it adds nothing and relies on RepositoryBase for storage
 * operations.
 */
using IxraTia.Sante.Models;
using PageUpX.DataAccess.DataAccessor;

namespace IxraTia.Sante.Repositories {
	public class AnswerRepository :  RepositoryBase<Answer> {
		public AnswerRepository(IPuxSimpleDataAccessor<Answer> puxDataAccess) : base(puxDataAccess) {
		}
	}
}
