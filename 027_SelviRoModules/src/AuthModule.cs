/*
 * Adds authentication to the app: the login selection page and the auth page are bound to their
 * view models for navigation, and the auth service interface is mapped to its implementation.
 */
using SelviRo.Auth.Services;
using SelviRo.Auth.Views;
using SelviRo.Core;
using Prism.Ioc;
using SelviRo.Auth.ViewModel;

namespace SelviRo.Modules
{
    public class AuthModule : VelberelModuleBase
    {
        public override void RegisterNavigation(IContainerRegistry registry)
        {
            registry.RegisterForNavigation<SelectLoginPage, SelectLoginViewModel>();
            registry.RegisterForNavigation<AuthPage, AuthViewModel>();
            base.RegisterNavigation(registry);
        }

        public override void RegisterServices(IContainerRegistry registry)
        {
            // Prism's Register is transient, so each resolve gets a new AuthService.
            registry.Register<IAuthService, AuthService>();
            base.RegisterServices(registry);

        }

    }
}
