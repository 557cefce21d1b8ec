/*
 * A Xamarin.Forms view whose XAML layout is compiled at build time; its code only loads that
 * markup.
 */
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.BoardOverview.Templates.Tasks
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BoardTaskMessageListItemTemplate : ContentView
    {
        public BoardTaskMessageListItemTemplate()
        {
            // Builds the child views declared in the matching XAML; none exist before this call.
            InitializeComponent();
        }
    }
}
