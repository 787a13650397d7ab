/*
 * Declares three application service contracts and the DTOs for paging and reading babys. The read
 * DTO extends the create fields with the id and the linked users.
 */
using QuaviNia.XTime.Family.Baby.Dtos.App;
using Volo.Abp.Application.Services;

namespace QuaviNia.XTime.Family.Baby;

public interface IBabysAppService : IApplicationService;

public interface IBabysAdminAppService : IApplicationService;

public interface IBabyUsersAppService : IApplicationService;

public class BabysPageRequestDto
{
    public int PageIndex { get; set; } = 1;
    public int PageSize { get; set; } = 10;
    public int ProvinceId { get; set; }
    public int CityId { get; set; }
    public int CountyId { get; set; }
    public int BabysCount { get; set; }
    public int? BabyUsersType { get; set; }
    public int? BirthType { get; set; }
    public int? Sex { get; set; }
    public bool? IsBirth { get; set; }
    public string? Keyword { get; set; }

    /// <summary>
    /// Turns a 1-based page into a skip count. PageIndex 3 with PageSize 10 gives (3 - 1) * 10 =
    /// 20, and the default PageIndex 1 gives 0.
    /// </summary>
    public int GetSkipCount() => (PageIndex - 1) * PageSize;
}

public class BabysPageDto : BabysCreateDto
{
    public Guid Id { get; set; }
}

public class BabysDto : BabysPageDto
{
    /// <summary>
    /// Users has no setter, so it is filled by adding to the list.
    /// </summary>
    public List<BabysDtoUsers> Users { get; } = [];
}

public class BabysDtoUsers
{
    public int Type { get; set; }
    public Guid UserId { get; set; }
}
