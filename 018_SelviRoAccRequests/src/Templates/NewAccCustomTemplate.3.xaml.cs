using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.AccRequests.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewAccCustomTemplate : StackLayout
    {
    }
}
