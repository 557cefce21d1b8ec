/*
 * Builds a directory entry card in code; its details grid shows only while the bound ShowMore is
 * true.
 */
using SelviRo.Core.Controls;
using SelviRo.Core.Icons.Sources;
using SelviRo.Core.Localization;
using SelviRo.Directory.ViewModels;
using Xamarin.CommunityToolkit.Converters;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.Directory.Templates
{
    public partial class DirectoryListItemTemplate : ContentView
    {
        /// <summary>
        /// The more and less buttons both send their own item to the command on the nearest
        /// DirectoryViewModel.
        /// </summary>
        private void InitializeComponent()
        {
            Style FindStyle(string key) => (Style)Application.Current.Resources[key];
            string Translate(string text) => (string)((IMarkupExtension)new TranslateExtension { Text = text }).ProvideValue(null);
            var valueTextColor = Color.FromRgb(68, 68, 68);

            var nameLabel = new Label { Style = FindStyle("DataItemLabelStyle"), Text = "Name" };
            Grid.SetRow(nameLabel, 0);
            Grid.SetColumn(nameLabel, 0);

            var nameValue = new Label { Style = FindStyle("DataItemValueStyle") };
            nameValue.SetBinding(Label.TextProperty, new Binding("Name"));
            Grid.SetRow(nameValue, 0);
            Grid.SetColumn(nameValue, 1);

            var addressLabel = new Label { Style = FindStyle("DataItemLabelStyle"), Text = "Address" };
            Grid.SetRow(addressLabel, 1);
            Grid.SetColumn(addressLabel, 0);

            var addressValue = new Label { LineBreakMode = LineBreakMode.WordWrap, Style = FindStyle("DataItemValueStyle") };
            addressValue.SetBinding(Label.TextProperty, new Binding("AddressDisplay"));
            Grid.SetRow(addressValue, 1);
            Grid.SetColumn(addressValue, 1);

            var toggleSpacer = new Label { Style = FindStyle("DataItemLabelStyle") };
            Grid.SetRow(toggleSpacer, 0);
            Grid.SetColumn(toggleSpacer, 0);

            var angleDownSource = new AngleDownImageSource();
            angleDownSource.SetValue(FontImageSource.SizeProperty, Device.GetNamedSize(NamedSize.Medium, typeof(AngleDownImageSource)));

            var showMoreButton = new Button
            {
                BackgroundColor = Color.Transparent,
                ContentLayout = new Button.ButtonContentLayout(Button.ButtonContentLayout.ImagePosition.Right, 5),
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Button)),
                HorizontalOptions = LayoutOptions.End,
                Text = Translate("more"),
                TextColor = Color.Gray,
                VerticalOptions = LayoutOptions.Center,
                ImageSource = angleDownSource
            };
            showMoreButton.SetBinding(Button.CommandProperty, new Binding("OnShowMoreLessTapped", source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(DirectoryViewModel))));
            showMoreButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
            showMoreButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowMore", converter: new InvertedBoolConverter()));

            var angleUpSource = new AngleUpImageSource();
            angleUpSource.SetValue(FontImageSource.SizeProperty, Device.GetNamedSize(NamedSize.Medium, typeof(AngleUpImageSource)));

            var showLessButton = new Button
            {
                BackgroundColor = Color.Transparent,
                ContentLayout = new Button.ButtonContentLayout(Button.ButtonContentLayout.ImagePosition.Right, 5),
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Button)),
                HorizontalOptions = LayoutOptions.End,
                Text = Translate("less"),
                TextColor = Color.Gray,
                VerticalOptions = LayoutOptions.Center,
                ImageSource = angleUpSource
            };
            showLessButton.SetBinding(Button.CommandProperty, new Binding("OnShowMoreLessTapped", source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(DirectoryViewModel))));
            showLessButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
            showLessButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowMore"));

            var toggleButtons = new StackLayout
            {
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Orientation = StackOrientation.Horizontal,
                Children = { showMoreButton, showLessButton }
            };
            Grid.SetRow(toggleButtons, 0);
            Grid.SetColumn(toggleButtons, 1);

            var toggleGrid = new Grid
            {
                ColumnDefinitions = { new ColumnDefinition { Width = new GridLength(120) }, new ColumnDefinition { Width = GridLength.Star } },
                RowSpacing = 0,
                Children = { toggleSpacer, toggleButtons }
            };
            Grid.SetRow(toggleGrid, 2);
            Grid.SetColumn(toggleGrid, 0);
            Grid.SetColumnSpan(toggleGrid, 2);

            var unitLabel = new Label { Style = FindStyle("DataItemLabelStyle"), Text = "Unit" };
            unitLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsUnitVisible"));
            Grid.SetRow(unitLabel, 0);
            Grid.SetColumn(unitLabel, 0);

            var unitValue = new Label { Style = FindStyle("DataItemValueStyle") };
            unitValue.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsUnitVisible"));
            unitValue.SetBinding(Label.TextProperty, new Binding("UnitNumber"));
            Grid.SetRow(unitValue, 0);
            Grid.SetColumn(unitValue, 1);

            var cityLabel = new Label { Style = FindStyle("DataItemLabelStyle"), Text = "City" };
            cityLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsCityVisible"));
            Grid.SetRow(cityLabel, 1);
            Grid.SetColumn(cityLabel, 0);

            var cityValue = new Label { Style = FindStyle("DataItemValueStyle") };
            cityValue.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsCityVisible"));
            cityValue.SetBinding(Label.TextProperty, new Binding("City"));
            Grid.SetRow(cityValue, 1);
            Grid.SetColumn(cityValue, 1);

            var stateLabel = new Label { Style = FindStyle("DataItemLabelStyle"), Text = "State" };
            stateLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsStateVisible"));
            Grid.SetRow(stateLabel, 2);
            Grid.SetColumn(stateLabel, 0);

            var stateValue = new Label { Style = FindStyle("DataItemValueStyle") };
            stateValue.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsStateVisible"));
            stateValue.SetBinding(Label.TextProperty, new Binding("State"));
            Grid.SetRow(stateValue, 2);
            Grid.SetColumn(stateValue, 1);

            var zipLabel = new Label { Style = FindStyle("DataItemLabelStyle"), Text = "Zip" };
            zipLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsZipVisible"));
            Grid.SetRow(zipLabel, 3);
            Grid.SetColumn(zipLabel, 0);

            var zipValue = new Label { Style = FindStyle("DataItemValueStyle") };
            zipValue.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsZipVisible"));
            zipValue.SetBinding(Label.TextProperty, new Binding("Zip"));
            Grid.SetRow(zipValue, 3);
            Grid.SetColumn(zipValue, 1);

            var phoneLabel = new Label { Style = FindStyle("DataItemLabelStyle"), Text = "Phone" };
            phoneLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsPhoneNumberVisible"));
            Grid.SetRow(phoneLabel, 4);
            Grid.SetColumn(phoneLabel, 0);

            var phoneValue = new TappablePhoneLabel
            {
                Padding = new Thickness(10, 0, 10, 0),
                BackgroundColor = Color.White,
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(TappablePhoneLabel)),
                TextColor = valueTextColor
            };
            phoneValue.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsPhoneVisible"));
            phoneValue.SetBinding(Label.TextProperty, new Binding("Phone"));
            Grid.SetRow(phoneValue, 0);

            var workPhoneValue = new TappablePhoneLabel
            {
                Padding = new Thickness(10, 0, 10, 0),
                BackgroundColor = Color.White,
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(TappablePhoneLabel)),
                TextColor = valueTextColor
            };
            workPhoneValue.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsWorkPhoneVisible"));
            workPhoneValue.SetBinding(Label.TextProperty, new Binding("WorkPhoneNumber"));
            Grid.SetRow(workPhoneValue, 1);

            var mobilePhoneValue = new TappablePhoneLabel
            {
                Padding = new Thickness(10, 0, 10, 0),
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(TappablePhoneLabel)),
                TextColor = valueTextColor
            };
            mobilePhoneValue.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsMobilePhoneVisible"));
            mobilePhoneValue.SetBinding(Label.TextProperty, new Binding("MobileNumber"));
            Grid.SetRow(mobilePhoneValue, 2);

            var phoneGrid = new Grid
            {
                Margin = new Thickness(0, 10, 0, 0),
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                },
                Children = { phoneValue, workPhoneValue, mobilePhoneValue }
            };
            phoneGrid.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsPhoneNumberVisible"));
            Grid.SetRow(phoneGrid, 4);
            Grid.SetColumn(phoneGrid, 1);

            var emailLabel = new Label { Style = FindStyle("DataItemLabelStyle"), Text = "Email" };
            emailLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsEmailVisible"));
            Grid.SetRow(emailLabel, 5);
            Grid.SetColumn(emailLabel, 0);

            var emailValue = new TappableEmailLabel
            {
                Padding = new Thickness(10),
                BackgroundColor = Color.White,
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(TappableEmailLabel)),
                LineBreakMode = LineBreakMode.WordWrap,
                TextColor = valueTextColor
            };
            emailValue.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsEmailVisible"));
            emailValue.SetBinding(Label.TextProperty, new Binding("Email"));
            Grid.SetRow(emailValue, 5);
            Grid.SetColumn(emailValue, 1);

            var detailsGrid = new Grid
            {
                ColumnDefinitions = { new ColumnDefinition { Width = new GridLength(120) }, new ColumnDefinition { Width = GridLength.Star } },
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                },
                RowSpacing = 0,
                Children =
                {
                    unitLabel, unitValue,
                    cityLabel, cityValue,
                    stateLabel, stateValue,
                    zipLabel, zipValue,
                    phoneLabel, phoneGrid,
                    emailLabel, emailValue
                }
            };
            detailsGrid.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowMore"));
            Grid.SetRow(detailsGrid, 3);
            Grid.SetColumn(detailsGrid, 0);
            Grid.SetColumnSpan(detailsGrid, 2);

            var mainGrid = new Grid
            {
                ColumnDefinitions = { new ColumnDefinition { Width = new GridLength(120) }, new ColumnDefinition { Width = GridLength.Star } },
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                },
                RowSpacing = 0,
                Children = { nameLabel, nameValue, addressLabel, addressValue, toggleGrid, detailsGrid }
            };

            Content = new Frame
            {
                Margin = new Thickness(10, 5),
                Padding = new Thickness(0),
                BorderColor = Color.Silver,
                Content = mainGrid
            };
        }
    }
}
