/*
 * Part of the board overview module that fills the dependency container with the module's
 * services: a named menu builder, then each board feature's service client paired with its
 * service. Every pair is registered with Prism's plain Register, so each resolve produces a new
 * instance. Once the module's own registrations are in place, the method hands the registry to the
 * base class.
 */
using AutoMapper;
using SelviRo.BoardOverview.DTOs;
using SelviRo.BoardOverview.Models;
using SelviRo.BoardOverview.Models.BoardAccountReceivables;
using SelviRo.BoardOverview.Models.BoardInvoiceApproval;
using SelviRo.BoardOverview.Models.BoardWorkOrdersReview;
using SelviRo.BoardOverview.ServiceClients.AccountsReceivables;
using SelviRo.BoardOverview.ServiceClients.AccReview;
using SelviRo.BoardOverview.ServiceClients.ActionItems;
using SelviRo.BoardOverview.ServiceClients.InvoiceApproval;
using SelviRo.BoardOverview.ServiceClients.Tasks;
using SelviRo.BoardOverview.ServiceClients.Violations;
using SelviRo.BoardOverview.ServiceClients.WorkOrders;
using SelviRo.BoardOverview.Services;
using SelviRo.BoardOverview.Services.AccountReceivable;
using SelviRo.BoardOverview.Services.AccReview;
using SelviRo.BoardOverview.Services.ActionItems;
using SelviRo.BoardOverview.Services.InvoiceApproval;
using SelviRo.BoardOverview.Services.Tasks;
using SelviRo.BoardOverview.Services.Violations;
using SelviRo.BoardOverview.Services.WorkOrder;
using SelviRo.BoardOverview.Services.WorkOrders;
using SelviRo.Core;
using SelviRo.Core.DTOs;
using SelviRo.Core.Services;
using SelviRo.Violations.Models;
using SelviRo.WorkOrder.DTOs;
using SelviRo.WorkOrder.Models;
using Prism.Ioc;
using Xamarin.Forms;

namespace SelviRo.Modules
{
    public partial class BoardOverviewModule : VelberelModuleBase
    {
        public override void RegisterServices(IContainerRegistry registry)
        {
            // The name keys this registration, so this IMenuBuilder can sit beside other named
            // IMenuBuilder registrations and must be resolved by that same name.
            registry.Register<IMenuBuilder, BoardOverviewMenuBuilder>( "BoardOverviewMenuBuilder");
            // Each pair maps an interface to its implementation; registration only records the
            // mapping, so constructor dependencies between these types are resolved later and the
            // order of these lines does not matter to them.
            registry.Register<IBoardTasksService, BoardTasksService>();
            registry.Register<IBoardTaskServiceClient, BoardTaskServiceClient>();
            registry.Register<IBoardWorkOrderServiceClient, BoardWorkOrderServiceClient>();
            registry.Register<IBoardWorkOrderService, BoardWorkOrderService>();
            registry.Register<IBoardViolationServiceClient, BoardViolationServiceClient>();
            registry.Register<IBoardViolationService, BoardViolationService>();
            registry.Register<IPortfolioBoardTaskServiceClient, PortfolioBoardTaskServiceClient>();
            registry.Register<IPortfolioBoardTaskService, PortfolioBoardTaskService>();
            registry.Register<IBoardInvoiceApprovalServiceClient, BoardInvoiceApprovalServiceClient>();
            registry.Register<IBoardInvoiceApprovalService, BoardInvoiceApprovalService>();
            registry.Register<IBoardAccountsReceivablesServiceClient, BoardAccountsReceivableServiceClient>();
            registry.Register<IBoardAccountsReceivablesService, BoardAccountsReceivableService>();
            registry.Register<IBoardACCServiceClient, BoardACCServiceClient>();
            registry.Register<IBoardACCService, BoardACCService>();
            // Calling the base last lets the base class add its registrations to the same registry
            // after the module's own.
            base.RegisterServices(registry);
        }
    }
}
