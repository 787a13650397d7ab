// Stand-in for ABP's registration marker, entities and domain services.
namespace Volo.Abp.DependencyInjection
{
    public interface ITransientDependency;
}

namespace Volo.Abp.Domain.Entities
{
    /// <summary>
    /// Declares no GetKeys, unlike ABP's Entity.
    /// </summary>
    public abstract class Entity;

    public abstract class AggregateRoot<TKey> : Entity
    {
        public TKey Id { get; set; } = default!;
    }
}

namespace Volo.Abp.Domain.Services
{
    public abstract class DomainService : DependencyInjection.ITransientDependency;
}
