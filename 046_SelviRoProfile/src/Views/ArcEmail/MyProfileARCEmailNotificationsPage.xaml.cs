/*
 * Code-behind for a Xamarin.Forms page derived from PageBase, with its XAML compiled at build
 * time.
 */
using SelviRo.Profile.ViewModels.ArcEmail;
using SelviRo.Core.Views;
using Xamarin.Forms.Xaml;

namespace SelviRo.Profile.Views.ArcEmail;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class MyProfileARCEmailNotificationsPage : PageBase
{
    public MyProfileARCEmailNotificationsPage()
    {
        // Builds the layout from the compiled XAML; elements named in XAML stay null until it
        // runs.
        InitializeComponent();
    }
}
