/*
 * Xamarin.Forms page that loads its compiled XAML layout and, when the show-more button is
 * clicked, makes the vendor details layout recompute its children's sizes and positions.
 */
using SelviRo.Core.Views;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.BoardOverview.Views.InvoiceApproval
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InvoiceApprovalDetailsPage : PageBase
    {
        public InvoiceApprovalDetailsPage()
        {
            InitializeComponent();
        }

        private void ShowMoreButton_Clicked(object sender, EventArgs e)
        {
            // The handler changes no content itself; it only forces a new layout pass.
            VendorDetailsLayout.ForceLayout();
        }
    }
}
