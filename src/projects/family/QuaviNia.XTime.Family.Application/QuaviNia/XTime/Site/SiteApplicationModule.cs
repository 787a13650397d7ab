/*
 * An empty ABP module with no dependencies or configuration.
 */
using Volo.Abp.Modularity;

namespace QuaviNia.XTime.Site;

public class SiteApplicationModule : AbpModule;
