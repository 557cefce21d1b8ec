/*
 * Builds, in code, the visual tree for one invoice line on the invoice approval details page: a
 * framed grid of captions and bound values, three rows by two columns. LoadDataTemplate creates
 * the controls, binds them to AccountNumber, ItemDescription, Amount, IsCredit and NotCredit on
 * the item's binding context, and returns the frame. Captions are localized through Translate. The
 * amount converter is resolved by FindConverter, first from the resources of parentValues and then
 * from application resources.
 */
using SelviRo.Core;
using SelviRo.Core.Controls;
using SelviRo.Core.Localization;
using SelviRo.Core.ViewModels;
using SelviRo.Core.Views;
using Prism.Navigation.Xaml;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.BoardOverview.Views.InvoiceApproval
{
    public partial class InvoiceApprovalDetailsPage : PageBase
    {
        private sealed partial class InvoiceItemTemplate
        {
            /// <summary>
            /// Each call builds a new set of controls and returns the outer Frame, so no control is
            /// shared between rendered items.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var smallFontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));
                var lightGray = Color.FromHex("#999999");
                // Resolved once per call and shared by both amount labels. If the lookup yields
                // null, the bindings show Amount without conversion.
                var currencyConverter = FindConverter("CurrencyAmountConverter");

                var frame = new Frame
                {
                    Margin = new Thickness(0, 10, 0, 0),
                    Padding = new Thickness(8, 6, 8, 6),
                    BorderColor = Color.FromHex("#EEEEEE")
                };

                var grid = new Grid { RowSpacing = 0 };
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(25) });
                // This row keeps the default star height, so the description row takes whatever
                // space the two fixed 25-unit rows leave.
                grid.RowDefinitions.Add(new RowDefinition());
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(25) });
                // The star widths are proportional. Across 200 units of width, the caption column
                // gets 70 and the value column 130, a 35/65 split.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(70, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(130, GridUnitType.Star) });

                var accountCaption = new Label
                {
                    FontSize = smallFontSize,
                    HorizontalTextAlignment = TextAlignment.Start,
                    Text = Translate("BoardInvoice_GLAccount"),
                    TextColor = lightGray,
                    TextTransform = TextTransform.None
                };
                Grid.SetRow(accountCaption, 0);
                Grid.SetColumn(accountCaption, 0);
                grid.Children.Add(accountCaption);

                var accountValue = new Label
                {
                    FontSize = smallFontSize,
                    HorizontalTextAlignment = TextAlignment.Start,
                    TextColor = lightGray
                };
                accountValue.SetBinding(Label.TextProperty, new Binding("AccountNumber"));
                Grid.SetRow(accountValue, 0);
                Grid.SetColumn(accountValue, 1);
                grid.Children.Add(accountValue);

                var descriptionCaption = new Label
                {
                    FontSize = smallFontSize,
                    HorizontalTextAlignment = TextAlignment.Start,
                    Text = Translate("BoardWorkOrder_Description"),
                    TextColor = Color.Black,
                    TextTransform = TextTransform.None
                };
                Grid.SetRow(descriptionCaption, 1);
                Grid.SetColumn(descriptionCaption, 0);
                grid.Children.Add(descriptionCaption);

                var descriptionValue = new Label
                {
                    FontSize = smallFontSize,
                    HorizontalTextAlignment = TextAlignment.Start,
                    TextColor = Color.FromHex("#000000")
                };
                descriptionValue.SetBinding(Label.TextProperty, new Binding("ItemDescription"));
                Grid.SetRow(descriptionValue, 1);
                Grid.SetColumn(descriptionValue, 1);
                grid.Children.Add(descriptionValue);

                var amountCaption = new Label
                {
                    FontSize = smallFontSize,
                    Text = Translate("BoardInvoice_Amount"),
                    TextColor = Color.Black,
                    TextTransform = TextTransform.None
                };
                Grid.SetRow(amountCaption, 2);
                Grid.SetColumn(amountCaption, 0);
                grid.Children.Add(amountCaption);

                // The credit panel and amountValue occupy the same cell, row 2 column 1. Their
                // visibility is bound to IsCredit and NotCredit, so only one shows as long as the
                // item keeps those two flags opposite.
                var creditPanel = new StackLayout { Orientation = StackOrientation.Horizontal };
                creditPanel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsCredit"));
                Grid.SetRow(creditPanel, 2);
                Grid.SetColumn(creditPanel, 1);

                var creditAmount = new Label
                {
                    FontSize = smallFontSize,
                    HorizontalTextAlignment = TextAlignment.Start,
                    TextColor = Color.Green
                };
                // Amount is formatted by the same converter as in amountValue; only the green
                // colour and the CR suffix mark a credit.
                creditAmount.SetBinding(Label.TextProperty, new Binding("Amount", converter: currencyConverter));
                creditPanel.Children.Add(creditAmount);

                // This suffix label sets no FontSize, so it uses the default size rather than the
                // small size of its neighbours.
                creditPanel.Children.Add(new Label
                {
                    Text = "CR",
                    TextColor = Color.Green
                });
                // The panel is added to the grid after its children, and its row and column were
                // already set, so the whole group lands in the shared cell.
                grid.Children.Add(creditPanel);

                var amountValue = new Label
                {
                    FontSize = smallFontSize,
                    HorizontalTextAlignment = TextAlignment.Start,
                    TextColor = Color.FromHex("#000000")
                };
                amountValue.SetBinding(VisualElement.IsVisibleProperty, new Binding("NotCredit"));
                amountValue.SetBinding(Label.TextProperty, new Binding("Amount", converter: currencyConverter));
                Grid.SetRow(amountValue, 2);
                Grid.SetColumn(amountValue, 1);
                grid.Children.Add(amountValue);

                frame.Content = grid;
                return frame;
            }

            private static string Translate(string key)
            {
                // ProvideValue is called without a service provider. The `as` cast turns any
                // non-string result into null, which leaves the caption empty.
                return new TranslateExtension { Text = key }.ProvideValue(null) as string;
            }

            private IValueConverter FindConverter(string key)
            {
                // Parents are searched in order, and the first VisualElement whose Resources
                // contains the key wins. If that value is not an IValueConverter, null is returned
                // rather than continuing the search.
                if (parentValues != null)
                {
                    foreach (var parent in parentValues)
                    {
                        if (parent is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out var value))
                        {
                            return value as IValueConverter;
                        }
                    }
                }

                // Application resources are only the fallback. The result is null when
                // Application.Current is null or neither place defines the key.
                if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out var appValue))
                {
                    return appValue as IValueConverter;
                }

                return null;
            }
        }
    }

}
