/*
 * Describes the receivable list screen. It builds on the shared single-list view model and adds
 * filters for payment type, collection level, hold reason and a day count. It also has commands
 * that open a receivable's violations, work orders, collections and ledger, and commands to show
 * the filter, reset it or load more.
 */
using SelviRo.BoardOverview.Models.BoardAccountReceivables;
using SelviRo.Core.ViewModels;
using System.Collections.Generic;
using System.Windows.Input;
using Xamarin.Forms;

namespace SelviRo.BoardOverview.ViewModels.AccountReceivable
{
    public interface IAccountsReceivableViewModel : ISingleListViewModel<BoardAccountReceivableResponseModel>
    {
        Color FilterButtonColor { get; set; }
        List<BoardAccountreceviablePaymentModel> PaymentTypes { get; set; }
        /// <summary>
        /// Each filter pairs a list of choices with a settable selected item that the view binds
        /// to.
        /// </summary>
        BoardAccountreceviablePaymentModel SelectedPaymentType { get; set; }
        List<CollectionLevelModel> ListCollectionLevels { get; set; }
        CollectionLevelModel SelectedCollectionLevels { get; set; }
        /// <summary>
        /// The day filter is held as text, so the value arrives here as a string.
        /// </summary>
        string txtWithinDays { get; set; }

        List<CollectionHoldReasonModel> LisCollectionHoldReason { get; set; }
        CollectionHoldReasonModel SelectedCollectionHoldReason { get; set; }

        #region Commands
        ICommand ShowMoreCommand { get; }
        ICommand ResetCommand { get; }
        ICommand ViolationsCommand { get; }
        ICommand WorkOrderCommand { get; }
        ICommand CollectionsCommand { get; }
        ICommand AccountLedgerCommand { get; }
        ICommand ShowFilterCommand { get; }
        #endregion
    }
}
