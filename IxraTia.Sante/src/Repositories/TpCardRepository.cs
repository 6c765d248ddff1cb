/*
 * Repository for TpCardEntity records, adding no behaviour beyond forwarding its data accessor to
 * RepositoryBase.
 */
using IxraTia.Sante.Models;
using PageUpX.DataAccess.DataAccessor;

namespace IxraTia.Sante.Repositories {
	public class TpCardRepository :
		RepositoryBase<TpCardEntity> {
		public TpCardRepository(IPuxSimpleDataAccessor<TpCardEntity> puxDataAccess) 
			: base(puxDataAccess) {
		}
    }
}
