/*
 * Xamarin.Forms view whose XAML layout is compiled at build time and loaded on construction.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.News.Templates {
    [XamlCompilation (XamlCompilationOptions.Compile)]
    public partial class NewsListItemTemplate : ContentView
    {
        public NewsListItemTemplate()
        {
            // Builds the XAML-defined children; named elements stay unset until this call returns.
            InitializeComponent();
        }
    }
}
