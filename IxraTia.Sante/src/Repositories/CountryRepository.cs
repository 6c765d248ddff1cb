/*
 * Repository for Country entities that only forwards its data accessor to RepositoryBase.
 */
using IxraTia.Sante.Models;
using PageUpX.DataAccess.DataAccessor;

namespace IxraTia.Sante.Repositories {
	public class CountryRepository : RepositoryBase<Country> {
		public CountryRepository(IPuxSimpleDataAccessor<Country> puxDataAccess) : base(puxDataAccess) {
		}
	}
}
