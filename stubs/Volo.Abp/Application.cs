// Stand-in for ABP's application services; a signed-in user holds every permission, an anonymous caller none.
using System.Security.Claims;
using AutoMapper;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.Application.Dtos;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Repositories;

namespace Volo.Abp.Application.Services;

public interface IApplicationService;

public class CurrentUser(ClaimsPrincipal principal)
{
    public Guid? Id => Guid.TryParse(principal.FindFirst("sub")?.Value, out var id) ? id : null;
}

[Controller]
public abstract class ApplicationService : IApplicationService, ITransientDependency
{
    [ControllerContext] public ControllerContext ControllerContext { get; set; } = null!;

    protected IMapper ObjectMapper => ControllerContext.HttpContext.RequestServices.GetRequiredService<IMapper>();
    protected CurrentUser CurrentUser => new(ControllerContext.HttpContext.User);
    /// <summary>
    /// This stub stores these two properties but nothing reads them. In ABP they choose the
    /// localization resource and the object mapper context the service uses.
    /// </summary>
    protected Type? LocalizationResource { get; set; }
    protected Type? ObjectMapperContext { get; set; }

    protected static class AsyncExecuter
    {
        public static Task<T?> FirstOrDefaultAsync<T>(IQueryable<T> queryable) => queryable.FirstOrDefaultAsync();
    }
}

public abstract class AbstractKeyCrudAppService<TEntity, TEntityDto, TKey, TGetListInput, TCreateInput, TUpdateInput>(
    IRepository<TEntity> repository) : ApplicationService
    where TGetListInput : PagedAndSortedResultRequestDto
{
    protected virtual string? GetPolicyName { get; set; }
    protected virtual string? GetListPolicyName { get; set; }
    protected virtual string? CreatePolicyName { get; set; }
    protected virtual string? UpdatePolicyName { get; set; }
    protected virtual string? DeletePolicyName { get; set; }

    public virtual async Task<TEntityDto> GetAsync(TKey id)
    {
        CheckPolicy(GetPolicyName);
        return ObjectMapper.Map<TEntity, TEntityDto>(await GetEntityByIdAsync(id));
    }

    public virtual async Task<PagedResultDto<TEntityDto>> GetListAsync(TGetListInput input)
    {
        CheckPolicy(GetListPolicyName);
        var query = await repository.GetQueryableAsync();
        var entities = ApplyDefaultSorting(query).PageBy(input).ToList();
        return new(query.Count(), entities.Select(ObjectMapper.Map<TEntity, TEntityDto>).ToList());
    }

    public virtual async Task<TEntityDto> CreateAsync(TCreateInput input)
    {
        CheckPolicy(CreatePolicyName);
        var entity = await repository.InsertAsync(ObjectMapper.Map<TCreateInput, TEntity>(input));
        return ObjectMapper.Map<TEntity, TEntityDto>(entity);
    }

    public virtual async Task<TEntityDto> UpdateAsync(TKey id, TUpdateInput input)
    {
        CheckPolicy(UpdatePolicyName);
        var entity = ObjectMapper.Map(input, await GetEntityByIdAsync(id));
        return ObjectMapper.Map<TEntity, TEntityDto>(await repository.UpdateAsync(entity));
    }

    public virtual async Task DeleteAsync(TKey id)
    {
        CheckPolicy(DeletePolicyName);
        await DeleteByIdAsync(id);
    }

    protected abstract Task DeleteByIdAsync(TKey id);

    protected abstract Task<TEntity> GetEntityByIdAsync(TKey id);

    protected virtual IQueryable<TEntity> ApplyDefaultSorting(IQueryable<TEntity> query) => query;

    protected void CheckPolicy(string? policyName)
    {
        // Failing here throws UnauthorizedAccessException, which the exception filter turns into
        // 401. ABP's check throws its own AbpAuthorizationException instead.
        if (policyName != null && CurrentUser.Id == null)
            throw new UnauthorizedAccessException(policyName + " is not granted.");
    }
}
