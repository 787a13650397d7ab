using AutoMapper;
using QuaviNia.XTime.Family.Baby;
using QuaviNia.XTime.Family.Baby.App.Dtos;

namespace QuaviNia.XTime.Family;

public class FamilyAdminApplicationAutoMapperProfile : Profile
{
    public FamilyAdminApplicationAutoMapperProfile()
    {
        CreateMap<Babys, BabysPageDto>(MemberList.Destination);
        CreateMap<Babys, BabysDto>(MemberList.Destination);
    }
}
