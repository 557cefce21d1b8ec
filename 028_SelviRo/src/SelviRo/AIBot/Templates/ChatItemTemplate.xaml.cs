/*
 * Code-behind for a ContentView whose layout is defined and compiled from XAML.
 */
using Xamarin.CommunityToolkit;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.AIBot.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChatItemTemplate : ContentView
    {
        public ChatItemTemplate()
        {
            // Builds the view's content from its compiled XAML markup.
            InitializeComponent();
        }
    }
}
