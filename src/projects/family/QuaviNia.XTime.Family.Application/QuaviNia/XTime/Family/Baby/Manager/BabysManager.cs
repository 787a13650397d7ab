/*
 * Builds a new Babys with a fresh Guid from the given fields and inserts a link row tying the
 * given user to that id. The baby itself is only built here, not inserted, and it is returned to
 * the caller. The link's Type is left at its default of 0.
 */
using Volo.Abp.Domain.Services;

namespace QuaviNia.XTime.Family.Baby.Manager;

public class BabysManager(IBabyUsersRepository babyUsersRepository) : DomainService
{
    public async Task<Babys> CreateAsync(Guid? userId, string? name, int sex, string? avator, DateTime? birthday,
        string? parentName, string? parentMobile, decimal fatherHeight, decimal motherHeight, decimal babyBirthWeight,
        int birthWeeks, int birthDays, int birthType, decimal motherHeight2, int babysCount, DateTime? expectedDate,
        bool isBirth, string? carePerson, int provinceId, int cityId, int countyId, string? address, int sort)
    {
        var babys = new Babys
        {
            Id = Guid.NewGuid(), Name = name, Sex = sex, Avator = avator, Birthday = birthday, ParentName = parentName,
            ParentMobile = parentMobile, FatherHeight = fatherHeight, MotherHeight = motherHeight,
            BabyBirthWeight = babyBirthWeight, BirthWeeks = birthWeeks, BirthDays = birthDays, BirthType = birthType,
            BabysCount = babysCount, ExpectedDate = expectedDate, IsBirth = isBirth, CarePerson = carePerson,
            ProvinceId = provinceId, CityId = cityId, CountyId = countyId, Address = address, Sort = sort
        };
        // userId must hold a value. A null makes .Value throw InvalidOperationException before the
        // link is inserted.
        await babyUsersRepository.InsertAsync(new BabyUsers { UserId = userId!.Value, BabyId = babys.Id });
        return babys;
    }
}
