/*
 * Contract for the dashboard view model. It exposes the section titles, paired show and hide flags
 * for each tile, account details, the balance-type choice with its displayed balance, and the
 * commands the page binds to.
 */
using System.Collections.Generic;

using SelviRo.Core.Services;
using SelviRo.Payments.Models;
using SelviRo.Core.ViewModels;
using SelviRo.Dashboard.Models;

using Xamarin.Forms;

namespace SelviRo.Dashboard.ViewModels
{
  public interface IDashboardViewModel : IViewModel
  {
    string ViolationTitle { get; set; }
    string WorkOrderTitle { get; set; }
    string AccRequestTitle { get; set; }
    string BoardTasktTitle { get; set; }
    string BoardAccountsReceivableTitle { get; set; }
    string BoardACCTitle { get; set; }
    string PortfolioBoardTaskTitle { get; set; }
    string BoardViolationTitle { get; set; }
    string BoardWorkOrderTitle { get; set; }
    string BoardInvoiceApprovalTitle { get; set; }
    string ContentHubTitle { get; set; }
    string ContentHubPreviewText { get; set; }
    string AssociationName { get; set; }
    string AccountNumber { get; set; }
    string Location { get; set; }
    /// <summary>
    /// This flag and the next one form a pair. They expose only a getter, so a view can read them
    /// through this interface but cannot set them.
    /// </summary>
    bool ShouldShowWorkOrdersImage { get; }
    bool ShouldShowWorkOrdersImageNegative { get; }
    bool IsPaymentModuleAvailable { get; set; }
    bool IsSubledgersAvailable { get; set; }
    bool ShowFutureBalance { get; set; }
    /// <summary>
    /// Holds the loaded DashboardDataModel that the count and balance members draw on.
    /// </summary>
    DashboardDataModel DashboardData { get; set; }
    bool ShouldShowViolationsImage { get; }
    bool ShouldShowViolationsImageNegative { get; }
    bool ShouldShowAccRequestsImage { get; }
    bool ShouldShowAccRequestsImageNegative { get; }
    bool ShouldShowAccountInfo { get; }
    bool ShouldShowBoardTasks { get; }
    bool ShouldShowBoardViolations { get; }
    bool ShouldShowBoardWorkOrders { get; }
    bool ShouldShowPortfolioBoardTask { get; }
    bool ShouldShowBoardAccountsReceivables { get; }
    bool ShouldShowBoardAcc { get; }
    bool ShouldShowBoardInvoiceApproval { get; }
    bool ShouldShowBoardOverview { get; set; }
    bool ShouldShowContentHub { get; }
    /// <summary>
    /// The options offered for choosing a balance type.
    /// </summary>
    List<AccountBalanceModel> AccountBalanceTypeList { get; set; }
    string HomeOwnerBalance { get; set; }
    string HomeOwnerBalanceText { get; set; }
    /// <summary>
    /// The chosen entry, expected to be one of the items in AccountBalanceTypeList.
    /// </summary>
    AccountBalanceModel SelectedAccountType { get; set; }
    PaymentResponseModel PaymentResponseModel { get; set; }
    /// <summary>
    /// Exposes only a getter, so a view cannot assign the balance color through this interface.
    /// </summary>
    Color BalanceColor { get; }
    Command GoToPaymentsCommand { get; }
    Command OnOpenPage { get; }
    Command OnAccountInfoTapped { get; }
    Command OnAddAccountTapped { get; }
  }
}
