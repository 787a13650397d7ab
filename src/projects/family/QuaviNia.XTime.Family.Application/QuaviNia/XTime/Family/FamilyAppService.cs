/*
 * Base class for this module's application services, which fixes their localization resource and
 * object-mapper context.
 */
using QuaviNia.XTime.Family.Localization;
using Volo.Abp.Application.Services;

namespace QuaviNia.XTime.Family;

/* Inherit your application services from this class.
 */
public abstract class FamilyAppService : ApplicationService
{
    protected FamilyAppService()
    {
        LocalizationResource = typeof(FamilyResource);
        ObjectMapperContext = typeof(FamilyApplicationModule);
    }
}
