/*
 * Builds a recurring e-check payment form in code, binding each control to the page's view model
 * by property name; on Android the radio ring outline takes the theme's entry line colour.
 */
using SelviRo.Core.Services;
using SelviRo.Core.Views;
using Xamarin.Forms;
using Xamarin.Forms.Shapes;
using Xamarin.Forms.Xaml;
using SelviRo.Payments.ViewModels.Recurring;

namespace SelviRo.Payments.Views.Recurring
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RecurringECheckPaymentPage : PageBase
    {
        private Ellipse check;

        public RecurringECheckPaymentPage()
        {
            // Must run before the Android block, since it creates the check ellipse that block
            // restyles.
            InitializeComponent();
            if (Device.RuntimePlatform == Device.Android)
            {
                if (Application.Current.Resources
                    .TryGetValue(AppThemeConstants.EntryLineColorKey,
                        out var lineColor))
                {
                    check.Stroke = (Color)lineColor;
                }

            }
        }

        private void InitializeComponent()
        {
            this.SetBinding(TitleProperty, nameof(IECheckRecurringPaymentViewModel.Title));

            var autoPayInfoTap = new TapGestureRecognizer();
            autoPayInfoTap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(IECheckRecurringPaymentViewModel.OnInfoTappedAlert));
            var autoPayInfoImage = new Image { WidthRequest = 20, HeightRequest = 20 };
            autoPayInfoImage.SetBinding(Image.SourceProperty, nameof(IECheckRecurringPaymentViewModel.InfoImageSource));
            autoPayInfoImage.GestureRecognizers.Add(autoPayInfoTap);
            var autoPayMessage = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children = { autoPayInfoImage }
            };
            autoPayMessage.SetBinding(VisualElement.IsVisibleProperty, nameof(IECheckRecurringPaymentViewModel.ShowAutoPayMsg));

            var propertyAddressLabel = new Label();
            propertyAddressLabel.SetBinding(Label.TextProperty, nameof(IECheckRecurringPaymentViewModel.PropertyAddress));

            var billingAddress = CreateValidatableEntry(nameof(IECheckRecurringPaymentViewModel.BillingAddress), Keyboard.Default);
            var billingCity = CreateValidatableEntry(nameof(IECheckRecurringPaymentViewModel.BillingCity), Keyboard.Default);

            var statePicker = new Picker { ItemDisplayBinding = new Binding(nameof(Core.Models.StateModel.Name)) };
            statePicker.SetBinding(Picker.ItemsSourceProperty, nameof(IECheckRecurringPaymentViewModel.BillingStates));
            statePicker.SetBinding(Picker.SelectedItemProperty, nameof(IECheckRecurringPaymentViewModel.BillingState), BindingMode.TwoWay);

            var billingZip = CreateValidatableEntry(nameof(IECheckRecurringPaymentViewModel.BillingZip), Keyboard.Numeric);
            var billingPhone = CreateValidatableEntry(nameof(IECheckRecurringPaymentViewModel.BillingPhone), Keyboard.Telephone);
            var billingEmail = CreateValidatableEntry(nameof(IECheckRecurringPaymentViewModel.BillingEmail), Keyboard.Email);

            var paymentAmount = CreateValidatableEntry(nameof(IECheckRecurringPaymentViewModel.PaymentAmount), Keyboard.Numeric);
            paymentAmount.SetBinding(VisualElement.IsEnabledProperty, nameof(IECheckRecurringPaymentViewModel.IsPaymentEnabled));

            var subledgerLabel = new Label();
            subledgerLabel.SetBinding(Label.TextProperty, nameof(IECheckRecurringPaymentViewModel.SubledgerDescription));

            var payAssessmentCheckBox = new CheckBox();
            payAssessmentCheckBox.SetBinding(CheckBox.IsCheckedProperty, nameof(IECheckRecurringPaymentViewModel.PayAssessmentBalance), BindingMode.TwoWay);
            var payAssessmentTap = new TapGestureRecognizer();
            payAssessmentTap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(IECheckRecurringPaymentViewModel.PayAssessmentBalanceTapped));
            var assessmentInfoTap = new TapGestureRecognizer();
            assessmentInfoTap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(IECheckRecurringPaymentViewModel.OnInfoTapped));
            var assessmentInfo = new Label { Text = "?" };
            assessmentInfo.GestureRecognizers.Add(assessmentInfoTap);
            var assessmentRow = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children = { payAssessmentCheckBox, subledgerLabel, assessmentInfo }
            };
            assessmentRow.GestureRecognizers.Add(payAssessmentTap);
            var assessmentHelp = new StackLayout();
            assessmentHelp.SetBinding(VisualElement.IsVisibleProperty, nameof(IECheckRecurringPaymentViewModel.ShowAssementHelpOption));
            var assessmentOption = new StackLayout { Children = { assessmentRow, assessmentHelp } };
            assessmentOption.SetBinding(VisualElement.IsVisibleProperty, nameof(IECheckRecurringPaymentViewModel.ShowAssessmentOption));

            var payCurrentBalanceCheckBox = new CheckBox();
            payCurrentBalanceCheckBox.SetBinding(CheckBox.IsCheckedProperty, nameof(IECheckRecurringPaymentViewModel.PayCurrentBalance), BindingMode.TwoWay);
            var payCurrentBalanceTap = new TapGestureRecognizer();
            payCurrentBalanceTap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(IECheckRecurringPaymentViewModel.PayCurrentBalanceTapped));
            var balanceInfoTap = new TapGestureRecognizer();
            balanceInfoTap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(IECheckRecurringPaymentViewModel.OnBalanceInfoTapped));
            var balanceInfo = new Label { Text = "?" };
            balanceInfo.GestureRecognizers.Add(balanceInfoTap);
            var currentBalanceRow = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children = { payCurrentBalanceCheckBox, balanceInfo }
            };
            currentBalanceRow.GestureRecognizers.Add(payCurrentBalanceTap);
            var balanceHelp = new StackLayout();
            balanceHelp.SetBinding(VisualElement.IsVisibleProperty, nameof(IECheckRecurringPaymentViewModel.ShowBalanceHelpOption));
            var currentBalanceOption = new StackLayout { Children = { currentBalanceRow, balanceHelp } };
            currentBalanceOption.SetBinding(VisualElement.IsVisibleProperty, nameof(IECheckRecurringPaymentViewModel.ShowCurrentBalanceOption));

            var paymentTypeTitle = new Label();
            paymentTypeTitle.SetBinding(Label.TextProperty, nameof(IECheckRecurringPaymentViewModel.PaymentTypeTitle));
            var editFrequencyTap = new TapGestureRecognizer();
            editFrequencyTap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(IECheckRecurringPaymentViewModel.EditFrequencyCommand));
            var paymentTypeHeader = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children = { paymentTypeTitle }
            };
            paymentTypeHeader.GestureRecognizers.Add(editFrequencyTap);

            check = new Ellipse
            {
                WidthRequest = 20,
                HeightRequest = 20,
                StrokeThickness = 2,
                Stroke = new SolidColorBrush(Color.Gray)
            };
            var checkedDot = new Ellipse
            {
                WidthRequest = 10,
                HeightRequest = 10,
                Fill = new SolidColorBrush(Color.Gray),
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            checkedDot.SetBinding(VisualElement.IsVisibleProperty, nameof(IECheckRecurringPaymentViewModel.RadioButtonChecked));
            var radioIndicator = new Grid
            {
                WidthRequest = 20,
                HeightRequest = 20,
                Children = { check, checkedDot }
            };
            var paymentTypeText = new Label { VerticalOptions = LayoutOptions.Center };
            paymentTypeText.SetBinding(Label.TextProperty, nameof(IECheckRecurringPaymentViewModel.PaymentTypeText));
            var paymentTypeRow = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children = { radioIndicator, paymentTypeText }
            };

            var saveButton = new Button { Text = "Save" };
            saveButton.SetBinding(Button.CommandProperty, nameof(IECheckRecurringPaymentViewModel.SaveCommand));
            var deleteButton = new Button { Text = "Delete" };
            deleteButton.SetBinding(Button.CommandProperty, nameof(IECheckRecurringPaymentViewModel.DeleteCommand));

            Content = new ScrollView
            {
                Content = new StackLayout
                {
                    Padding = 16,
                    Spacing = 12,
                    Children =
                    {
                        autoPayMessage,
                        propertyAddressLabel,
                        billingAddress,
                        billingCity,
                        statePicker,
                        billingZip,
                        billingPhone,
                        billingEmail,
                        paymentAmount,
                        assessmentOption,
                        currentBalanceOption,
                        paymentTypeHeader,
                        paymentTypeRow,
                        saveButton,
                        deleteButton
                    }
                }
            };
        }

        private static View CreateValidatableEntry(string path, Keyboard keyboard)
        {
            var entry = new Entry { Keyboard = keyboard, AutomationId = path };
            // Rebinds the entry's context to the view model property named by path, so the Text
            // binding below reads and writes Value on that object.
            entry.SetBinding(BindingContextProperty, path);
            entry.SetBinding(Entry.TextProperty, "Value", BindingMode.TwoWay);
            return new ContentView { Content = entry };
        }
    }
}
