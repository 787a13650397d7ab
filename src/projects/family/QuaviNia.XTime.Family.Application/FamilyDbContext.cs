/*
 * Defines the EF Core context with a Babys table and a BabyUsers link table, plus a repository
 * over each. A BabyUsers row is keyed by its user and baby ids together.
 */
using Microsoft.EntityFrameworkCore;
using QuaviNia.XTime.Family.Baby;
using Volo.Abp.Domain.Repositories;

namespace QuaviNia.XTime.Family;

public class FamilyDbContext(DbContextOptions<FamilyDbContext> options) : DbContext(options)
{
    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        modelBuilder.Entity<Babys>();
        // Because the pair is the primary key, a user can be linked to a given baby only once.
        modelBuilder.Entity<BabyUsers>().HasKey(x => new { x.UserId, x.BabyId });
    }
}

public class BabysRepository(FamilyDbContext dbContext)
    : EfCoreRepository<FamilyDbContext, Babys>(dbContext), IBabysRepository;

public class BabyUsersRepository(FamilyDbContext dbContext)
    : EfCoreRepository<FamilyDbContext, BabyUsers>(dbContext), IBabyUsersRepository;
