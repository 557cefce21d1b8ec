/*
 * Carries the counts, balance and payment-block flags shown on the dashboard, with balance-type
 * options and a formatted balance derived on read.
 */
using System.Collections.Generic;
using SelviRo.Core.Utility;

namespace SelviRo.Dashboard.Models
{
  public class DashboardDataModel
  {
    /// <summary>
    /// Expression-bodied, so each read builds a fresh two-item list (ID 0 and ID 1), and changes
    /// made to a returned list are not kept.
    /// </summary>
    public List<AccountBalanceModel> AccountBalanceTypes => new()
    {
      new() { AccountBalanceID = 0, AccountBalanceType = "CURRENT BALANCE" },
      new() { AccountBalanceID = 1, AccountBalanceType = "FUTURE BALANCE" },
    };

    public int ViolationCount { get; set; } = default!;
    public int WorkOrderCount { get; set; } = default!;
    public int AccRequestCount { get; set; } = default!;
    public int TaskCount { get; set; } = default!;
    public int PendingAccReviewCount { get; set; } = default!;
    public int BoardViolationCount { get; set; } = default!;
    public int InvoiceApprovalCount { get; set; } = default!;
    public decimal Balance { get; set; } = default!;
    /// <summary>
    /// Not stored: it is recomputed from Balance through ToEnUsCurrencyFormat on every read, so it
    /// follows any later change to Balance.
    /// </summary>
    public string FormattedBalance => Balance.ToEnUsCurrencyFormat();
    public int AccountCount { get; set; } = default!;
    public string? PropertyID { get; set; } = default!;
    public string? WebLoginID { get; set; } = default!;
    public bool IsAssociationPaymentBlocked { get; set; } = false;
    public bool IsPaymentBlocked { get; set; } = false;
    /// <summary>
    /// Starts at 0 when not set.
    /// </summary>
    public int BlockedPaymentOptions { get; set; } = 0;
    public int PortFolioTaskCount { get; set; } = default!;
    public int BoardWorkOrderCount { get; set; } = default!;
  }
}
