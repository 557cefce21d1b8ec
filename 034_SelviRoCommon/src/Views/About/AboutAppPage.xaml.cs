/*
 * Code-behind for the About page, which builds its XAML-defined layout when it is constructed.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using SelviRo.Core.Views;

namespace SelviRo.Common.Views.About {

    public partial class AboutAppPage : PageBase {
        public AboutAppPage() {
            // This must run first so the elements declared in XAML exist before they are used.
            this.InitializeComponent();
        }

        private void Calendar_Clicked(object sender, EventArgs e) {

        }

        private void Documents_Clicked(object sender, EventArgs e) {
        }
    }
}
