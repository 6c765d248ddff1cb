using PageUpX.Core.Entities;

namespace IxraTia.Sante.Repositories.Interfaces
{
    /// <summary>
    /// Marks a repository of one entity type.
    /// </summary>
    public interface IRepositoryBase<TEntity> where TEntity : IPuxEntity
    {
    }
}
