/*
 * Builds the booking form in code, binding its pickers, entries and labels to the view's binding
 * context.
 */
using Xamarin.Forms;
using Xamarin.CommunityToolkit.Converters;
using SelviRo.Core.Controls;
using SelviRo.Core.Converters;
using SelviRo.Core.Templates;

namespace SelviRo.Reservation.Templates.Amenities {
    public partial class CreateBookingTemplate : ContentView {
        /// <summary>
        /// The property address template takes PropertyAddress as its own binding context, while
        /// the other controls bind directly.
        /// </summary>
        private void InitializeComponent() {
            var labelStyle = new Style(typeof(Label)) {
                Setters = {
                    new Setter { Property = Label.TextTypeProperty, Value = TextType.Text },
                    new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Start },
                    new Setter { Property = Label.VerticalTextAlignmentProperty, Value = TextAlignment.Start },
                    new Setter { Property = Label.FontAttributesProperty, Value = FontAttributes.Bold },
                    new Setter { Property = Label.FontSizeProperty, Value = Device.GetNamedSize(NamedSize.Small, typeof(Label)) },
                    new Setter { Property = Label.FontFamilyProperty, Value = Application.Current.Resources["AppFontFamily-Bold"] },
                },
            };
            Resources = new ResourceDictionary { { "LabelStyle", labelStyle } };

            // Reservation date
            var reservationDateLabel = new Label { Style = labelStyle, Text = "Reservation Date" };
            var selectedDateLabel = new Label();
            selectedDateLabel.SetBinding(Label.TextProperty, new Binding("SelectedDate", stringFormat: "{0:D}"));
            Grid.SetColumn(selectedDateLabel, 1);
            var dateGrid = new Grid {
                Padding = new Thickness(0, 10),
                ColumnDefinitions = { new ColumnDefinition { Width = new GridLength(140) }, new ColumnDefinition { Width = GridLength.Star } },
                RowDefinitions = { new RowDefinition { Height = GridLength.Auto } },
                Children = { reservationDateLabel, selectedDateLabel },
            };
            Grid.SetRow(dateGrid, 0);
            Grid.SetColumnSpan(dateGrid, 2);

            // Start and end time
            var startTimeLabel = new Label { Style = labelStyle, Text = "Start Time", VerticalOptions = LayoutOptions.Center };
            var displayStartTimeLabel = new Label { VerticalOptions = LayoutOptions.Center };
            displayStartTimeLabel.SetBinding(Label.TextProperty, "Model.DisplayStartTime");
            var startTimeLayout = new StackLayout {
                Orientation = StackOrientation.Horizontal,
                Children = { startTimeLabel, displayStartTimeLabel },
            };

            var endTimeLabel = new Label { Style = labelStyle, Text = "End Time", VerticalOptions = LayoutOptions.Center };
            var endTimePicker = new VelberelPicker {
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Picker)),
                ItemDisplayBinding = new Binding("Name"),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
            };
            endTimePicker.SetBinding(Picker.ItemsSourceProperty, "EndingTimes");
            endTimePicker.SetBinding(Picker.SelectedItemProperty, "EndTime");
            var endTimeLayout = new StackLayout {
                Orientation = StackOrientation.Horizontal,
                Children = { endTimeLabel, endTimePicker },
            };
            Grid.SetColumn(endTimeLayout, 1);

            var timeGrid = new Grid {
                ColumnDefinitions = { new ColumnDefinition { Width = GridLength.Star }, new ColumnDefinition { Width = GridLength.Star } },
                RowDefinitions = { new RowDefinition { Height = GridLength.Auto } },
                Children = { startTimeLayout, endTimeLayout },
            };
            Grid.SetRow(timeGrid, 1);
            Grid.SetColumnSpan(timeGrid, 2);

            // Guests and space
            var guestsLabel = new Label { Style = labelStyle, Text = "Guests", VerticalOptions = LayoutOptions.Center };
            var guestsPicker = new VelberelPicker {
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Picker)),
                ItemDisplayBinding = new Binding("Name"),
                HorizontalOptions = LayoutOptions.FillAndExpand,
            };
            guestsPicker.SetBinding(Picker.ItemsSourceProperty, "Guests");
            guestsPicker.SetBinding(Picker.SelectedItemProperty, "SelectedGuest");
            var guestsLayout = new StackLayout {
                Orientation = StackOrientation.Horizontal,
                Children = { guestsLabel, guestsPicker },
            };

            var spaceLabel = new Label { Style = labelStyle, Text = "Space", VerticalOptions = LayoutOptions.Center };
            var selectedSpaceLabel = new Label { VerticalOptions = LayoutOptions.Center };
            selectedSpaceLabel.SetBinding(Label.TextProperty, "SelectedSpace.Name");
            var spaceLayout = new StackLayout {
                Orientation = StackOrientation.Horizontal,
                Children = { spaceLabel, selectedSpaceLabel },
            };
            spaceLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("Spaces", converter: new ListIsNotNullOrEmptyConverter()));
            Grid.SetColumn(spaceLayout, 1);

            var guestsGrid = new Grid {
                ColumnDefinitions = { new ColumnDefinition { Width = GridLength.Star }, new ColumnDefinition { Width = GridLength.Star } },
                RowDefinitions = { new RowDefinition { Height = GridLength.Auto } },
                Children = { guestsLayout, spaceLayout },
            };
            Grid.SetRow(guestsGrid, 2);
            Grid.SetColumnSpan(guestsGrid, 2);

            // Name
            var firstNameEntry = new ValidatableEntry();
            firstNameEntry.SetValue(ValidatableEntry.IsRequiredProperty, true);
            firstNameEntry.SetValue(ValidatableEntry.PlaceholderProperty, "First Name");
            firstNameEntry.SetBinding(ValidatableEntry.ValidatableObjectProperty, "FirstName");

            var lastNameEntry = new ValidatableEntry();
            lastNameEntry.SetValue(ValidatableEntry.IsRequiredProperty, true);
            lastNameEntry.SetValue(ValidatableEntry.PlaceholderProperty, "Last Name");
            lastNameEntry.SetBinding(ValidatableEntry.ValidatableObjectProperty, "LastName");
            Grid.SetColumn(lastNameEntry, 1);

            var nameGrid = new Grid {
                ColumnDefinitions = { new ColumnDefinition { Width = GridLength.Star }, new ColumnDefinition { Width = GridLength.Star } },
                RowDefinitions = { new RowDefinition { Height = GridLength.Auto } },
                Children = { firstNameEntry, lastNameEntry },
            };
            Grid.SetRow(nameGrid, 3);
            Grid.SetColumnSpan(nameGrid, 2);

            // Property address
            var propertyAddressLabel = new Label { Style = labelStyle, Text = "Property Address" };
            Grid.SetRow(propertyAddressLabel, 4);

            var addressFormTemplate = new AddressFormTemplate();
            addressFormTemplate.SetBinding(BindableObject.BindingContextProperty, "PropertyAddress");
            var propertyAddressLayout = new StackLayout { Children = { addressFormTemplate } };
            Grid.SetRow(propertyAddressLayout, 4);
            Grid.SetColumn(propertyAddressLayout, 1);

            // Billing address
            var billingAddressLabel = new Label {
                Style = labelStyle,
                Text = "Billing Address",
                VerticalOptions = LayoutOptions.Center,
                Padding = new Thickness(0, 10),
            };
            Grid.SetRow(billingAddressLabel, 5);

            var sameAsPropertySwitch = new VelberelSwitch();
            sameAsPropertySwitch.SetBinding(Switch.IsToggledProperty, "BillingSameAsProperty");
            var sameAsPropertyLabel = new Label { Text = "Same as Property", VerticalOptions = LayoutOptions.Center };
            var sameAsPropertyLayout = new StackLayout {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(0, 10),
                Children = { sameAsPropertySwitch, sameAsPropertyLabel },
            };
            Grid.SetRow(sameAsPropertyLayout, 5);
            Grid.SetColumn(sameAsPropertyLayout, 1);

            var detailsGrid = new Grid {
                ColumnDefinitions = { new ColumnDefinition { Width = new GridLength(140) }, new ColumnDefinition { Width = GridLength.Star } },
                RowDefinitions = {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                },
                Children = {
                    dateGrid,
                    timeGrid,
                    guestsGrid,
                    nameGrid,
                    propertyAddressLabel,
                    propertyAddressLayout,
                    billingAddressLabel,
                    sameAsPropertyLayout,
                },
            };

            // Separate billing address, shown when it differs from the property
            var streetEntry = new Entry { Placeholder = "Street" };
            streetEntry.SetBinding(Entry.TextProperty, "BillingAddressAddress1");
            var streetGrid = new Grid { Children = { streetEntry } };

            var cityEntry = new Entry { Placeholder = "City" };
            cityEntry.SetBinding(Entry.TextProperty, "BillingAddressCity");

            var stateEntry = new Entry { Placeholder = "State" };
            stateEntry.SetBinding(Entry.TextProperty, "BillingAddressState");
            var zipEntry = new Entry { Placeholder = "Zip" };
            zipEntry.SetBinding(Entry.TextProperty, "BillingAddressZip");
            var stateZipLayout = new StackLayout {
                Orientation = StackOrientation.Horizontal,
                Children = { stateEntry, zipEntry },
            };
            Grid.SetColumn(stateZipLayout, 1);

            var cityStateZipGrid = new Grid {
                ColumnDefinitions = { new ColumnDefinition { Width = GridLength.Star }, new ColumnDefinition { Width = GridLength.Star } },
                Children = { cityEntry, stateZipLayout },
            };
            Grid.SetRow(cityStateZipGrid, 1);

            var billingAddressGrid = new Grid {
                RowDefinitions = { new RowDefinition { Height = GridLength.Auto }, new RowDefinition { Height = GridLength.Auto } },
                Children = { streetGrid, cityStateZipGrid },
            };
            var billingAddressLayout = new StackLayout { Children = { billingAddressGrid } };
            billingAddressLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("BillingSameAsProperty", converter: new InvertedBoolConverter()));

            // Contact and visibility
            var emailEntry = new ValidatableEntry { IsEmailEntry = true };
            emailEntry.SetValue(ValidatableEntry.IsRequiredProperty, true);
            emailEntry.SetValue(ValidatableEntry.PlaceholderProperty, "Email");
            emailEntry.SetBinding(ValidatableEntry.ValidatableObjectProperty, "Email");
            Grid.SetColumnSpan(emailEntry, 2);

            var phoneEntry = new ValidatableEntry { IsTelephoneEntry = true };
            phoneEntry.SetValue(ValidatableEntry.IsRequiredProperty, true);
            phoneEntry.SetValue(ValidatableEntry.PlaceholderProperty, "Phone");
            phoneEntry.SetBinding(ValidatableEntry.ValidatableObjectProperty, "Phone");
            Grid.SetRow(phoneEntry, 1);
            Grid.SetColumnSpan(phoneEntry, 2);

            var visibilityLabel = new Label { Style = labelStyle, Text = "Visibility", VerticalOptions = LayoutOptions.Center };
            Grid.SetRow(visibilityLabel, 2);

            var visibilityPicker = new VelberelPicker {
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Picker)),
                ItemDisplayBinding = new Binding("Name"),
                HorizontalOptions = LayoutOptions.FillAndExpand,
            };
            visibilityPicker.SetBinding(VisualElement.IsEnabledProperty, "IsVisibilityEnabled");
            visibilityPicker.SetBinding(Picker.ItemsSourceProperty, "Visibilities");
            visibilityPicker.SetBinding(Picker.SelectedIndexProperty, "SelectedVisibilityIndex");
            visibilityPicker.SetBinding(Picker.SelectedItemProperty, "Visibility");
            Grid.SetRow(visibilityPicker, 2);
            Grid.SetColumn(visibilityPicker, 1);

            var publicNoticeLabel = new Label {
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                Text = "Please Note: Public Reservations will display your name in your chosen reservation time slot on the reservation calendar.",
            };
            var privateNoticeLabel = new Label {
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                Text = "Private Reservations will not.",
            };
            var sharedNoticeLabel = new Label {
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                Text = "This amenity allows for multiple reservations to be made during the same time period.",
            };
            sharedNoticeLabel.SetBinding(VisualElement.IsVisibleProperty, "Model.Shared");

            var noticeFrame = new Frame {
                Padding = new Thickness(10),
                BackgroundColor = Color.FromHex("#E6E5E5"),
                BorderColor = Color.FromHex("#B1B1B1"),
                Content = new StackLayout {
                    Children = {
                        new StackLayout { Children = { publicNoticeLabel } },
                        new StackLayout { Children = { privateNoticeLabel } },
                        new StackLayout { Children = { sharedNoticeLabel } },
                    },
                },
            };
            Grid.SetRow(noticeFrame, 3);
            Grid.SetColumnSpan(noticeFrame, 2);

            var contactGrid = new Grid {
                ColumnDefinitions = { new ColumnDefinition { Width = new GridLength(140) }, new ColumnDefinition { Width = GridLength.Star } },
                RowDefinitions = {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                },
                Children = { emailEntry, phoneEntry, visibilityLabel, visibilityPicker, noticeFrame },
            };

            // Cost and deposit
            var costLabel = new Label { Style = labelStyle, Text = "Cost" };
            var payAmountLabel = new Label();
            payAmountLabel.SetBinding(Label.TextProperty, new Binding("Model.PayAmount", stringFormat: "{0:C}"));
            var costLayout = new StackLayout {
                Orientation = StackOrientation.Horizontal,
                Children = { costLabel, payAmountLabel },
            };
            costLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("Model.PayAmount", converter: new DoubleToBoolConverter()));

            var depositLabel = new Label { Style = labelStyle, Text = "Deposit" };
            var depositAmountLabel = new Label();
            depositAmountLabel.SetBinding(Label.TextProperty, new Binding("Model.DepositAmount", stringFormat: "{0:C}"));
            var depositLayout = new StackLayout {
                Orientation = StackOrientation.Horizontal,
                Children = { depositLabel, depositAmountLabel },
            };
            depositLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("Model.DepositAmount", converter: new DecimalToBoolConverter()));
            Grid.SetColumn(depositLayout, 1);

            var chargesGrid = new Grid {
                ColumnDefinitions = { new ColumnDefinition { Width = GridLength.Star }, new ColumnDefinition { Width = GridLength.Star } },
                Children = { costLayout, depositLayout },
            };
            var chargesLayout = new StackLayout {
                Padding = new Thickness(0, 10),
                Children = { chargesGrid },
            };
            chargesLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("FreeAmenity", converter: new InvertedBoolConverter()));

            // Notes
            var notesEditor = new VelberelEditor {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                BackgroundColor = Color.White,
            };
            notesEditor.SetValue(VelberelEditor.MaxLengthProperty, 7000);
            notesEditor.SetBinding(VelberelEditor.PlaceholderProperty, "NotesText");
            notesEditor.SetBinding(VelberelEditor.TextProperty, "Notes");

            var infoButton = new ImageButton {
                HeightRequest = 20d,
                WidthRequest = 20d,
                Margin = new Thickness(-5, 20, 5, 0),
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Start,
                BackgroundColor = Color.Transparent,
            };
            infoButton.SetBinding(VisualElement.IsVisibleProperty, "NoteInstructionsVisible");
            infoButton.SetBinding(ImageButton.CommandProperty, "OnInfoTapCommand");
            infoButton.SetBinding(ImageButton.SourceProperty, "InfoImageSource");

            var notesGrid = new Grid { Children = { notesEditor, infoButton } };

            Content = new StackLayout {
                Children = { detailsGrid, billingAddressLayout, contactGrid, chargesLayout, notesGrid },
            };
        }
    }
}
