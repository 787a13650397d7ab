/*
 * Defines the baby record, a Guid-keyed aggregate with personal, birth, parent and location
 * fields. It also defines the BabyUsers row, which ties one user to one baby with an integer type,
 * and repository interfaces for both.
 */
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;

namespace QuaviNia.XTime.Family.Baby;

public class Babys : AggregateRoot<Guid>
{
    public string? Name { get; set; }
    public int Sex { get; set; }
    public string? Avator { get; set; }
    public DateTime? Birthday { get; set; }
    public string? ParentName { get; set; }
    public string? ParentMobile { get; set; }
    public decimal FatherHeight { get; set; }
    public decimal MotherHeight { get; set; }
    public decimal BabyBirthWeight { get; set; }
    public int BirthWeeks { get; set; }
    public int BirthDays { get; set; }
    public int BirthType { get; set; }
    public int BabysCount { get; set; }
    public DateTime? ExpectedDate { get; set; }
    public bool IsBirth { get; set; }
    public string? CarePerson { get; set; }
    public int ProvinceId { get; set; }
    public int CityId { get; set; }
    public int CountyId { get; set; }
    public string? Address { get; set; }
    public int Sort { get; set; }
}

/// <summary>
/// BabyUsers has no id of its own; FamilyDbContext makes UserId plus BabyId its key.
/// </summary>
public class BabyUsers : Entity
{
    public Guid BabyId { get; set; }
    public Guid UserId { get; set; }
    public int Type { get; set; }
}

/// <summary>
/// Neither interface adds members to IRepository. Their implementations are the two repositories in
/// FamilyDbContext.cs.
/// </summary>
public interface IBabysRepository : IRepository<Babys>;

public interface IBabyUsersRepository : IRepository<BabyUsers>;
