/*
 * Edits the accounts receivable filter criteria in a popup and returns them as the popup's result.
 * The constructor fills the pickers and the days entry from the criteria object. Each button then
 * closes the popup. Dismiss returns null, Reset calls Reset on the criteria and returns them, and
 * Refresh copies the entry and picker values back before returning them. The same criteria
 * instance is changed in place, so the caller's object holds the edits.
 */
using SelviRo.BoardOverview.ViewModels.AccountReceivable;
using System;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.BoardOverview.Views.AccountReceivable
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AccountsReceivablePopup : Popup
    {
        private readonly AccountsReceivableFilterCriteria _filterCriteria;

        public AccountsReceivablePopup(AccountsReceivableFilterCriteria filterCriteria)
        {
            InitializeComponent();
            _filterCriteria = filterCriteria;
            PaymentPicker.ItemsSource = _filterCriteria.PaymentTypes;
            CollectionLevelPicker.ItemsSource = _filterCriteria.CollectionLevels;
            HoldReasonPicker.ItemsSource = _filterCriteria.HoldReasons;
            // Zero or less shows a blank entry, for example 0 gives empty text and 7 gives "7".
            WithinDaysEntry.Text = _filterCriteria.WithinDays > 0 ? _filterCriteria.WithinDays.ToString() : null;
            // Items sources are assigned above first so these selections can be found in their
            // lists.
            PaymentPicker.SelectedItem = _filterCriteria.SelectedPaymentType;
            CollectionLevelPicker.SelectedItem = _filterCriteria.SelectedCollectionLevel;
            HoldReasonPicker.SelectedItem = _filterCriteria.SelectedHoldReason;
        }

        private void DismissButton_OnClicked(object sender, EventArgs e)
        {
            Dismiss(null);
        }

        private void ResetButton_OnClicked(object sender, EventArgs e)
        {
            _filterCriteria.Reset();
            Dismiss(_filterCriteria);
        }

        private void RefreshButton_OnClicked(object sender, EventArgs e)
        {
            // Empty or non-numeric text leaves withinDays at 0, which the constructor later shows
            // as blank.
            int.TryParse(WithinDaysEntry.Text, out var withinDays);
            _filterCriteria.WithinDays = withinDays;
            // The as casts give null when nothing is selected.
            _filterCriteria.SelectedCollectionLevel = CollectionLevelPicker.SelectedItem as Models.BoardAccountReceivables.CollectionLevelModel;
            _filterCriteria.SelectedHoldReason = HoldReasonPicker.SelectedItem as Models.BoardAccountReceivables.CollectionHoldReasonModel;
            _filterCriteria.SelectedPaymentType = PaymentPicker.SelectedItem as Models.BoardAccountReceivables.BoardAccountreceviablePaymentModel;
            Dismiss(_filterCriteria);
        }

        private void WithinDaysEntry_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            if (sender is Entry entry)
            {
                var allText = WithinDaysEntry.Text;
                // Text such as "12a" fails to parse and clears the entry, while "-3" parses and
                // stays.
                if (!int.TryParse(allText, out var withinDays))
                {
                    entry.Text = null;
                }
            }
        }
    }
}
