/*
 * A XAML-compiled page whose constructor loads its layout and which sets the inherited title
 * label's text to "Add Note" with zero margin.
 */
using SelviRo.Core.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddNotePage : PageBase
    {
        public AddNotePage()
        {
            InitializeComponent();
        }

        protected override void OnSettingTitle(Label titleLabel)
        {
            titleLabel.Text = "Add Note";
            titleLabel.Margin = new Thickness(0);
            // The base handler runs after the text and margin are set, so it receives the label
            // with these values.
            base.OnSettingTitle(titleLabel);
        }
    }
}
