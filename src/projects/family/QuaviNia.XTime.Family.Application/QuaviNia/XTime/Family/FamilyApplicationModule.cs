/*
 * Registers the family application layer. It loads after the listed modules, sets up an AutoMapper
 * object mapper for this module's context, and adds this assembly's profiles.
 */
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.Application;
using Volo.Abp.AutoMapper;
using Volo.Abp.Modularity;
using QuaviNia.XTime.Site;

namespace QuaviNia.XTime.Family;

[DependsOn(
    typeof(FamilyDomainModule),
    typeof(FamilyApplicationContractsModule),
    typeof(AbpDddApplicationModule),
    typeof(AbpAutoMapperModule),
    typeof(SiteApplicationModule)
)]
public class FamilyApplicationModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        context.Services.AddAutoMapperObjectMapper<FamilyApplicationModule>();
        Configure<AbpAutoMapperOptions>(options =>
        {
            // validate: true checks the maps when the configuration is built.
            options.AddMaps<FamilyApplicationModule>(validate: true);
        });
    }
}
