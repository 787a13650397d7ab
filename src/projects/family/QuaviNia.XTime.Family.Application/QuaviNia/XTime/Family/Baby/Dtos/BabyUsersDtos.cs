/*
 * DTOs for the user–baby link: a two-Guid key, create and read shapes that add the type, and a
 * type-only update.
 */
namespace QuaviNia.XTime.Family.Baby.Dtos;

public class BabyUsersKey
{
    public Guid UserId { get; set; }
    public Guid BabyId { get; set; }
}

public class BabyUsersCreateDto : BabyUsersKey
{
    public int Type { get; set; }
}

public class BabyUsersUpdateDto
{
    public int Type { get; set; }
}

public class BabyUsersDto : BabyUsersCreateDto;
