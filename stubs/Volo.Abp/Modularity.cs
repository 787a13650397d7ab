// Stand-in for ABP's modules and their conventional registration of ITransientDependency classes.
using System.Reflection;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.DependencyInjection;

namespace Volo.Abp.Modularity;

public abstract class AbpModule
{
    public ServiceConfigurationContext ServiceConfigurationContext { get; set; } = null!;

    public virtual void ConfigureServices(ServiceConfigurationContext context) { }

    protected void Configure<TOptions>(Action<TOptions> configureOptions) where TOptions : class =>
        ServiceConfigurationContext.Services.Configure(configureOptions);
}

public class AbpDddApplicationModule : AbpModule;

public record ServiceConfigurationContext(IServiceCollection Services);

public class DependsOnAttribute(params Type[] dependedTypes) : Attribute
{
    public Type[] DependedTypes { get; } = dependedTypes;
}

public static class AbpModuleServiceCollectionExtensions
{
    public static void AddApplication<TStartupModule>(this IServiceCollection services) where TStartupModule : AbpModule
    {
        var modules = new List<Type>();
        void Visit(Type module)
        {
            if (modules.Contains(module)) return;
            foreach (var dependency in module.GetCustomAttribute<DependsOnAttribute>()?.DependedTypes ?? []) Visit(dependency);
            modules.Add(module);
        }
        Visit(typeof(TStartupModule));

        foreach (var type in modules.Select(m => m.Assembly).Distinct().SelectMany(a => a.GetTypes())
                     .Where(t => !t.IsAbstract && !t.IsGenericTypeDefinition && t.IsAssignableTo(typeof(ITransientDependency))))
        foreach (var serviceType in type.GetInterfaces().Where(i => i.Name == "I" + type.Name).Append(type))
            services.AddTransient(serviceType, type);

        // Only ConfigureServices is called, unlike ABP, which also runs the pre- and
        // post-configure hooks.
        foreach (var module in modules.Select(m => (AbpModule)Activator.CreateInstance(m)!))
        {
            module.ServiceConfigurationContext = new(services);
            module.ConfigureServices(module.ServiceConfigurationContext);
        }
    }
}
