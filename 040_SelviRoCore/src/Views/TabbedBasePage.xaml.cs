/*
 * Base page for the tab pages. It loads its XAML and declares tab metadata that subclasses can
 * override. Only IsMainMenu has a default; Id, IconImageSource and IconTitle throw until a
 * subclass overrides them.
 */
using SelviRo.Core.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.Xaml;

namespace SelviRo.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TabbedBasePage : PageBase
    {
        public TabbedBasePage()
        {
            InitializeComponent();
        }

        public virtual bool IsMainMenu => false;
        public virtual string Id => throw new System.NotImplementedException();
        public virtual string IconImageSource => throw new System.NotImplementedException();
        public virtual string IconTitle => throw new System.NotImplementedException();
    }
}
