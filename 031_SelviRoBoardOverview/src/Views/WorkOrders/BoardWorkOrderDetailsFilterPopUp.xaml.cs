/*
 * Lets the user edit a shared work-order filter in a popup and hands the result back through
 * Dismiss. The constructor loads the criteria's dates, option lists and selections into the
 * pickers. Refresh writes the picker values into that same object, and Reset clears it through its
 * own Reset. Closing passes null, so the caller can tell a cancel from a change.
 */
using System;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SelviRo.BoardOverview.Models.BoardWorkOrdersReview;
using SelviRo.BoardOverview.ViewModels.WorkOrders;

namespace SelviRo.BoardOverview.Views.WorkOrders
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BoardWorkOrderDetailsFilterPopUp: Popup
    {
        /// <summary>
        /// This is the caller's own instance, changed in place, so any edit is visible to whoever
        /// holds it.
        /// </summary>
        private readonly BoardWorkOrdersFilterCriteria _boardWorkOrdersFilterCriteria;
        public BoardWorkOrderDetailsFilterPopUp(BoardWorkOrdersFilterCriteria boardWorkOrdersFilterCriteria)
        {
            InitializeComponent();
            _boardWorkOrdersFilterCriteria = boardWorkOrdersFilterCriteria;
                
            FromDatePicker.Date = _boardWorkOrdersFilterCriteria.FromDateTime;
            ToDatePicker.Date = _boardWorkOrdersFilterCriteria.ToDateTime;
            // Item sources are set before the selected items so that each selection can match an
            // entry in its list.
            WorkOrderStatusPicker.ItemsSource = _boardWorkOrdersFilterCriteria.WorkOrderStatuses;
            WorkOrderTypesPicker.ItemsSource = _boardWorkOrdersFilterCriteria.WorkOrderTypes;
            LocationTypesPicker.ItemsSource = _boardWorkOrdersFilterCriteria.LocationTypes;
            WorkOrderStatusPicker.SelectedItem = _boardWorkOrdersFilterCriteria.SelectedWorkOrderStatus;
            WorkOrderTypesPicker.SelectedItem = _boardWorkOrdersFilterCriteria.SelectedWorkOrderType;
            LocationTypesPicker.SelectedItem = _boardWorkOrdersFilterCriteria.SelectedLocationType;
        }

        private void DismissButton_OnClicked(object sender, System.EventArgs e)
        {
            // Closes without touching the criteria, and the caller receives null.
            Dismiss(null);
        }

        private void ResetButton_OnClicked(object sender, System.EventArgs e)
        {
            _boardWorkOrdersFilterCriteria.Reset();
            Dismiss(_boardWorkOrdersFilterCriteria);
        }

        private void RefreshButton_OnClicked(object sender, System.EventArgs e)
        {
            _boardWorkOrdersFilterCriteria.FromDateTime = FromDatePicker.Date;
            _boardWorkOrdersFilterCriteria.ToDateTime = ToDatePicker.Date;
            // Each as cast yields null when nothing is selected or the item is another type, which
            // clears that filter.
            _boardWorkOrdersFilterCriteria.SelectedLocationType = LocationTypesPicker.SelectedItem as WOLocationType;
            _boardWorkOrdersFilterCriteria.SelectedWorkOrderStatus = WorkOrderStatusPicker.SelectedItem as SelviRo.WorkOrder.Models.WorkOrderStatus;
            _boardWorkOrdersFilterCriteria.SelectedWorkOrderType = WorkOrderTypesPicker.SelectedItem as WOType;
            Dismiss(_boardWorkOrdersFilterCriteria);
        }

        private void FromDatePicker_OnDateSelected(object sender, DateChangedEventArgs e)
        {
            // Only equality is checked: if To is the 10th and From is picked as the 10th, From
            // moves to the 9th. Setting Date raises this handler again, but the new date no longer
            // matches, so it stops.
            if (e.NewDate == ToDatePicker.Date)
            {
                var datePicker = sender as DatePicker;
                if (datePicker != null)
                    datePicker.Date = e.NewDate.AddDays(-1).Date;
            }
        }

        private void ToDatePicker_OnDateSelected(object sender, DateChangedEventArgs e)
        {
            // Mirrors the From handler and moves To one day later when both dates match.
            if (e.NewDate == FromDatePicker.Date)
            {
                var datePicker = sender as DatePicker;
                if (datePicker != null)
                    datePicker.Date = e.NewDate.AddDays(1).Date;
            }
        }
    }
}
