/*
 * Shows a Xamarin Community Toolkit popup built from compiled XAML, which closes itself when its
 * image button is clicked.
 */
using System;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.BoardOverview.Templates.WorkOrders
{
    [XamlCompilation (XamlCompilationOptions.Compile)]
    public partial class WorkOrderDetailsPopUp : Popup
    {
        public WorkOrderDetailsPopUp ()
        {
            InitializeComponent ();
        }

        void ImageButton_OnClicked (object sender, EventArgs e)
        {
            // Closes the popup and hands null as the result to any code awaiting it.
            Dismiss (null);
        }
    }
}
