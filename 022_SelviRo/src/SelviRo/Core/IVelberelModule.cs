using AutoMapper;
using Prism.Ioc;
using Prism.Modularity;

namespace SelviRo.Core
{
    /// <summary>
    /// A Prism module that also lets the app collect its object-mapping rules alongside its
    /// services and routes.
    /// </summary>
    public interface IVelberelModule : IModule
    {
        /// <summary>
        /// Register your Services with Prism IoC Container
        /// </summary>
        /// <param name="registry">Prism Container Registry</param>
        void RegisterServices(IContainerRegistry registry);

        /// <summary>
        /// Helps define the Navigation Structure within your module
        /// </summary>
        /// <param name="registry">Prism Container Registry</param>
        void RegisterNavigation(IContainerRegistry registry);

        /// <summary>
        /// This is called during the Mapping configuration process.
        /// This allows the module to supply its own mapping configurations
        /// </summary>
        /// <param name="expression"></param>
        void RegisterMappings(IMapperConfigurationExpression expression);
    }
}
