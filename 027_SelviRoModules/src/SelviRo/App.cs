/*
 * Sets up the Prism and Unity application. It fixes the culture to en-US, registers the HTTP
 * clients and feature modules, lets each module register its services, navigation and AutoMapper
 * maps, and builds one shared IMapper. RegisterTypes runs first and stores the container, which
 * LoadAppCustomization and the background timer later resolve from. After initialization it fills
 * app resources, picks onboarding, auth or login as the first page, and blocks until that
 * navigation ends. It also runs one repeating badge-count timer and exposes two checks on the
 * current page stack.
 */
using System;
using AutoMapper;
using AutoMapper.Configuration;
using SelviRo.Common.Views;
using SelviRo.Core;
using SelviRo.Core.Enums;
using SelviRo.Core.Extensions;
using SelviRo.Core.Services;
using SelviRo.Core.Services.HttpClients;
using SelviRo.Core.Utility;
using SelviRo.Core.Views;
using SelviRo.Dashboard.Views;
using SelviRo.Calendar.Views;
using SelviRo.Documents.Views;
using SelviRo.MessageCenter.Services;
using SelviRo.Modules;
using SelviRo.Payments.Views;
using Prism;
using Prism.Ioc;
using Prism.Modularity;
using Prism.Unity;
using System.Linq;
using System.Threading.Tasks;
using Unity;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Internals;
using System.Diagnostics;
using SelviRo.Core.ViewModels;
using SelviRo.Common.ViewModels.Registration;
using SelviRo.Common.Views.Login;
using SelviRo.Common.Views.Registration;
using System.Threading;

namespace SelviRo
{
    public partial class App : PrismExtender
    {
        /// <summary>
        /// Captured in RegisterTypes and stays null until then; every later Resolve in this class
        /// goes through it.
        /// </summary>
        private IUnityContainer _appContainer;
        /// <summary>
        /// Set once the timer starts and never cleared, so only one timer ever runs.
        /// </summary>
        private bool _backgroundSyncStarted;

        public App(IPlatformInitializer initializer = null)
            : base(initializer)
        {
            // Sets en-US as the default for new threads and for the current thread, so number and
            // date formatting and parsing don't follow the device locale.
            var cul = System.Globalization.CultureInfo.CreateSpecificCulture("en-US");
            System.Globalization.CultureInfo.DefaultThreadCurrentCulture = cul;
            System.Globalization.CultureInfo.DefaultThreadCurrentUICulture = cul;
            Thread.CurrentThread.CurrentCulture = cul;
            Thread.CurrentThread.CurrentUICulture = cul;
        }

        /// <summary>
        /// True when the root is a bare ContentPage, or when the stack that applies holds at most
        /// one page. Any other root type gives false. The tabbed check inside a NavigationPage
        /// comes before the plain NavigationPage check; otherwise the outer stack would be counted
        /// instead of the selected tab's.
        /// </summary>
        public bool PromptToConfirmExit
        {
            get
            {
                bool result = false;
                if (MainPage is ContentPage)
                {
                    result = true;
                }
                else if (MainPage is MasterDetailPage flyoutPage)
                {
                    if (flyoutPage.Detail is NavigationPage navPage)
                    {
                        // A flyout whose detail isn't a NavigationPage leaves the result false.
                        result = navPage.Navigation.NavigationStack.Count <= 1;
                    }
                }
                else if (MainPage is NavigationPage navigationPage && navigationPage.CurrentPage is TabbedPage tabPage1 && tabPage1.CurrentPage is NavigationPage childNavPage)
                {
                    // Example: the outer NavigationPage shows a TabbedPage whose selected tab is a
                    // NavigationPage holding 3 pages, so 3 <= 1 is false.
                    result = childNavPage.Navigation.NavigationStack.Count <= 1;
                }
                else if (MainPage is NavigationPage navigationPage3)
                {
                    // This also catches a NavigationPage showing a TabbedPage whose selected tab
                    // isn't a NavigationPage; there the outer stack decides.
                    result = navigationPage3.Navigation.NavigationStack.Count <= 1;
                }
                else if (MainPage is TabbedPage tabPage2 && tabPage2.CurrentPage is NavigationPage childNavPage3)
                {
                    result = childNavPage3.Navigation.NavigationStack.Count <= 1;
                }

                return result;
            }
        }

        /// <summary>
        /// Returns true only when LoginPage is the root and its topmost modal is a RegistrationPage
        /// bound to a RegistrationViewModel. In that case Cancel is queued on the main thread but
        /// not awaited, so true comes back before the cancel finishes.
        /// </summary>
        public bool ShouldNavigateToLogin()
        {
            if (MainPage is LoginPage loginPage)
            {
                if (!IsIt.NullOrEmpty(loginPage.Navigation.ModalStack) && loginPage.Navigation.ModalStack.Count > 0)
                {
                    // Last is the topmost modal, the one the user currently sees.
                    var lastModalPage = loginPage.Navigation.ModalStack.Last();
                    if (lastModalPage is RegistrationPage registrationPage)
                    {
                        if (registrationPage.BindingContext is RegistrationViewModel viewModel)
                        {
                            _ = MainThread.InvokeOnMainThreadAsync(async () =>
                            {
                                return await viewModel.Cancel();
                            });
                            
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Order matters. RegisterModules adds the IModule registrations that RegisterServices and
        /// RegisterMappings then resolve with ResolveAll, so running either of those first would
        /// find no modules.
        /// </summary>
        protected override void RegisterTypes(IContainerRegistry containerRegistry)
        {
            _appContainer = containerRegistry.GetContainer();
            AppCache.AppContainer = _appContainer;
            RegisterModules(containerRegistry);
            RegisterServices(containerRegistry);
            RegisterMappings(containerRegistry);
        }

        /// <summary>
        /// InitializeComponent loads the XAML resources before the two templates are added.
        /// Customization runs last because it navigates away to the first real page.
        /// </summary>
        protected override void OnInitialized()
        {
            InitializeComponent();
            // The factory form builds a new view each time the template is applied, so pages don't
            // share one control instance.
            Resources["ActivityIndicatorTemplate"] = new ControlTemplate(() => (View)LoadBusyContentTemplate());
            Resources["ListItemTemplate"] = new ControlTemplate(() => (View)LoadChevronItemTemplate());
            LoadAppCustomization();
        }
        
        /// <summary>
        /// Start, resume and sleep all call RunInBackground; only the first call does anything.
        /// </summary>
        protected override void OnStart()
        {
            RunInBackground();
            base.OnStart();

        }

        protected override void OnResume()
        {
            RunInBackground();
            base.OnResume();
        }

        protected override void OnSleep()
        {
            RunInBackground();
        }

        /// <summary>
        /// Each resolved module instance registers its own services and navigation. Afterwards,
        /// five tab pages are registered as TabbedBasePage under their type names, so a named
        /// resolve returns the matching tab.
        /// </summary>
        static void RegisterServices(IContainerRegistry containerRegistry)
        {
            // ToList takes a snapshot of the modules before the loop adds registrations to the
            // same container.
            foreach (var module in containerRegistry.GetContainer().ResolveAll<IModule>().ToList())
            {
                if (module is IVelberelModule velberelModule)
                {
                    velberelModule.RegisterServices(containerRegistry);

                    velberelModule.RegisterNavigation(containerRegistry);
                }
                else
                {
                    // Modules that are not IVelberelModule fall back to Prism's RegisterTypes. The
                    // null-conditional skips a null entry.
                    module?.RegisterTypes(containerRegistry);
                }
            }
            #region TabbedPageRegistrations for appshell features
            // Registered by name rather than through a module, so resolving TabbedBasePage with a
            // name such as "CalendarPage" yields that page.
            containerRegistry.GetContainer().RegisterType<TabbedBasePage, DashboardPage>(nameof(DashboardPage));
            containerRegistry.GetContainer().RegisterType<TabbedBasePage, PaymentsPage>(nameof(PaymentsPage));
            containerRegistry.GetContainer().RegisterType<TabbedBasePage, CalendarPage>(nameof(CalendarPage));
            containerRegistry.GetContainer().RegisterType<TabbedBasePage, DocumentsPage>(nameof(DocumentsPage));
            containerRegistry.GetContainer().RegisterType<TabbedBasePage, MainMenuPage>(nameof(MainMenuPage));
            #endregion
        }

        private static void RegisterMappings(IContainerRegistry containerRegistry)
        {
            Enum.Parse(typeof(HelpTextModule), "None", true);
            // One expression collects the maps from every module. The filter below accepts
            // non-generic methods, and generic definitions only when none of their type parameters
            // has a constraint or a constraint attribute. For example, Enumerable.Select passes,
            // while a method constraining T to struct does not.
            var mapperConfigExpression = new MapperConfigurationExpression();
            // Flattening a string member (WorkOrder.StatusColor from Status) looks through LINQ's
            // extension methods; on newer runtimes those include generics with constraints that
            // AutoMapper 10 can't close over char, so they are not offered.
            mapperConfigExpression.ShouldMapMethod = method => !method.IsGenericMethodDefinition
                || method.GetGenericArguments().All(argument => argument.GenericParameterAttributes == System.Reflection.GenericParameterAttributes.None
                                                                && argument.GetGenericParameterConstraints().Length == 0);

            //Create mapping for all modules
            foreach (var module in containerRegistry.GetContainer().ResolveAll<IModule>().ToList())
            {
                // Modules that aren't IVelberelModule contribute no maps.
                if (module is IVelberelModule velberelModule)
                {
                    velberelModule.RegisterMappings(mapperConfigExpression);
                }
            }

            // The maps are fixed when MapperConfiguration is built here. The single Mapper
            // instance is then shared by every resolve of IMapper.
            containerRegistry.RegisterInstance<IMapper>(new Mapper(new MapperConfiguration(mapperConfigExpression)));
        }

        /// <summary>
        /// The HTTP clients are singletons shared by all resolvers. Each module is a named IModule
        /// registration keyed by its type name, because Unity's ResolveAll returns only named
        /// registrations.
        /// </summary>
        private static void RegisterModules(IContainerRegistry registry)
        {
            registry.RegisterSingleton<IHttpClient, SelviRo.Core.Services.HttpClients.VelberelHttpClient>();
            registry.RegisterSingleton<INoAuthHttpClient, NoAuthHttpClient>();

            registry.Register<IModule, AuthModule>(nameof(AuthModule));
            registry.Register<IModule, AppCustomizationModule>(nameof(AppCustomizationModule));
            registry.Register<IModule, CoreModule>(nameof(CoreModule));
            registry.Register<IModule, ConfigModule>(nameof(ConfigModule));
            registry.Register<IModule, PhotosModule>(nameof(PhotosModule));
            registry.Register<IModule, CalendarModule>(nameof(CalendarModule));
            registry.Register<IModule, DashboardModule>(nameof(DashboardModule));
            registry.Register<IModule, DirectoryModule>(nameof(DirectoryModule));
            registry.Register<IModule, DocumentsModule>(nameof(DocumentsModule));
            registry.Register<IModule, HOAstModule>(nameof(HOAstModule));
            registry.Register<IModule, FAQModule>(nameof(FAQModule));
            registry.Register<IModule, MessageCenterModule>(nameof(MessageCenterModule));
            registry.Register<IModule, ProfileModule>(nameof(ProfileModule));
            registry.Register<IModule, NewsModule>(nameof(NewsModule));
            registry.Register<IModule, CommonModule>(nameof(CommonModule));
            registry.Register<IModule, PaymentsModule>(nameof(PaymentsModule)); 
            registry.Register<IModule, ViolationsModule>(nameof(ViolationsModule));
            registry.Register<IModule, WorkOrderModule>(nameof(WorkOrderModule));
            registry.Register<IModule, AccRequestsModule>(nameof(AccRequestsModule));
            registry.Register<IModule, BoardOverviewModule>(nameof(BoardOverviewModule));
            registry.Register<IModule, ReservationModule>(nameof(ReservationModule));
            registry.Register<IModule, HomeOwnerModule>(nameof(HomeOwnerModule));
            registry.Register<IModule, AIBotModule>(nameof(AIBotModule));
            registry.Register<IModule, ContentHubModule>(nameof(ContentHubModule));
        }
        private void RunInBackground()
        {
            // One timer serves start, sleep and resume: it keeps repeating, so a later call
            // starts no second one.
            if (_backgroundSyncStarted)
            {
                return;
            }
            _backgroundSyncStarted = true;
            // The interval comes from AppConfig in minutes, and returning true keeps the timer
            // repeating.
            Device.StartTimer(TimeSpan.FromMinutes(AppConfig.BackgroundMessageInterval), () =>
            {
                // The sync runs on the thread pool so the timer callback returns at once. An
                // exception ends only that tick's run, and the next tick tries again.
                _ = Task.Run(async () =>
                {
                    try
                    {
                        // BackGroundSync is resolved on each tick from the container stored in
                        // RegisterTypes.
                        await _appContainer.Resolve<BackGroundSync>().AppBadgeMessageCountThread();
                    }
                    catch (Exception)
                    { }
                });
                return true;
            });
        }
        /// <summary>
        /// If the customization service resolves to null, no first-page navigation happens here.
        /// Otherwise resources are populated before navigating, so the first page sees them.
        /// </summary>
        private void LoadAppCustomization()
        {
            var appCustomizationService = _appContainer.Resolve<IAppCustomizationService>();

            if (appCustomizationService is null)
            {
                return;
            }

            var task = Task.Run(async () =>
            {
                try
                {
                    await appCustomizationService.PopulateAppResources();

                    // If onboarding was already shown, franchise builds go to the auth page and
                    // other builds go to login. If it wasn't shown, the app shows OnBoardingPage
                    // first.
                    if (AppCache.IsOnBoardingShown)
                    {
                        if (AppConfig.IsFranchise)
                        {
                            await NavigationService.NavigateAsync(PageNameConstants.NAMEOF_AUTH_PAGE);

                        }
                        else
                        {
                            await NavigationService.NavAndAlertAsync(PageNameConstants.NAMEOF_LOGIN_PAGE);
                        }
                    }
                    else
                    {
                        await NavigationService.NavAndAlertAsync("OnBoardingPage");
                    }
                }
                catch (Exception ex)
                {
                    // Failures in populating or navigating are written as a stack trace, and the
                    // task still completes normally.
                    await Console.Error.WriteLineAsync(ex.StackTrace);
                }
            });
            try
            {

                // Blocks OnInitialized until resources are loaded and the first navigation has
                // finished.
                task.Wait();

            }
            catch (Exception ex)
            {
                // Reached only if Wait itself throws; the stack trace goes to standard error.
                Console.Error.WriteLineAsync(ex.StackTrace);

            }

        }
    }
}
