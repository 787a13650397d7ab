/*
 * Two empty ABP modules with no dependencies or configuration.
 */
using Volo.Abp.Modularity;

namespace QuaviNia.XTime.Family;

public class FamilyDomainModule : AbpModule;

public class FamilyApplicationContractsModule : AbpModule;
