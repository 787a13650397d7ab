/*
 * Empty AutoMapper profile whose constructor registers no maps.
 */
using AutoMapper;

namespace QuaviNia.XTime.Family;

public class FamilyAdminApplicationAutoMapperProfile : Profile
{
    public FamilyAdminApplicationAutoMapperProfile()
    {
    }
}
