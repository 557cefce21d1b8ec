using Xamarin.Forms.Xaml;
using SelviRo;
using SelviRo.Core.Services.Sessions;
using Prism.Ioc;
using SelviRo.Config.Module;
using SelviRo.AccRequests.Module;
using SelviRo.News.Module;
using SelviRo.BoardOverview.Module;
using SelviRo.Core.Services.REST;
using SelviRo.Reservation.Module;
using SelviRo.Calendar.Module;
using SelviRo.Violations.Module;
using ServiceModule = SelviRo.Core.Module.CoreModule;
using SelviRo.Dashboard.Module;
using Xamarin.Forms;
using SelviRo.Profile.Module;
using SelviRo.FAQs.Module;
using SelviRo.HOAst;
using SelviRo.WorkOrder.Module;
using SelviRo.MessageCenter.Module;
using SelviRo.HomeOwners.Module;
using SelviRo.Directory.Module;
using Prism;
using Prism.Unity;
using SelviRo.Core.Services;
using SelviRo.Photos.Module;
using SelviRo.AIBot.Module;
using SelviRo.Documents.Module;
using SelviRo.Core.ViewModels;
using SelviRo.Payments.Module;
using SelviRo.Core.Module;

namespace SelviRo
{
    /// <summary>
    /// Base for App. Prism declares both overrides abstract, so they are stubbed here and App
    /// supplies the real versions.
    /// </summary>
    public class PrismExtender : PrismApplication
    {
        /// <summary>
        /// The platform initializer registers the platform-specific services.
        /// </summary>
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
