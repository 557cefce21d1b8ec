/*
 * Whenever the binding context changes, this compiled XAML page copies its Title into the NewTitle
 * element and passes that element to the base page's OnSettingTitle.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.BoardOverview.Views.InvoiceApproval
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InvoiceApprovalPreviewPage : Core.Views.PageBase
    {
        public InvoiceApprovalPreviewPage()
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            // An empty string hides the back-button text on pages pushed on top of this one.
            NavigationPage.SetBackButtonTitle(this, "");
            NewTitle.Text = Title;
            OnSettingTitle(NewTitle);
            base.OnBindingContextChanged();
        }
    }
}
