/*
 * Code-behind for a Xamarin.Forms page whose layout comes from XAML compiled at build time; it
 * adds no logic of its own.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SelviRo.Common.ViewModels.OnBoarding;
using SelviRo.Common.Models.OnBoarding;
using Prism.Services.Dialogs;
using Prism;
using Prism.Ioc;
using SelviRo.Core.Localization;
using ffimageloadingsvg = FFImageLoading.Svg.Forms;

namespace SelviRo.Common.Views.OnBoarding
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OnBoardingPage : ContentPage
    {
        public OnBoardingPage()
        {
            // Builds the controls declared in the XAML, so named elements exist only after this
            // call.
            InitializeComponent();
        }       
    }
}
