// Stand-in for Prism's Prism.Ioc: the registration and resolution surface that the app's modules use, on the Unity container.
using System;

namespace Prism.Ioc
{
    public interface IContainerRegistry
    {
        /// <summary>Transient registration of TTo for TFrom.</summary>
        IContainerRegistry Register<TFrom, TTo>() where TTo : TFrom;

        /// <summary>Named transient registration; named registrations are what Unity's ResolveAll returns.</summary>
        IContainerRegistry Register<TFrom, TTo>(string name) where TTo : TFrom;

        /// <summary>Named transient registration of T itself.</summary>
        IContainerRegistry Register<T>(string name);

        IContainerRegistry RegisterSingleton<TFrom, TTo>() where TTo : TFrom;

        IContainerRegistry RegisterInstance<T>(T instance);

        /// <summary>Makes TView reachable by navigation under its class name, without a view model.</summary>
        IContainerRegistry RegisterForNavigation<TView>();

        /// <summary>Makes TView reachable by navigation under its class name; TViewModel becomes its BindingContext.</summary>
        IContainerRegistry RegisterForNavigation<TView, TViewModel>();
    }

    public interface IContainerProvider
    {
        object Resolve(Type type);

        object Resolve(Type type, string name);
    }

    public static class ContainerProviderExtensions
    {
        public static T Resolve<T>(this IContainerProvider provider) => (T)provider.Resolve(typeof(T));
    }
}
