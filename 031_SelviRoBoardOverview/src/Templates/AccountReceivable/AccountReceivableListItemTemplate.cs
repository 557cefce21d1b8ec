/*
 * Builds in code the card for one accounts-receivable row. The top grid shows homeowner, address
 * and account, plus a more/less toggle. The details grid shows violations, work orders, collection
 * state, balance and last payment, and is visible only while the row's ShowMoreInfoExpanded is
 * true. Value labels bind to the row model. The buttons take their commands from the nearest
 * AccountsReceivableViewModel above the row and pass the row itself as the command parameter.
 */
using SelviRo.BoardOverview.Models.BoardAccountReceivables;
using SelviRo.BoardOverview.ViewModels.AccountReceivable;
using SelviRo.Core.Icons.Sources;
using SelviRo.Core.Localization;
using Xamarin.CommunityToolkit.Converters;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.BoardOverview.Templates.AccountReceivable
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AccountReceivableListItemTemplate : Xamarin.Forms.ContentView
    {
        /// <summary>
        /// The whole control tree is built when the template is constructed, so each row gets its
        /// own controls.
        /// </summary>
        public AccountReceivableListItemTemplate() => InitializeComponent();

        private void InitializeComponent()
        {
            var summaryGrid = new Grid
            {
                RowSpacing = 0,
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(150) },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };
            Grid.SetRow(summaryGrid, 0);

            summaryGrid.Children.Add(CreateCaption("Homeowner"), 0, 0);
            summaryGrid.Children.Add(CreateValue(nameof(BoardAccountReceivableResponseModel.PropertyFullName)), 1, 0);
            summaryGrid.Children.Add(CreateCaption("Address"), 0, 1);
            summaryGrid.Children.Add(CreateValue(nameof(BoardAccountReceivableResponseModel.PropertyFullAddress)), 1, 1);
            summaryGrid.Children.Add(CreateCaption("Account"), 0, 2);
            summaryGrid.Children.Add(CreateValue(nameof(BoardAccountReceivableResponseModel.Account)), 1, 2);
            summaryGrid.Children.Add(new Label { BackgroundColor = Color.FromRgb(238, 238, 238) }, 0, 3);

            var toggleLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.End,
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(2, -2, 0, 0)
            };
            toggleLayout.Children.Add(CreateToggleButton("more", new AngleDownImageSource(), false));
            toggleLayout.Children.Add(CreateToggleButton("less", new AngleUpImageSource(), true));
            summaryGrid.Children.Add(toggleLayout, 1, 3);

            var detailsGrid = new Grid
            {
                RowSpacing = 0,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(150) },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };
            Grid.SetRow(detailsGrid, 1);
            detailsGrid.SetBinding(VisualElement.IsVisibleProperty, nameof(BoardAccountReceivableResponseModel.ShowMoreInfoExpanded));

            detailsGrid.Children.Add(CreateCaption("Violations"), 0, 0);
            var violationsLayout = new StackLayout { Padding = new Thickness(0, -10, 0, 0) };
            var violationsButton = CreateLinkButton("ViolationsCommand", nameof(BoardAccountReceivableResponseModel.TotalViolations));
            violationsButton.HorizontalOptions = LayoutOptions.StartAndExpand;
            violationsButton.Margin = GetPlatformMargin();
            violationsLayout.Children.Add(violationsButton);
            detailsGrid.Children.Add(violationsLayout, 1, 0);

            detailsGrid.Children.Add(CreateCaption("Work Orders"), 0, 1);
            var workOrdersLayout = new StackLayout { Padding = new Thickness(0, -10, 0, 0) };
            var workOrdersButton = CreateLinkButton("WorkOrderCommand", nameof(BoardAccountReceivableResponseModel.TotalWorkOrders));
            workOrdersButton.HorizontalOptions = LayoutOptions.StartAndExpand;
            workOrdersButton.Margin = GetPlatformMargin();
            workOrdersLayout.Children.Add(workOrdersButton);
            detailsGrid.Children.Add(workOrdersLayout, 1, 1);

            var collectionsCaption = CreateCaption("Collection/Hold/Resume");
            collectionsCaption.VerticalOptions = LayoutOptions.FillAndExpand;
            detailsGrid.Children.Add(collectionsCaption, 0, 2);

            var collectionsLayout = new StackLayout
            {
                WidthRequest = 150,
                Padding = Device.Idiom == TargetIdiom.Phone
                    ? new Thickness(2, -10, 0, 0)
                    : Device.Idiom == TargetIdiom.Tablet ? new Thickness(-15, 0, 0, 0) : default(Thickness),
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Margin = new Thickness(0)
            };
            var collectionsButton = CreateLinkButton("CollectionsCommand", nameof(BoardAccountReceivableResponseModel.CollectionHoldReason));
            Grid.SetRow(collectionsButton, 2);
            Grid.SetColumn(collectionsButton, 1);
            collectionsButton.WidthRequest = Device.Idiom == TargetIdiom.Phone
                ? 150
                : Device.Idiom == TargetIdiom.Tablet ? 300 : -1;
            collectionsButton.HorizontalOptions = LayoutOptions.StartAndExpand;
            collectionsButton.Margin = new Thickness(0);
            collectionsButton.VerticalOptions = LayoutOptions.StartAndExpand;
            collectionsLayout.Children.Add(collectionsButton);
            detailsGrid.Children.Add(collectionsLayout, 1, 2);

            var balanceCaption = CreateCaption("Balance / Last Pay");
            balanceCaption.VerticalOptions = LayoutOptions.FillAndExpand;
            balanceCaption.LineBreakMode = LineBreakMode.WordWrap;
            balanceCaption.VerticalTextAlignment = TextAlignment.Center;
            detailsGrid.Children.Add(balanceCaption, 0, 3);

            var ledgerLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.StartAndExpand
            };
            var balanceButton = CreateLinkButton("AccountLedgerCommand", nameof(BoardAccountReceivableResponseModel.BalanceToShow));
            balanceButton.VerticalOptions = LayoutOptions.Center;
            ledgerLayout.Children.Add(balanceButton);
            var lastPaymentButton = CreateLinkButton("AccountLedgerCommand", nameof(BoardAccountReceivableResponseModel.LastPaymentDateToShow));
            lastPaymentButton.VerticalOptions = LayoutOptions.Center;
            ledgerLayout.Children.Add(lastPaymentButton);
            detailsGrid.Children.Add(ledgerLayout, 1, 3);

            var contentGrid = new Grid
            {
                Padding = new Thickness(1),
                RowSpacing = 0,
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                }
            };
            contentGrid.Children.Add(summaryGrid);
            contentGrid.Children.Add(detailsGrid);

            Content = new Frame
            {
                Margin = new Thickness(10, 5),
                Padding = new Thickness(0),
                BorderColor = Color.Silver,
                Content = contentGrid
            };
        }

        /// <summary>
        /// The key must be in the application resources and must hold a Style, or this lookup or
        /// cast fails.
        /// </summary>
        private static Style GetStyle(string key) => (Style)Application.Current.Resources[key];

        /// <summary>
        /// Searches up the visual tree for an AccountsReceivableViewModel binding context, because
        /// the row's own context is the row model.
        /// </summary>
        private static Binding CreateViewModelBinding(string path) =>
            new Binding(path, source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(AccountsReceivableViewModel)));

        /// <summary>
        /// Android shifts buttons 25 units left and iOS 2 units right; other platforms get zero.
        /// </summary>
        private static Thickness GetPlatformMargin()
        {
            if (Device.RuntimePlatform == Device.Android)
                return new Thickness(-25, 0, 0, 0);
            if (Device.RuntimePlatform == Device.iOS)
                return new Thickness(2, 0, 0, 0);
            return default(Thickness);
        }

        private static Label CreateCaption(string text) =>
            new Label { Style = GetStyle("DataItemLabelStyle"), Text = text };

        private static Label CreateValue(string path)
        {
            var label = new Label { Style = GetStyle("DataItemValueStyle"), Margin = new Thickness(2, 0, 0, 0) };
            label.SetBinding(Label.TextProperty, path);
            return label;
        }

        private static Button CreateLinkButton(string commandPath, string textPath)
        {
            var button = new Button
            {
                BackgroundColor = Color.Transparent,
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Button)),
                TextColor = Color.DodgerBlue
            };
            button.SetBinding(Button.CommandProperty, CreateViewModelBinding(commandPath));
            // The "." path binds to the row's whole context, so the command receives the tapped
            // row.
            button.SetBinding(Button.CommandParameterProperty, new Binding("."));
            button.SetBinding(Button.TextProperty, textPath);
            return button;
        }

        private static Button CreateToggleButton(string textKey, FontImageSource icon, bool visibleWhenExpanded)
        {
            // This sets the size on the icon object that the caller passed in.
            icon.Size = Device.GetNamedSize(NamedSize.Medium, icon.GetType());

            var button = new Button
            {
                BackgroundColor = Color.Transparent,
                ContentLayout = new Button.ButtonContentLayout(Button.ButtonContentLayout.ImagePosition.Right, 5),
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Button)),
                HorizontalOptions = LayoutOptions.End,
                Text = (string)((IMarkupExtension)new TranslateExtension { Text = textKey }).ProvideValue(null),
                TextColor = Color.Gray,
                VerticalOptions = LayoutOptions.Center,
                ImageSource = icon
            };
            button.SetBinding(Button.CommandProperty, CreateViewModelBinding("ShowMoreCommand"));
            button.SetBinding(Button.CommandParameterProperty, new Binding("."));
            // A null converter shows the button while expanded. InvertedBoolConverter shows it
            // while collapsed, so exactly one of the more/less pair is visible.
            button.SetBinding(
                VisualElement.IsVisibleProperty,
                new Binding(
                    nameof(BoardAccountReceivableResponseModel.ShowMoreInfoExpanded),
                    converter: visibleWhenExpanded ? null : new InvertedBoolConverter()));
            return button;
        }
    }
}
