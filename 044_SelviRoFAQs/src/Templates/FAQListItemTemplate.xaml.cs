/*
 * Tapping a question row shows or hides its answer label, then resizes the enclosing ViewCell so
 * the list row fits the new content.
 */
using System;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.FAQs.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FAQListItemTemplate : ContentView
    {
        public FAQListItemTemplate()
        {
            InitializeComponent();

        }

        private void Question_Tapped(object sender, EventArgs e)
        {
            if (sender is Grid grid && AnswerLabel != null)
            {
                // Toggle visibility of the AnswerLabel
                AnswerLabel.IsVisible = !AnswerLabel.IsVisible;
                // The ViewCell must be exactly three Parent levels above the tapped grid;
                // otherwise the row keeps its old height.
                if (grid.Parent?.Parent?.Parent is ViewCell viewCell)
                {
                    viewCell.ForceUpdateSize();
                }

            }
        }
    }
}
