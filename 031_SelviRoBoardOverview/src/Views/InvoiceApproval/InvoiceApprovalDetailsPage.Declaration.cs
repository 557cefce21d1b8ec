using System.Diagnostics.CodeAnalysis;
using SelviRo.BoardOverview.ViewModels.InvoiceApproval;
using SelviRo.Core.Views;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.BoardOverview.Views.InvoiceApproval
{
    public partial class InvoiceApprovalDetailsPage : PageBase
    {
    }
}
