/*
 * Builds the booking form in code: date, times, guests, space, contact and billing details,
 * visibility and payment fields, stacked in one column. Each control is bound by a path string to
 * the binding context it inherits, so every path must match a property on that context. A mistyped
 * path does not throw; Xamarin.Forms logs it and the control stays empty. Two-way bindings write
 * user edits back, while the labels only display values.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SelviRo.Reservation.Enums;
using SelviRo.Core.Models;
using SelviRo.Reservation.ViewModels.Amenities;
using Xamarin.CommunityToolkit.Extensions;
using FFImageLoading.Forms;
using SelviRo.Reservation.Services;

namespace SelviRo.Reservation.Templates.Amenities
{
    public partial class CreateBookingTemplate : ContentView
    {
        /// <summary>
        /// Returns a new layout on every call and sets no BindingContext, so all paths resolve
        /// against whatever context the layout inherits once it is attached.
        /// </summary>
        private View CreateBookingFields()
        {
            var datePicker = new DatePicker();
            // Two-way, so a date the user picks is written back to SelectedDate.
            datePicker.SetBinding(DatePicker.DateProperty, "SelectedDate", BindingMode.TwoWay);

            var startTimeLabel = new Label();
            // The start time is shown read-only through Model, not chosen here.
            startTimeLabel.SetBinding(Label.TextProperty, "Model.DisplayStartTime");

            var endTimePicker = new Picker();
            endTimePicker.SetBinding(Picker.ItemsSourceProperty, "EndingTimes");
            // The picker can show EndTime as selected only when it is one of the EndingTimes
            // items; otherwise the picker shows no selection.
            endTimePicker.SetBinding(Picker.SelectedItemProperty, "EndTime", BindingMode.TwoWay);

            var guestPicker = new Picker();
            guestPicker.SetBinding(Picker.ItemsSourceProperty, "Guests");
            guestPicker.SetBinding(Picker.SelectedItemProperty, "SelectedGuest", BindingMode.TwoWay);

            var spacePicker = new Picker();
            spacePicker.SetBinding(Picker.ItemsSourceProperty, "Spaces");
            spacePicker.SetBinding(Picker.SelectedItemProperty, "SelectedSpace", BindingMode.TwoWay);
            // The title follows the chosen space's name, so a null SelectedSpace leaves it blank.
            spacePicker.SetBinding(Picker.TitleProperty, "SelectedSpace.Name");

            var firstNameView = new ContentView();
            // The ContentView gets FirstName as its BindingContext, so any content placed inside
            // it binds relative to that value rather than to the form's context.
            firstNameView.SetBinding(BindableObject.BindingContextProperty, "FirstName");

            var lastNameView = new ContentView();
            lastNameView.SetBinding(BindableObject.BindingContextProperty, "LastName");

            var propertyAddressView = new ContentView();
            propertyAddressView.SetBinding(BindableObject.BindingContextProperty, "PropertyAddress");

            var sameAsPropertyCheckBox = new CheckBox();
            sameAsPropertyCheckBox.SetBinding(CheckBox.IsCheckedProperty, "BillingSameAsProperty", BindingMode.TwoWay);

            var address1Entry = new Entry();
            address1Entry.SetBinding(Entry.TextProperty, "BillingAddressAddress1", BindingMode.TwoWay);

            var cityEntry = new Entry();
            cityEntry.SetBinding(Entry.TextProperty, "BillingAddressCity", BindingMode.TwoWay);

            var stateEntry = new Entry();
            stateEntry.SetBinding(Entry.TextProperty, "BillingAddressState", BindingMode.TwoWay);

            var zipEntry = new Entry();
            zipEntry.SetBinding(Entry.TextProperty, "BillingAddressZip", BindingMode.TwoWay);

            var billingAddressLayout = new StackLayout
            {
                Children = { address1Entry, cityEntry, stateEntry, zipEntry }
            };
            // While BillingSameAsProperty is true, the setter hides the billing entries. When it
            // turns false, the trigger undoes the setter and the layout becomes visible again. The
            // entries keep their bound values while hidden.
            var hideWhenSameAsProperty = new DataTrigger(typeof(StackLayout))
            {
                Binding = new Binding("BillingSameAsProperty"),
                Value = true
            };
            hideWhenSameAsProperty.Setters.Add(new Setter { Property = VisualElement.IsVisibleProperty, Value = false });
            billingAddressLayout.Triggers.Add(hideWhenSameAsProperty);

            var emailView = new ContentView();
            emailView.SetBinding(BindableObject.BindingContextProperty, "Email");

            var phoneView = new ContentView();
            phoneView.SetBinding(BindableObject.BindingContextProperty, "Phone");

            var visibilityEnabledCheckBox = new CheckBox();
            visibilityEnabledCheckBox.SetBinding(CheckBox.IsCheckedProperty, "IsVisibilityEnabled", BindingMode.TwoWay);

            var visibilityPicker = new Picker();
            visibilityPicker.SetBinding(Picker.ItemsSourceProperty, "Visibilities");
            // Both SelectedIndex and SelectedItem are bound two-way, so a pick by the user updates
            // both properties.
            visibilityPicker.SetBinding(Picker.SelectedIndexProperty, "SelectedVisibilityIndex", BindingMode.TwoWay);
            visibilityPicker.SetBinding(Picker.SelectedItemProperty, "Visibility", BindingMode.TwoWay);

            var sharedCheckBox = new CheckBox();
            sharedCheckBox.SetBinding(CheckBox.IsCheckedProperty, "Model.Shared", BindingMode.TwoWay);

            var freeAmenityCheckBox = new CheckBox();
            freeAmenityCheckBox.SetBinding(CheckBox.IsCheckedProperty, "FreeAmenity", BindingMode.TwoWay);

            // The numeric keyboard only changes the on-screen keys. The binding still has to
            // convert the typed text to the type of PayAmount.
            var payAmountEntry = new Entry { Keyboard = Keyboard.Numeric };
            payAmountEntry.SetBinding(Entry.TextProperty, "Model.PayAmount", BindingMode.TwoWay);

            var payAmountLabel = new Label();
            // This label shows the same PayAmount as the entry above it, formatted as currency in
            // the current culture: 25 becomes $25.00 under en-US.
            payAmountLabel.SetBinding(Label.TextProperty, "Model.PayAmount", stringFormat: "{0:C}");

            var depositAmountLabel = new Label();
            depositAmountLabel.SetBinding(Label.TextProperty, "Model.DepositAmount", stringFormat: "{0:C}");

            // The order of Children is the order on screen, from top to bottom.
            return new StackLayout
            {
                Children =
                {
                    datePicker,
                    startTimeLabel,
                    endTimePicker,
                    guestPicker,
                    spacePicker,
                    firstNameView,
                    lastNameView,
                    propertyAddressView,
                    sameAsPropertyCheckBox,
                    billingAddressLayout,
                    emailView,
                    phoneView,
                    visibilityEnabledCheckBox,
                    visibilityPicker,
                    sharedCheckBox,
                    freeAmenityCheckBox,
                    payAmountEntry,
                    payAmountLabel,
                    depositAmountLabel
                }
            };
        }
    }
}
