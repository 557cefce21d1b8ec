/*
 * Code-behind for a XAML page derived from PageBase, whose markup is compiled at build time.
 */
using SelviRo.Violations.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.Violations.Views
{    
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ViolationsPage: SelviRo.Core.Views.PageBase
    {
        public ViolationsPage()
        {
            // Builds the controls declared in the paired XAML; named elements stay null until this
            // call.
            InitializeComponent();
        }
    }
}
