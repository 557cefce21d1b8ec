using Xamarin.Forms;

namespace SelviRo.BoardOverview.Views.InvoiceApproval
{
    public partial class InvoiceApprovalDetailsPage
    {
        /// <summary>
        /// The template of the vendor account lines after the first, built in code by
        /// InvoiceItemTemplate, which finds its converter in this page's resources.
        /// </summary>
        public DataTemplate VendorAccountTemplate => new DataTemplate(() => new InvoiceItemTemplate(this).LoadDataTemplate());

        private sealed partial class InvoiceItemTemplate
        {
            private readonly object[] parentValues;

            public InvoiceItemTemplate(params object[] parentValues)
            {
                this.parentValues = parentValues;
            }
        }
    }
}
