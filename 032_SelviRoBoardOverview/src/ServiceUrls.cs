/*
 * Holds the relative endpoint paths that the board overview's service clients call, grouped by
 * area: violations, accounts receivable, tasks, invoice approval, ACC review, portfolio tasks and
 * work orders. Each entry is a public static string that is joined to a base address elsewhere, so
 * its text has to match the route the server exposes. The fields are neither const nor readonly,
 * so any code can reassign one at runtime, and every later reader in the process then sees the new
 * value.
 */
namespace SelviRo.BoardOverview
{
    /// <summary>
    /// A static class, so it is never instantiated and its paths are read as ServiceUrls.FieldName.
    /// </summary>
    public static class ServiceUrls
    {
        #region Board_Violation_

        /// <summary>
        /// Violation paths begin with a slash and end without one, the same shape as the task,
        /// invoice and ACC groups.
        /// </summary>
        public static string GetBoardViolationUrl = "/BoardViolationService/GetBoardViolationList";
        public static string GetBoardViolationDetailUrl = "/BoardViolationService/GetBoardViolationDetailByID";
        public static string GetBoardViolationAttachmentUrl = "/BoardViolationService/GetBoardViolationAttachment";

        #endregion

        #region AccountsReceivable

        /// <summary>
        /// Unlike the slash-prefixed groups, the accounts receivable paths have no leading slash
        /// but do end with one, so joining them to a base address gives a different separator
        /// pattern; keep both shapes in mind when editing either side.
        /// </summary>
        public static string Getboardaccountreceivableurl = "BoardAccountsReceivablesService/GetBoardAccountReceivableList/";
        public static string Getboardaccountreceivableoptionlisturl = "BoardAccountsReceivablesService/GetBoardAccountReceivableListOptionList/";
        public static string Getboardaccountreceivableviolationsurl = "BoardAccountsReceivablesService/GetBoardARCViolation/";
        public static string Getboardaccountreceivableviolationdetailurl = "BoardAccountsReceivablesService/GetViolationDetailOfBoardAccountReceivables/";

        /// <summary>
        /// These three entries drop the lowercase naming of the lines above but keep the same
        /// service prefix; the ledger path spells its action GetARCAccountLeader, and that text has
        /// to stay as the route expects.
        /// </summary>
        public static string GetBoardReceivableWorkOrderListURL = "BoardAccountsReceivablesService/GetBoardARCWorkOrder/";
        public static string GetBoardReceivableARCCollectionListURL = "BoardAccountsReceivablesService/GetBoardARCCollection/";
        public static string GetBoardReceivableLedgerListURL = "BoardAccountsReceivablesService/GetARCAccountLeader/";
        #endregion

        #region Board_Task_

        /// <summary>
        /// AddBoardTaskMessageUrl and SaveBoardTaskMessageUrl point at separate actions, one named
        /// for message attachments and one for new messages.
        /// </summary>
        public static string GetBoardTaskListUrl = "/BoardTaskService/GetBoardTaskList";
        public static string AddBoardTaskMessageUrl = "/BoardTaskService/AddBoardTaskMessageAttachment";
        public static string GetBoardTaskMessagesUrl = "/BoardTaskService/GetBoardTaskMessage";
        public static string GetBoardTaskViolationUrl = "/BoardTaskService/GetBoardTaskViolation";
        public static string GetBoardTaskWorkOrderUrl = "/BoardTaskService/GetBoardTaskWorkOrder";
        public static string GetBoardTaskCollectionUrl = "/BoardTaskService/GetBoardTaskCollection";
        public static string GetBoardTaskAccountLeaderUrl = "/BoardTaskService/GetBoardTaskAccountLeader";
        public static string SaveBoardTaskMessageUrl = "/BoardTaskService/SaveNewMessage";
        public static string GetBoardTaskAttachmentUrl = "/BoardTaskService/GetBoardTaskAttachment";
        #endregion

        #region Board_Invoice_

        /// <summary>
        /// Approving and declining an invoice are separate actions, not one action with a flag.
        /// </summary>
        public static string GetInvoiceListUrl = "/BoardInvoiceApprovalService/GetListOfInvoices";
        public static string SaveApproveInvoiceUrl = "/BoardInvoiceApprovalService/ApproveInvoice";
        public static string SaveDeclineInvoiceUrl = "/BoardInvoiceApprovalService/DeclineInvoice";
        public static string GetInvoiceDetailsUrl = "/BoardInvoiceApprovalService/GetInvoiceDetail";
        public static string GetInvoiceAttachmentUrl = "/BoardInvoiceApprovalService/GetInvoiceAttachment";
        public static string GetVendorRecentPaymentUrl = "/BoardInvoiceApprovalService/GetVendorRecentPayment";
        public static string GetPriorApproversUrl = "/BoardInvoiceApprovalService/GetPriorApprovers";
        public static string GetMultipleInvoices = "/BoardInvoiceApprovalService/GetMultipleInvoice";
        #endregion

        #region Board_ACC_
        /// <summary>
        /// These field names lack the Url suffix used in most other groups, so search for them by
        /// their ACC names.
        /// </summary>
        public static string GetBoardAccReviewList = "/BoardACCService/GetBoardACCList";
        public static string GetBoardAccDetailsById = "/BoardACCService/GetBoardACCDetailByID";
        public static string GetBoardAccAttachment = "/BoardACCService/GetBoardACCAttachment";
        public static string SaveBoardAccCommitteeDecision = "/BoardACCService/SaveCommitteeDecision";
        public static string SaveBoardAccComment = "/BoardACCService/SaveBoardACCComment";
        #endregion

        #region Project_Tasks_

        /// <summary>
        /// Portfolio task paths end with a slash, and the save path spells its action
        /// SavePortfoilioNewMessage, which has to match the route exactly.
        /// </summary>
        public static string GetPortfolioBoardTaskListUrl = "/PortfolioBoardTask/GetPortfolioBoardTasks/";
        public static string GetPortfolioBoardTaskMessageUrl = "/PortfolioBoardTask/GetPortfolioBoardTaskMessage/";
        public static string SaveNewPortfolioBoardTaskMessageUrl = "/PortfolioBoardTask/SavePortfoilioNewMessage/";
        public static string GetPortfolioBoardTaskAttachmentUrl = "/PortfolioBoardTask/GetPortfolioBoardTaskAttachment/";
        #endregion

        #region WorkOrder_Board_
        /// <summary>
        /// Every work order path ends with a slash, like the portfolio and accounts receivable
        /// groups.
        /// </summary>
        public static string GetWorkOrderLocationTypeListUrl = "/BoardWorkOrderService/GetWOLocationTypeList/";
        public static string GetWorkOrderTypeListUrl = "/BoardWorkOrderService/GetWorkOrderTypeList/";
        public static string GetBoardWorkOrderListUrl = "/BoardWorkOrderService/GetBoardWorkOrder/";
        public static string GetBoardWorkOrderDetailsByIdUrl = "/BoardWorkOrderService/GetBoardWorkOrderDetail/";
        public static string GetBoardWorkOrderAttachmentByIdUrl = "/BoardWorkOrderService/GetBoardWorkOrderAttachmentByID/";
        public static string AddBoardWorkOrderAttachmentUrl = "/BoardWorkOrderService/AddBoardWorkOrderAttachment/";

        /// <summary>
        /// The field is named for notes, but its path targets the AddBoardWorkOrderComment action,
        /// and it lacks the Url suffix of its neighbours.
        /// </summary>
        public static string AddBoardWorkOrderNotesById = "/BoardWorkOrderService/AddBoardWorkOrderComment/";
        #endregion
    }
}
