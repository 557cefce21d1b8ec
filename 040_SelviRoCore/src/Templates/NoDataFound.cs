using Xamarin.Forms;

namespace SelviRo.Core.Templates
{
    /// <summary>
    /// Shown in place of an empty list.
    /// </summary>
    public class NoDataFound : ContentView
    {
        public NoDataFound()
        {
            Content = new Label
            {
                Text = "No data found",
                HorizontalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(10, 20)
            };
        }
    }
}
