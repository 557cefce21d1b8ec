using Xamarin.Forms.Xaml;

namespace SelviRo.Photos.Views
{
    /// <summary>
    /// One gallery photo at full size.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PhotoPage : Core.Views.PageBase
    {
        public PhotoPage()
        {
            InitializeComponent();
        }
    }
}
