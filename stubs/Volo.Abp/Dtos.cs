// Stand-in for ABP's paging DTOs and its WhereIf and PageBy.
using System.Linq.Expressions;

namespace Volo.Abp.Application.Dtos;

/// <summary>
/// Unlike ABP's class of the same name, this stub has no Sorting property.
/// </summary>
public class PagedAndSortedResultRequestDto
{
    public int MaxResultCount { get; set; } = 10;
    public int SkipCount { get; set; }
}

public record PagedResultDto<T>(long TotalCount, IReadOnlyList<T> Items);

public static class AbpQueryableExtensions
{
    public static IQueryable<T> WhereIf<T>(this IQueryable<T> query, bool condition, Expression<Func<T, bool>> predicate) =>
        condition ? query.Where(predicate) : query;

    public static IQueryable<T> PageBy<T>(this IQueryable<T> query, PagedAndSortedResultRequestDto request) =>
        query.Skip(request.SkipCount).Take(request.MaxResultCount);
}
