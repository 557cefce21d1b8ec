/*
 * Registers the board overview screens with the Prism container so they can be reached by
 * navigation, pairing each page type with the view model that backs it. The single override adds
 * pairs for tasks, violations, work orders, invoice approval, action items, accounts receivable
 * and account reviews, then passes the same registry on to the base class. No state is kept
 * between calls, and all the work happens in this one registration pass.
 */
using SelviRo.BoardOverview.ViewModels.AccountReceivable;
using SelviRo.BoardOverview.ViewModels.AccReview;
using SelviRo.BoardOverview.ViewModels.ActionItems;
using SelviRo.BoardOverview.ViewModels.InvoiceApproval;
using SelviRo.BoardOverview.ViewModels.Tasks;
using SelviRo.BoardOverview.ViewModels.Violations;
using SelviRo.BoardOverview.ViewModels.WorkOrders;
using SelviRo.BoardOverview.Views;
using SelviRo.BoardOverview.Views.AccountReceivable;
using SelviRo.BoardOverview.Views.AccReview;
using SelviRo.BoardOverview.Views.ActionItems;
using SelviRo.BoardOverview.Views.InvoiceApproval;
using SelviRo.BoardOverview.Views.Tasks;
using SelviRo.BoardOverview.Views.Violations;
using SelviRo.BoardOverview.Views.WorkOrders;
using SelviRo.Core;
using Prism.Ioc;

namespace SelviRo.Modules
{
    public partial class BoardOverviewModule : VelberelModuleBase
    {
        /// <summary>
        /// Each pair registered here must already be in the registry before a navigation request
        /// can name that page.
        /// </summary>
        public override void RegisterNavigation(IContainerRegistry registry)
        {
            // With no name argument, Prism uses the page type's class name as the navigation key.
            // Renaming a page class therefore changes the string that callers must navigate to.
            registry.RegisterForNavigation<BoardOverviewTasksPage, BoardOverviewTasksViewModel>();
            registry.RegisterForNavigation<BoardOverviewTaskMessagesPage, BoardOverviewTaskMessagesViewModel>();
            registry.RegisterForNavigation<BoardOverviewTaskMessagePage, BoardOverviewTaskMessageViewModel>();
            registry.RegisterForNavigation<NewBoardOverviewTaskMessagePage, NewBoardOverviewTaskMessageViewModel>();
            registry.RegisterForNavigation<BoardOverviewTaskViolationsPage, BoardOverviewTaskViolationsViewModel>();
            registry.RegisterForNavigation<BoardOverviewTaskWorkOrdersPage, BoardOverviewTaskWorkOrdersViewModel>();
            // The view model names here differ from the page names. Only the page name forms the
            // key, and the view model type is used just for binding.
            registry.RegisterForNavigation<BoardOverviewViolationsPage, BoardViolationsViewModel>();
            registry.RegisterForNavigation<BoardOverviewViolationDetailsPage, BoardViolationDetailsViewModel>();
            registry.RegisterForNavigation<BoardWorkOrdersPage, BoardWorkOrdersViewModel>();
            registry.RegisterForNavigation<BoardWorkOrderDetailsPage, BoardWorkOrderDetailsViewModel>();
            // Each step of the invoice approval flow gets its own page and key, so it can be
            // pushed separately from the others.
            registry.RegisterForNavigation<InvoiceApprovalApprovePage, InvoiceApprovalApproveViewModel>();
            registry.RegisterForNavigation<InvoiceApprovalsPage, InvoiceApprovalsViewModel>();
            registry.RegisterForNavigation<InvoiceApprovalDetailsPage, InvoiceApprovalDetailsViewModel>();
            registry.RegisterForNavigation<InvoiceApprovalDeclineReasonPage, InvoiceApprovalDeclineReasonViewModel>();
            registry.RegisterForNavigation<InvoiceApprovalPreviewPage, InvoiceApprovalPreviewViewModel>();
            registry.RegisterForNavigation<InvoiceApprovalVendorPaymentsPage, InvoiceApprovalVendorPaymentsViewModel>();
            // The view model type is referenced exactly as it is declared. Renaming that class
            // means changing this line to match.
            registry.RegisterForNavigation<InvoiceApprovalPriorApproversPage, InvoicApprovalePriorApproversViewModel>();
            registry.RegisterForNavigation<InvoiceApprovalMultipleInvoicePage, InvoiceApprovalMultipleInvoiceViewModel>();
            registry.RegisterForNavigation<BoardOverviewPortfolioBoardActionItemsPage, BoardOverviewPortfolioBoardActionItemsViewModel>();
            registry.RegisterForNavigation<BoardOverviewPortfolioBoardActionItemsUnreadMessagesPage, BoardOverviewPortfolioBoardActionItemsUnreadMessagesViewModel>();
            registry.RegisterForNavigation<PortFolioBoardTaskItemsNotePage, PortFolioBoardTaskItemsNoteViewModel>();
            registry.RegisterForNavigation<BoardOverviewPortfolioBoardActionItemsNewMessagePage, BoardOverviewPortfolioBoardActionItemsNewMessageViewModel>();
            // The accounts receivable list and its related activity, ledger and violation detail
            // screens are registered in this same pass.
            registry.RegisterForNavigation<AccountsReceivablePage, AccountsReceivableViewModel>();
            registry.RegisterForNavigation<ViolationsActivityPage, ViolationsActivityViewModel>();
            registry.RegisterForNavigation<WorkOrderActivityPage, WorkOrderActivityViewModel>();
            registry.RegisterForNavigation<CollectionActivityPage, CollectionActivityViewModel>();
            registry.RegisterForNavigation<AccountReceivableLedgerPage, AccountReceivableLedgerViewModel>();
            registry.RegisterForNavigation<BoardAccountsReceivableViolationDetailsPage, BoardAccountsReceivableViolationDetailsViewModel>();
            registry.RegisterForNavigation<AccReviewsPage, AccReviewViewModel>();
            registry.RegisterForNavigation<AccReviewDetailsPage, AccReviewDetailsViewModel>();
            registry.RegisterForNavigation<AccReviewNotePage, AccReviewNoteViewModel>();
            registry.RegisterForNavigation<NewCommitteeNotePage, NewCommitteeNotesViewModel>();
            // The base registrations run after this module's own pairs, and the same registry is
            // handed to them.
            base.RegisterNavigation(registry);
        }
    }
}
