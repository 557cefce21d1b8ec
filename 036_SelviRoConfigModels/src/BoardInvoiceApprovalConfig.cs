/*
 * Holds board invoice approval display switches for approvers and recent payments. Both start
 * false and are identified through the BoardInvoiceApproval help-text module and ConfigType.
 */
using SelviRo.Core.Enums;
using SelviRo.Core.Enums.Config;
using SelviRo.Core.Models.Config;

namespace SelviRo.Config.Models;

public class BoardInvoiceApprovalConfig : ConfigDetailBase
{
    public BoardInvoiceApprovalConfig() : base(HelpTextModule.BoardInvoiceApproval)
    {
    }

    public bool ShowApproversBoardInvoiceApproval { get; set; }

    public bool ShowRecentPaymentsBoardInvoiceApproval { get; set; }

    public override ConfigType ConfigType => ConfigType.BoardInvoiceApproval;
}
