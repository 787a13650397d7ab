/*
 * Exposes create, read, update, delete and paged listing of BabyUsers records, each keyed by a
 * UserId and BabyId pair, through ABP's key-based CRUD base service. The base class runs the
 * operations, while this class supplies the permission names, finds and deletes records by
 * matching both key parts, and sets the default list order.
 */
using AutoMapper.Internal.Mappers;
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Volo.Abp;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Repositories;
using QuaviNia.XTime.Family.Baby.Dtos;

namespace QuaviNia.XTime.Family.Baby;

public class BabyUsersAppService :
    AbstractKeyCrudAppService<
        BabyUsers,
        BabyUsersDto, BabyUsersKey,
        PagedAndSortedResultRequestDto, BabyUsersCreateDto, BabyUsersUpdateDto>,
    IBabyUsersAppService
{
    private readonly IBabyUsersRepository _repository;

    /// <summary>
    /// Reading one record and listing share the same permission, while create, update and delete
    /// each need their own.
    /// </summary>
    protected override string? GetPolicyName { get; set; } = "Family.BabyUsers";
    protected override string? GetListPolicyName { get; set; } = "Family.BabyUsers";
    protected override string? CreatePolicyName { get; set; } = "Family.BabyUsers.Create";
    protected override string? UpdatePolicyName { get; set; } = "Family.BabyUsers.Update";
    protected override string? DeletePolicyName { get; set; } = "Family.BabyUsers.Delete";


    public BabyUsersAppService(IBabyUsersRepository repository)
        : base(repository)
    {
        _repository = repository;
    }


    /// <summary>
    /// Removes every row whose UserId and BabyId both match the key, through a predicate on the
    /// repository.
    /// </summary>
    protected override Task DeleteByIdAsync(BabyUsersKey id) =>
        _repository.DeleteAsync(e => e.UserId == id.UserId && e.BabyId == id.BabyId);

    /// <summary>
    /// Queries with details included and returns the first row matching both key parts, or null
    /// when none matches.
    /// </summary>
    protected override async Task<BabyUsers> GetEntityByIdAsync(BabyUsersKey id) =>
        await AsyncExecuter.FirstOrDefaultAsync(
            (await _repository.WithDetailsAsync()).Where(e =>
                e.UserId == id.UserId && e.BabyId == id.BabyId)
            ).ConfigureAwait(false);


    /// <summary>
    /// Sorts by UserId alone, so rows sharing a user keep whatever order the store returns.
    /// </summary>
    protected override IQueryable<BabyUsers> ApplyDefaultSorting(IQueryable<BabyUsers> query) =>
        query.OrderBy(e => e.UserId);

}
