/*
 * Gives Prism modules a base whose override points all default to doing nothing. When Prism
 * registers types, it forwards the registry to RegisterServices and then RegisterNavigation, so
 * subclasses override only the hooks they need.
 */
using AutoMapper;
using Prism.Ioc;

namespace SelviRo.Core
{
    public abstract class VelberelModuleBase : IVelberelModule
    {
        #region Interface Implimentation

        void Prism.Modularity.IModule.RegisterTypes(IContainerRegistry containerRegistry)
        {
            // Services are registered before navigation, and both receive the same registry Prism
            // passed in.
            RegisterServices(containerRegistry);
            RegisterNavigation(containerRegistry);
        }

        /// <summary>
        /// Left empty, so modules do nothing after initialization.
        /// </summary>
        void Prism.Modularity.IModule.OnInitialized(IContainerProvider containerProvider) { }

        public virtual void RegisterMappings(IMapperConfigurationExpression expression) { }

        public virtual void RegisterServices(IContainerRegistry registry) { }

        public virtual void RegisterNavigation(IContainerRegistry registry) { }

        #endregion

    }
}
