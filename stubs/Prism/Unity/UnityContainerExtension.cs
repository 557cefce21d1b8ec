// Stand-in for Prism's Prism.Unity container layer: IContainerRegistry/IContainerProvider on the real Unity container,
// plus the table of pages registered for navigation.
using System;
using System.Collections.Generic;
using Prism.Ioc;
using Unity;
using Unity.Lifetime;

namespace Prism.Unity
{
    public sealed class UnityContainerExtension : IContainerRegistry, IContainerProvider
    {
        internal sealed class ViewRegistration
        {
            public string Name;
            public Type View;
            public Type ViewModel;
        }

        private readonly Dictionary<string, ViewRegistration> _views = new Dictionary<string, ViewRegistration>();
        private readonly Dictionary<Type, ViewRegistration> _viewsByType = new Dictionary<Type, ViewRegistration>();

        public UnityContainerExtension(IUnityContainer container)
        {
            Instance = container;
        }

        public IUnityContainer Instance { get; }

        public IContainerRegistry Register<TFrom, TTo>() where TTo : TFrom
        {
            Instance.RegisterType<TFrom, TTo>();
            return this;
        }

        public IContainerRegistry Register<TFrom, TTo>(string name) where TTo : TFrom
        {
            Instance.RegisterType<TFrom, TTo>(name);
            return this;
        }

        public IContainerRegistry Register<T>(string name)
        {
            Instance.RegisterType<T>(name);
            return this;
        }

        public IContainerRegistry RegisterSingleton<TFrom, TTo>() where TTo : TFrom
        {
            Instance.RegisterType<TFrom, TTo>(new ContainerControlledLifetimeManager());
            return this;
        }

        public IContainerRegistry RegisterInstance<T>(T instance)
        {
            Instance.RegisterInstance(instance);
            return this;
        }

        public IContainerRegistry RegisterForNavigation<TView>() => RegisterView(typeof(TView), null);

        public IContainerRegistry RegisterForNavigation<TView, TViewModel>() => RegisterView(typeof(TView), typeof(TViewModel));

        /// <summary>
        /// Prism also registers a navigation page in the container under its name and, when a view
        /// model is given, maps it for the view model locator. This stub does neither: it only
        /// records the page in its own two tables, keyed by the type's short name and by the type,
        /// and a repeat registration replaces the earlier entry.
        /// </summary>
        private IContainerRegistry RegisterView(Type view, Type viewModel)
        {
            var registration = new ViewRegistration { Name = view.Name, View = view, ViewModel = viewModel };
            _views[registration.Name] = registration;
            _viewsByType[view] = registration;
            return this;
        }

        public object Resolve(Type type) => Instance.Resolve(type);

        public object Resolve(Type type, string name) => Instance.Resolve(type, name);

        internal ViewRegistration FindView(string name) => _views.TryGetValue(name, out var registration) ? registration : null;

        internal ViewRegistration FindView(Type view) => view != null && _viewsByType.TryGetValue(view, out var registration) ? registration : null;
    }

    public static class UnityContainerExtensions
    {
        /// <summary>The Unity container behind the registry.</summary>
        public static IUnityContainer GetContainer(this IContainerRegistry registry) => ((UnityContainerExtension)registry).Instance;

        /// <summary>The Unity container behind the provider.</summary>
        public static IUnityContainer GetContainer(this IContainerProvider provider) => ((UnityContainerExtension)provider).Instance;
    }
}
