/*
 * A toolkit popup that builds its XAML layout and closes when its button is clicked.
 */
using System;
using SelviRo.Common.ViewModels.Login;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms.Xaml;

namespace SelviRo.Common.Templates;
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class AppInfoPopup : Popup
{
    public AppInfoPopup()
    {
        InitializeComponent();
    }

    private void Button_OnClicked(object sender, EventArgs e)
    {
        // The string becomes the popup's result, returned to any code awaiting it.
        Dismiss("Dismissed!");
    }
}
