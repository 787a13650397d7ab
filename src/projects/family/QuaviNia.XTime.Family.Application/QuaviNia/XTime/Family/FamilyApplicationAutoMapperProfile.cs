/*
 * Declares the maps used by the family services: Babys to three output DTOs, BabyUsers to its DTO,
 * and the create and update DTOs back to BabyUsers.
 */
using AutoMapper;
using QuaviNia.XTime.Family.Baby;
using QuaviNia.XTime.Family.Baby.App.Dtos;
using QuaviNia.XTime.Family.Baby.Dtos;

namespace QuaviNia.XTime.Family;

public class FamilyApplicationAutoMapperProfile : Profile
{
    public FamilyApplicationAutoMapperProfile()
    {
        CreateMap<Babys, BabysCreateResponseDto>(MemberList.Destination);
        CreateMap<Babys, BabysPageDto>(MemberList.Destination);
        CreateMap<Babys, BabysDto>(MemberList.Destination);
        CreateMap<BabyUsers, BabyUsersDto>();
        CreateMap<BabyUsersCreateDto, BabyUsers>();
        CreateMap<BabyUsersUpdateDto, BabyUsers>();
    }
}
