/*
 * Builds a XAML-defined stack layout around a caller-supplied grid, placing that grid as the
 * content of grdr.
 */
using SelviRo.Core.Models;
using SelviRo.Core.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.AccRequests.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewAccCustomTemplate : StackLayout
    {
        public NewAccCustomTemplate(Grid grid)
        {
            InitializeComponent();

            // Runs after InitializeComponent, so that the named XAML elements exist before the
            // grid is placed.
            grdr.Content = grid;            
        }


    }
}
