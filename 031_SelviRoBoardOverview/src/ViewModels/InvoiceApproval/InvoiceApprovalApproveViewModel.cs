/*
 * Keeps the invoice approval service supplied through its constructor and passes the configuration
 * service on to ViewModelBase; it adds no properties, commands or navigation handling.
 */
using SelviRo.BoardOverview.Services.InvoiceApproval;
using SelviRo.Config.Services;
using SelviRo.Core.ViewModels;

namespace SelviRo.BoardOverview.ViewModels.InvoiceApproval
{
    public class InvoiceApprovalApproveViewModel : ViewModelBase
    {
        private IBoardInvoiceApprovalService _boardInvoiceApprovalService;

        public InvoiceApprovalApproveViewModel(IBoardInvoiceApprovalService boardInvoiceApprovalService, IConfigService configService) : base(configService)
        {
            _boardInvoiceApprovalService = boardInvoiceApprovalService;
        }
    }
}
