/*
 * Builds the item template for the dashboard's balance list, where each item becomes a white card
 * with a centred title and two large balance labels. Text and colours bind to the item itself. The
 * two labels' visibility follows the page's ShowFutureBalance flag, so they toggle against each
 * other.
 */
using Xamarin.Forms;
using SelviRo.Core.Views;

namespace SelviRo.Dashboard.Views
{
	public partial class DashboardPage : TabbedBasePage
	{
		/// <summary>
		/// To construct the data template for a subledger's description and balances
		/// </summary>
		DataTemplate LoadDataTemplate()
		{
			// The factory runs for each created item, so every card gets its own layout and
			// labels.
			return new DataTemplate(() =>
			{
				var stackLayout = new StackLayout()
				{
					Padding = new Thickness(0, 10, 0, 0),
					BackgroundColor = Color.White
				};
				var titleLabel = new Label()
				{
					HorizontalTextAlignment = TextAlignment.Center,
					FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
					TextColor = new Color(0, 0, 0, 1)
				};
				titleLabel.SetBinding(Label.TextProperty, new Binding("txtDescription"));
				var futureBalanceText = new Label()
				{
					FontAttributes = FontAttributes.Bold,
					HorizontalTextAlignment = TextAlignment.Center,
					FontFamily = (string)Application.Current.Resources["AppFontFamily-Bold"],
					FontSize = 30
				};
				// The page is the binding source, so the flag comes from the page's BindingContext
				// rather than from each item.
				futureBalanceText.SetBinding(VisualElement.IsVisibleProperty, new Binding("BindingContext.ShowFutureBalance", source: this));
				futureBalanceText.SetBinding(Label.TextProperty, new Binding("formattedFutureBalance"));
				futureBalanceText.SetBinding(Label.TextColorProperty, new Binding("futureBalanceColor"));
				var balanceLabel = new Label()
				{
					FontAttributes = FontAttributes.Bold,
					HorizontalTextAlignment = TextAlignment.Center,
					FontFamily = (string)Application.Current.Resources["AppFontFamily-Bold"],
					FontSize = 30
				};
				// This uses the same flag inverted, so the plain balance shows only when the
				// future balance is hidden.
				balanceLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("BindingContext.ShowFutureBalance", source: this, converter: new Xamarin.CommunityToolkit.Converters.InvertedBoolConverter()));
				balanceLabel.SetBinding(Label.TextProperty, new Binding("formattedBalance"));
				balanceLabel.SetBinding(Label.TextColorProperty, new Binding("balanceColor"));
				// The add order sets the top-to-bottom order: title, future balance, then balance.
				stackLayout.Children.Add(titleLabel);
				stackLayout.Children.Add(futureBalanceText);
				stackLayout.Children.Add(balanceLabel);
				return stackLayout;
			});
		}
	}
}
