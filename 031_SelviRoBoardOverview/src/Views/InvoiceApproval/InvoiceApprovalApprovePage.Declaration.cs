using SelviRo.Core.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.BoardOverview.Views.InvoiceApproval
{
    public partial class InvoiceApprovalApprovePage : PageBase
    {

    }
}
