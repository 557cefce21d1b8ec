/*
 * Loads this view's XAML at runtime and binds the element named "Text" to a field so code can
 * reach it.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using SelviRo.Reservation.ViewModels.Amenities;

namespace SelviRo.Reservation.Templates.Amenities
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConfirmBookingTemplate : ContentView
    {
        #region generated code for Compiled XAML (in this file to avoid 3rd party dependency)
        /// <summary>
        /// Holds the ScrollableAcceptanceEntry from the XAML; it is set only once
        /// __InitComponentRuntime runs.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private global::SelviRo.Core.Controls.ScrollableAcceptanceEntry Text;
        private void __InitComponentRuntime()
        {
            // Builds the visual tree first, because the named element exists only after the XAML
            // is loaded.
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(ConfirmBookingTemplate));
            Text = this.FindByName<global::SelviRo.Core.Controls.ScrollableAcceptanceEntry>("Text");
        }
        #endregion
    }
}
