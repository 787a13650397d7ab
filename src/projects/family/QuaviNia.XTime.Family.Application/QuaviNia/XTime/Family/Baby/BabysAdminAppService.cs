/*
 * Serves admin reads of baby records. GetAsync returns one record with its linked users, and
 * GetPageAsync returns a filtered page with the total count. Both methods read through the two
 * injected repositories. They convert entities with the ObjectMapper configured by the
 * FamilyAppService base class. The class-level Authorize attribute requires an authenticated
 * caller for both methods.
 */
namespace QuaviNia.XTime.Family.Baby;

using QuaviNia.XTime.Site.Exceptions;
using Microsoft.AspNetCore.Authorization;
using System;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Repositories;

[Authorize]
public class BabysAdminAppService(
    IBabysRepository babysRepository,
    IBabyUsersRepository babyUsersRepository
) : FamilyAppService, IBabysAdminAppService
{
    private readonly IBabysRepository _babysRepository = babysRepository;
    private readonly IBabyUsersRepository _babyUsersRepository = babyUsersRepository;

    public virtual async Task<BabysDto> GetAsync(Guid id)
    {
        var result = await _babysRepository.GetListAsync(x => x.Id == id);
        // Throws DataNotExistsErrorException naming the id parameter when no record matches.
        var model = result.FirstOrDefault() ?? throw new DataNotExistsErrorException("id");

        var dto = ObjectMapper.Map<Babys, BabysDto>(model);

        // Each BabyUsers row for this baby becomes one entry in dto.Users, copying its Type and
        // UserId. When there are no rows, the Users list stays as the mapper produced it.
        var babyUsers = await _babyUsersRepository.GetListAsync(x => x.BabyId == id);
        if (babyUsers is not null && babyUsers.Any())
        {
            babyUsers.ForEach(x =>
            {
                dto.Users.Add(new BabysDtoUsers()
                {
                    Type = x.Type,
                    UserId = x.UserId
                });
            });
        }
        return dto;
    }

    public virtual async Task<PagedResultDto<BabysPageDto>> GetPageAsync(BabysPageRequestDto input)
    {
        PagedAndSortedResultRequestDto request = new()
        {
            MaxResultCount = input.PageSize,
            SkipCount = input.GetSkipCount(),
        };
        var babys = await _babysRepository.GetQueryableAsync();
        // Each filter applies only when its input is set. For example, a CityId of 0 or a null Sex
        // skips that condition, and Keyword keeps any Name containing it.
        var query = babys
            .WhereIf(input.CountyId > 0, x => x.CountyId == input.CountyId)
            .WhereIf(input.CityId > 0, x => x.CityId == input.CityId)
            .WhereIf(input.ProvinceId > 0, x => x.ProvinceId == input.ProvinceId)
            .WhereIf(input.BabysCount > 0, x => x.BabysCount == input.BabysCount)
            .WhereIf(input.IsBirth.HasValue, x => x.IsBirth == input.IsBirth)
            .WhereIf(input.BirthType.HasValue, x => x.BirthType == input.BirthType)
            .WhereIf(input.Sex.HasValue, x => x.Sex == input.Sex)
            .WhereIf(!string.IsNullOrEmpty(input.Keyword), x => x.Name.Contains(input.Keyword!));
        // Counted before paging, so the total covers every filtered row, not just the rows on this
        // page.
        long totalCount = query.Count();
        var entities = query.PageBy(request).ToList();
        var result = entities
            .Select(x => ObjectMapper.Map<Babys, BabysPageDto>(x))
            .ToList();
        return new PagedResultDto<BabysPageDto>(totalCount, result);
    }
}
