// Stand-in for Prism's PrismApplicationBase / Prism.Unity.PrismApplication: the app's Application base that builds the
// Unity container, registers Prism's services, the platform's and the app's types, then runs OnInitialized.
using Prism.AppModel;
using Prism.Common;
using Prism.Events;
using Prism.Ioc;
using Prism.Logging;
using Prism.Navigation;
using Prism.Services;
using Prism.Services.Dialogs;
using Prism.Unity;
using Unity;
using Xamarin.Forms;

namespace Prism
{
    public abstract class PrismApplicationBase : Application
    {
        private static volatile bool s_initializing;

        protected PrismApplicationBase(IPlatformInitializer initializer)
        {
            var container = new UnityContainerExtension(new UnityContainer());
            Container = container;
            NavigationService = new PageNavigationService(container, this, null);

            container.Instance.RegisterInstance<IContainerRegistry>(container);
            container.Instance.RegisterInstance<IContainerProvider>(container);
            container.Instance.RegisterInstance(NavigationService);
            container.RegisterSingleton<IEventAggregator, EventAggregator>();
            container.RegisterSingleton<ILoggerFacade, ConsoleLoggerFacade>();
            container.Register<IPageDialogService, PageDialogService>();
            initializer?.RegisterTypes(container);
            RegisterTypes(container);

            s_initializing = true;
            try
            {
                OnInitialized();
            }
            finally
            {
                s_initializing = false;
            }
        }

        /// <summary>The running app, as Application.Current.</summary>
        public static new PrismApplicationBase Current => Application.Current as PrismApplicationBase;

        /// <summary>True while OnInitialized runs: navigation then works on the calling thread.</summary>
        internal static bool IsInitializing => s_initializing;

        public IContainerProvider Container { get; }

        /// <summary>The app's navigation service: it navigates from the page on screen, or sets the first page.</summary>
        protected INavigationService NavigationService { get; set; }

        protected abstract void RegisterTypes(IContainerRegistry containerRegistry);

        protected abstract void OnInitialized();

        protected override void OnResume()
        {
            PageUtilities.InvokeViewAndViewModelAction<IApplicationLifecycleAware>(PageUtilities.GetVisiblePage(this), aware => aware.OnResume());
        }

        protected override void OnSleep()
        {
            PageUtilities.InvokeViewAndViewModelAction<IApplicationLifecycleAware>(PageUtilities.GetVisiblePage(this), aware => aware.OnSleep());
        }
    }
}

namespace Prism.Unity
{
    public abstract class PrismApplication : PrismApplicationBase
    {
        protected PrismApplication(IPlatformInitializer initializer = null)
            : base(initializer)
        {
        }
    }
}
