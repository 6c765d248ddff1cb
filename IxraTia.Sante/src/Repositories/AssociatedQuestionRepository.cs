/*
 * Repository for AssociatedQuestion entities, passing the supplied data accessor straight to
 * RepositoryBase without adding behaviour.
 */
using IxraTia.Sante.Models;
using PageUpX.DataAccess.DataAccessor;

namespace IxraTia.Sante.Repositories {
	public class AssociatedQuestionRepository :
		RepositoryBase<AssociatedQuestion> {
		public AssociatedQuestionRepository(IPuxSimpleDataAccessor<AssociatedQuestion> puxDataAccess)
			: base(puxDataAccess) {
		}
	}
}
