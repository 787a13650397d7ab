// Stand-in for ABP's repositories and its EF Core repository; each write is saved at once.
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.DependencyInjection;

namespace Volo.Abp.Domain.Repositories;

public interface IRepository<TEntity>
{
    Task<IQueryable<TEntity>> GetQueryableAsync();
    Task<IQueryable<TEntity>> WithDetailsAsync();
    Task<List<TEntity>> GetListAsync(Expression<Func<TEntity, bool>> predicate);
    Task<TEntity> InsertAsync(TEntity entity);
    Task<TEntity> UpdateAsync(TEntity entity);
    Task DeleteAsync(Expression<Func<TEntity, bool>> predicate);
}

public abstract class EfCoreRepository<TDbContext, TEntity>(TDbContext dbContext) : IRepository<TEntity>, ITransientDependency
    where TDbContext : DbContext
    where TEntity : class
{
    public Task<IQueryable<TEntity>> GetQueryableAsync() => Task.FromResult<IQueryable<TEntity>>(dbContext.Set<TEntity>());

    /// <summary>
    /// This stub returns the plain table. ABP's version adds the related data configured as the
    /// entity's default details.
    /// </summary>
    public Task<IQueryable<TEntity>> WithDetailsAsync() => GetQueryableAsync();

    public Task<List<TEntity>> GetListAsync(Expression<Func<TEntity, bool>> predicate) =>
        dbContext.Set<TEntity>().Where(predicate).ToListAsync();

    public Task<TEntity> InsertAsync(TEntity entity) => SaveAsync(dbContext.Add(entity).Entity);

    public Task<TEntity> UpdateAsync(TEntity entity) => SaveAsync(dbContext.Update(entity).Entity);

    public Task DeleteAsync(Expression<Func<TEntity, bool>> predicate)
    {
        dbContext.RemoveRange(dbContext.Set<TEntity>().Where(predicate));
        return dbContext.SaveChangesAsync();
    }

    private async Task<TEntity> SaveAsync(TEntity entity)
    {
        await dbContext.SaveChangesAsync();
        return entity;
    }
}
