/*
 * Repository for Question entities; the constructor hands the data accessor to RepositoryBase
 * unchanged.
 */
using IxraTia.Sante.Models;
using PageUpX.DataAccess.DataAccessor;

namespace IxraTia.Sante.Repositories {
	public class QuestionRepository : RepositoryBase<Question> {
		public QuestionRepository(IPuxSimpleDataAccessor<Question> puxDataAccess) : base(puxDataAccess) {
		}
	}
}
