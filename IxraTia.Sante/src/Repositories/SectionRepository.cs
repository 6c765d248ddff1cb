/*
 * Repository for Section entities; it contributes only a constructor that passes the accessor to
 * RepositoryBase.
 */
using IxraTia.Sante.Models;
using PageUpX.DataAccess.DataAccessor;

namespace IxraTia.Sante.Repositories
{
	public class SectionRepository 
		: RepositoryBase<Section>
	{
		public SectionRepository(IPuxSimpleDataAccessor<Section> puxDataAccess) : base(puxDataAccess)
		{
		}
	}
}    
