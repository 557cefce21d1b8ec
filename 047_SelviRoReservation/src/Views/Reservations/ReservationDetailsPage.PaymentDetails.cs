/*
 * Builds the payment part of the reservation details page in code rather than XAML. Labels, two
 * deposit sections and a cancel button are bound by path strings to the page's binding context,
 * which is expected to be an IReservationDetailsViewModel. BuildPaymentDetails stacks them in a
 * fixed order and returns the layout. Both deposit sections receive a trigger from
 * CreateHiddenWithoutDepositTrigger, which hides them when the deposit amount is zero.
 */
using SelviRo.Core.Views;
using SelviRo.Reservation.ViewModels.Reservations;
using Xamarin.CommunityToolkit.UI.Views.Options;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.Reservation.Views.Reservations
{
    public partial class ReservationDetailsPage : PageBase
    {
        /// <summary>
        /// Prefix for the model-based paths below, which bind to "Model.X" on the binding context.
        /// Only the interface member name is checked through nameof; the suffixes after the dot are
        /// plain strings.
        /// </summary>
        private const string ModelPath = nameof(IReservationDetailsViewModel.Model);

        private View BuildPaymentDetails()
        {
            var paymentAmountLabel = new Label();
            paymentAmountLabel.SetBinding(Label.TextProperty, ModelPath + ".PaymentAmount");

            var paymentStatusLabel = new Label();
            paymentStatusLabel.SetBinding(Label.TextProperty, ModelPath + ".PaymentStatus");

            var depositSection = new StackLayout();
            // This section hides itself when the deposit amount is zero, and its labels stay bound
            // either way.
            depositSection.Triggers.Add(CreateHiddenWithoutDepositTrigger());

            var depositAmountLabel = new Label();
            depositAmountLabel.SetBinding(Label.TextProperty, ModelPath + ".DepositAmount");

            var totalDepositLabel = new Label();
            totalDepositLabel.SetBinding(Label.TextProperty, ModelPath + ".TotalDeposit", BindingMode.OneWay);

            var totalDepositExplanationLabel = new Label();
            totalDepositExplanationLabel.SetBinding(Label.TextProperty, ModelPath + ".TotalDepositExplanation", BindingMode.OneWay);

            depositSection.Children.Add(depositAmountLabel);
            depositSection.Children.Add(totalDepositLabel);
            depositSection.Children.Add(totalDepositExplanationLabel);

            var depositStatusSection = new StackLayout();
            depositStatusSection.Triggers.Add(CreateHiddenWithoutDepositTrigger());

            var depositStatusAmountLabel = new Label();
            depositStatusAmountLabel.SetBinding(Label.TextProperty, ModelPath + ".DepositAmount");

            var depositStatusLabel = new Label();
            depositStatusLabel.SetBinding(Label.TextProperty, ModelPath + ".DepositStatus");

            depositStatusSection.Children.Add(depositStatusAmountLabel);
            depositStatusSection.Children.Add(depositStatusLabel);

            var cancelButton = new Button();
            cancelButton.SetBinding(Button.CommandProperty, nameof(IReservationDetailsViewModel.CancelCommand), BindingMode.OneWay);
            // The reservation's Id is passed as the command parameter, so CancelCommand receives
            // it when the button is tapped.
            cancelButton.SetBinding(Button.CommandParameterProperty, ModelPath + ".Id");
            // IsVisibleProperty is the VisualElement property that the page inherits, so it also
            // applies to the Button, and ShowCancelButton on the view model controls it.
            cancelButton.SetBinding(IsVisibleProperty, nameof(IReservationDetailsViewModel.ShowCancelButton), BindingMode.OneWay);

            var layout = new StackLayout();
            layout.Children.Add(paymentAmountLabel);
            layout.Children.Add(paymentStatusLabel);
            layout.Children.Add(depositSection);
            layout.Children.Add(depositStatusSection);
            layout.Children.Add(cancelButton);
            return layout;
        }

        /// <summary>
        /// Each call returns a new trigger, so each section gets its own instance. While
        /// Model.DepositAmount equals the decimal zero 0m, the setter makes IsVisible false, and
        /// Xamarin.Forms restores the previous value when the amount changes.
        /// </summary>
        private static DataTrigger CreateHiddenWithoutDepositTrigger()
        {
            var trigger = new DataTrigger(typeof(StackLayout))
            {
                Binding = new Binding(ModelPath + ".DepositAmount"),
                Value = 0m
            };
            trigger.Setters.Add(new Setter { Property = IsVisibleProperty, Value = false });
            return trigger;
        }
    }
}
