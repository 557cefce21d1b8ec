/*
 * Base Prism application that passes the platform initializer to PrismApplication and overrides
 * the startup and type-registration hooks with empty bodies.
 */
using Xamarin.Forms.Xaml;
using SelviRo;
using Prism.Ioc;
using Xamarin.Forms;
using Prism;
using Prism.Unity;
using SelviRo.Core.Services;
using SelviRo.Core.ViewModels;

namespace SelviRo
{
    public class PrismExtender : PrismApplication
    {
        public PrismExtender(IPlatformInitializer initializer)
            : base(initializer)
        {
        }

        protected override void OnInitialized()
        {
        }

        protected override void RegisterTypes(IContainerRegistry containerRegistry)
        {
        }
    }
}
