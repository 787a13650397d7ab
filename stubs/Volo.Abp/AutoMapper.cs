// Stand-in for ABP's AutoMapper module: AutoMapper's IMapper over the recorded profiles.
using System.Reflection;
using AutoMapper;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;

namespace Volo.Abp.AutoMapper;

public class AbpAutoMapperModule : Modularity.AbpModule;

public class AbpAutoMapperOptions
{
    public List<Assembly> Assemblies { get; } = [];

    // The stand-in does not validate the maps.
    public void AddMaps<TModule>(bool validate = false) => Assemblies.Add(typeof(TModule).Assembly);
}

public static class AbpAutoMapperServiceCollectionExtensions
{
    public static IServiceCollection AddAutoMapperObjectMapper<TContext>(this IServiceCollection services) =>
        services.AddSingleton(provider => new MapperConfiguration(options =>
            options.AddMaps(provider.GetRequiredService<IOptions<AbpAutoMapperOptions>>().Value.Assemblies)).CreateMapper());
}
