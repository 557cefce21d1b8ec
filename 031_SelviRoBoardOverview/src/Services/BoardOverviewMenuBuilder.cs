/*
 * Adds board feature entries to the app's main menu based on configuration. Build checks seven
 * features in a fixed order and, for each whose config detail exists with WidgetAvailable set,
 * appends an item to the first menu group whose SectionId is WORK, so the menu order follows the
 * order of the checks. Each item gets the configured Title, or a localized default when that title
 * is blank, along with an image source and the name of its page type.
 */
using System.Collections.Generic;
using System.Linq;
using SelviRo.Core.Enums.Config;
using SelviRo.Core.Icons;
using SelviRo.Core.Localization;
using SelviRo.Core.Models;
using SelviRo.Core.Models.Config;
using SelviRo.Core.Services;

namespace SelviRo.BoardOverview.Services
{
    public class BoardOverviewMenuBuilder : MenuBuilderBase
    {
        public override void Build(IList<GroupedMenuItem> mainMenuItems, IConfigDetails configDetails)
        {
            // A missing detail turns into false through ?? and the feature is skipped; if no WORK
            // group exists, ?. skips the Add and no error is raised.
            var task = configDetails.GetConfigDetail(ConfigType.BoardTasks);
            // The group is looked up again for each feature, and nameof passes only the page class
            // name as a string, for example "BoardOverviewTasksPage".
            if (task?.WidgetAvailable ?? false)
                mainMenuItems.FirstOrDefault(item => item.SectionId == MenuSection.WORK)?.Add(new MoreMenuItem(
                    string.IsNullOrWhiteSpace(task.Title)
                        ? StringResources.MenuItemBoardTasks
                        : task.Title,
                    ImageSources.BoardTasks,
                    nameof(Views.Tasks.BoardOverviewTasksPage)));

            // The accounts receivable entry, guarded the same way, is appended after the tasks
            // entry.
            var accountRecievables = configDetails.GetConfigDetail(ConfigType.AccountReceivables);
            if (accountRecievables?.WidgetAvailable ?? false)
                mainMenuItems.FirstOrDefault(item => item.SectionId == MenuSection.WORK)?.Add(new MoreMenuItem(
                    string.IsNullOrWhiteSpace(accountRecievables.Title)
                        ? StringResources.MenuItemBoardAccountsReceivable
                        : accountRecievables.Title,
                    ImageSources.BoardAccountsReceivable,
                    nameof(Views.AccountReceivable.AccountsReceivablePage)));

            // The portfolio board action items entry takes its default text from a dashboard
            // string rather than a menu string.
            var porfolioBoardActionItems = configDetails.GetConfigDetail(ConfigType.PortfolioBoardActionItems);
            if (porfolioBoardActionItems?.WidgetAvailable ?? false)
                mainMenuItems.FirstOrDefault(item => item.SectionId == MenuSection.WORK)?.Add(new MoreMenuItem(
                    string.IsNullOrWhiteSpace(porfolioBoardActionItems.Title)
                        ? StringResources.DashboardPagePortfolioBoardActionItems
                        : porfolioBoardActionItems.Title,
                    ImageSources.PortfolioBoardTasks,
                    nameof(Views.ActionItems.BoardOverviewPortfolioBoardActionItemsPage)));

            // The account review entry is driven by the AccountsReviews config type.
            var accountReviews = configDetails.GetConfigDetail(ConfigType.AccountsReviews);
            if (accountReviews?.WidgetAvailable ?? false)
                mainMenuItems.FirstOrDefault(item => item.SectionId == MenuSection.WORK)?.Add(new MoreMenuItem(
                    string.IsNullOrWhiteSpace(accountReviews.Title)
                        ? StringResources.MenuItemACCReview
                        : accountReviews.Title,
                    ImageSources.AccReview,
                    nameof(Views.AccReview.AccReviewsPage)));

            // The violations entry opens BoardOverviewViolationsPage.
            var violations = configDetails.GetConfigDetail(ConfigType.BoardViolation);
            if (violations?.WidgetAvailable ?? false)
                mainMenuItems.FirstOrDefault(item => item.SectionId == MenuSection.WORK)?.Add(new MoreMenuItem(
                    string.IsNullOrWhiteSpace(violations.Title)
                        ? StringResources.MenuItemViolationsReview
                        : violations.Title,
                    ImageSources.Violations,
                    nameof(Views.Violations.BoardOverviewViolationsPage)));

            // The work orders entry opens BoardWorkOrdersPage.
            var workOrders = configDetails.GetConfigDetail(ConfigType.BoardWorkOrder);
            if (workOrders?.WidgetAvailable ?? false)
                mainMenuItems.FirstOrDefault(item => item.SectionId == MenuSection.WORK)?.Add(new MoreMenuItem(
                    string.IsNullOrWhiteSpace(workOrders.Title)
                        ? StringResources.MenuItemBoardWorkOrdersReview
                        : workOrders.Title,
                    ImageSources.WorkOrder,
                    nameof(Views.WorkOrders.BoardWorkOrdersPage)));
            
            // The invoice approval entry is appended last of the seven, so it ends this builder's
            // items in the WORK group.
            var invoices = configDetails.GetConfigDetail(ConfigType.Invoices);
            if (invoices?.WidgetAvailable ?? false)
                mainMenuItems.FirstOrDefault(item => item.SectionId == MenuSection.WORK)?.Add(new MoreMenuItem(
                    string.IsNullOrWhiteSpace(invoices.Title)
                        ? StringResources.MenuItemBoardInvoiceApproval
                        : invoices.Title,
                    ImageSources.BoardInvoiceApproval,
                    nameof(Views.InvoiceApproval.InvoiceApprovalsPage)));
        }
    }
}
