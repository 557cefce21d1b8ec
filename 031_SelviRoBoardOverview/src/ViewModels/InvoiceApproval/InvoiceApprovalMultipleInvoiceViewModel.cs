/*
 * Loads and shows the invoices for one vendor transaction. OnNavigatedTo reads the vendorModel
 * parameter and queues InitializeValues on the main thread, which fetches the invoice list by
 * TransactionID and sets the no-data flag from the result.
 */
using System;
using Prism.Events;
using Prism.Mvvm;
using Prism.Navigation;
using Xamarin.Forms;
using System.Collections.Generic;
using SelviRo.BoardOverview.Models.BoardInvoiceApproval;
using System.Threading.Tasks;
using SelviRo.BoardOverview.Services.InvoiceApproval;
using SelviRo.Core.ViewModels;
using System.Linq;
using SelviRo.Config.Services;
using Prism.Services;
using Xamarin.Essentials;

namespace SelviRo.BoardOverview.ViewModels.InvoiceApproval
{
    public class InvoiceApprovalMultipleInvoiceViewModel : ViewModelBase
    {
        #region "Fields"
        /// <summary>
        /// Protected, so derived view models can reach the same service.
        /// </summary>
        protected IBoardInvoiceApprovalService _boardInvoiceApprovalService;
        private List<InvoiceOverviewModel> _listInvoice;
        private Boolean _shouldShowNoData;
        #endregion

        #region "Constructor"
        public InvoiceApprovalMultipleInvoiceViewModel(IBoardInvoiceApprovalService boardInvoiceApprovalService,
            IConfigService configService) : base(configService)
        {
            _boardInvoiceApprovalService = boardInvoiceApprovalService;
        }
        #endregion

        #region "Properties"
        public List<InvoiceOverviewModel> ListInvoice
        {
            get { return _listInvoice; }
            set
            {
                if (Equals(_listInvoice, value))
                {
                    return;
                }

                _listInvoice = value;
                OnPropertyChanged();
            }
        }

        public Boolean ShouldShowNoData
        {
            get { return _shouldShowNoData; }
            set
            {
                if (_shouldShowNoData == value)
                {
                    return;
                }

                _shouldShowNoData = value;
                OnPropertyChanged();
            }
        }
        #endregion

        #region "Event Handler"
        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);

            // The value comes from the opening page under the key vendorModel; InitializeValues
            // dereferences it, so it has to be supplied.
            InvoiceVendorRecentModel vendorModel = parameters.GetValue<InvoiceVendorRecentModel>("vendorModel");

            // Queued and not awaited, so navigation completes before the list arrives; IsBusy
            // marks the wait.
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                await InitializeValues(vendorModel);
            });
        }
        #endregion

        #region "Methods"
        private async Task InitializeValues(InvoiceVendorRecentModel vendorModel)
        {
            try
            {
                IsBusy = true;

                // Only the ListInvoice member of the service result is kept; TransactionID is cast
                // to int for the call.
                ListInvoice = (await _boardInvoiceApprovalService.GetMultipleInvoice((int)vendorModel.TransactionID)).ListInvoice;
                // Null and empty lists both count as no data, so either one shows the empty state.
                ShouldShowNoData = ListInvoice == null || !ListInvoice.Any();

            }
            catch (Exception exception)
            {
                // Errors are handled here because the caller runs this in a fire-and-forget
                // main-thread lambda with no handler of its own.
                ExceptionHandlingSvc.HandleException(exception, GetExceptionSource(nameof(InvoiceApprovalMultipleInvoiceViewModel), "InitializeValues"));

            }
            finally
            {
                // Runs on success and failure alike, so the busy indicator never stays on after
                // the load ends.
                IsBusy = false;
            }
        }
        #endregion
    }
}
