/*
 * Gathers fixed string names for the app's pages as read-only static fields, one field per page.
 */
namespace SelviRo.Core
{
  public static class PageNameConstants
  {
    /// <summary>
    /// These are static readonly rather than const, so they are read at run time and cannot serve
    /// as switch case labels, patterns or attribute arguments.
    /// </summary>
    public static readonly string NAMEOF_LOGIN_PAGE = "LoginPage";
    public static readonly string NAMEOF_AUTH_PAGE = "AuthPage";
    public static readonly string NAMEOF_SWITCH_ACCOUNT_PAGE = "SwitchAccountPage";
    public static readonly string NAMEOF_ADD_ACCOUNT_PAGE = "AddAccountPage";
    public static readonly string NAMEOF_ATTACHMENT_PAGE = "AttachmentPage";
    public static readonly string NAMEOF_REGISTRATION_PAGE = "RegistrationPage";
    public static readonly string NAMEOF_DASHBOARD_PAGE = "DashboardPage";
    public static readonly string NAMEOF_TABBED_ITEMS_PAGE = "TabbedItemsPage";
    public static readonly string NAMEOF_ACCOUNT_INFO_PAGE = "AccountInfoPage";
    public static readonly string NAMEOF_MYPROFILE_PAGE = "MyProfilePage";
    public static readonly string NAMEOF_PAYMENTS_PAGE = "PaymentsPage";
    public static readonly string NAMEOF_CALENDAR_PAGE = "CalendarPage";
    public static readonly string NAMEOF_MAINMENU_PAGE = "MainMenuPage";
    public static readonly string NAMEOF_DOCUMENTS_PAGE = "DocumentsPage";
    public static readonly string NAMEOF_VIOLATIONS_PAGE = "ViolationsPage";
    public static readonly string NAMEOF_WORK_ORDERS_PAGE = "WorkOrdersPage";
    public static readonly string NAMEOF_ACC_REQUESTS_PAGE = "AccRequestsPage";

    /// <summary>
    /// From here on the field names do not map mechanically to their values: this one holds
    /// "BoardOverviewTasksPage", and the invoice, receivables and review fields below drop the
    /// Board prefix, so copy the string rather than deriving it from the field name.
    /// </summary>
    public static readonly string NAMEOF_BOARD_TASKS_PAGE = "BoardOverviewTasksPage";
    public static readonly string NAMEOF_BOARD_VIOLATIONS_REVIEW_PAGE = "BoardOverviewViolationsPage";

    public static readonly string NAMEOF_BOARD_WORK_ORDERS_REVIEW_PAGE = "BoardWorkOrdersPage";

    public static readonly string NAMEOF_BOARD_ACTION_ITEMS_PAGE =
      "BoardOverviewPortfolioBoardActionItemsPage";

    public static readonly string NAMEOF_BOARD_INVOICE_APPROVAL_PAGE = "InvoiceApprovalsPage";

    public static readonly string NAMEOF_BOARD_ACCOUNTS_RECEIVABLE_PAGE =
      "AccountsReceivablePage";

    public static readonly string NAMEOF_BOARD_ACC_REVIEW_PAGE =
      "AccReviewsPage";
  }
}
