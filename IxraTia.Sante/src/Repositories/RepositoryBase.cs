/*
 * Binds the library's simple repository base to this app's IRepositoryBase interface for any
 * IPuxEntity type, so concrete repositories need only a constructor.
 */
using IxraTia.Sante.Repositories.Interfaces;
using PageUpX.Core.Entities;
using PageUpX.DataAccess.DataAccessor;
using PageUpX.DataAccess.Repository;

namespace IxraTia.Sante.Repositories
{
	public class RepositoryBase<TEntity> : PuxSimpleRepositoryBase<TEntity>, IRepositoryBase<TEntity>
		where TEntity : IPuxEntity
	{
		#region Constructors and Destructors

		public RepositoryBase(IPuxSimpleDataAccessor<TEntity> puxDataAccess) : base(puxDataAccess)
		{
		}

		#endregion
	}
}
