/*
 * Shows ledger entries in a popup list and closes it with the tapped entry as its result, or with
 * null when the dismiss button is pressed.
 */
using SelviRo.Common.Models.Ledger;
using System;
using System.Collections.Generic;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.Common.Views.Account
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectTransactionPopup : Popup
    {
        public SelectTransactionPopup(List<LedgerModel> items)
        {
            InitializeComponent();
            TransactionList.ItemsSource = items;
            TransactionList.ItemTapped += TransactionListOnItemTapped;
        }

        private void TransactionListOnItemTapped(object sender, ItemTappedEventArgs e)
        {
            // If the tapped item is not a LedgerModel, "as" yields null, so the caller sees the
            // same result as a cancel.
            Dismiss(e.Item as LedgerModel);
        }

        private void DismissButton_OnClicked(object sender, EventArgs e)
        {
            // Default here is null, which marks that nothing was selected.
            Dismiss(default);
        }
    }
}
