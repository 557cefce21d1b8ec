/*
 * Loads a vendor's recent payments into a bindable list when the page is opened, except when
 * returning to it with back navigation, and lets a tapped payment open the multiple-invoice page.
 * The vendor id comes from the navigation parameters and is passed to the approval service. The
 * result is replaced by an empty list when configuration turns recent payments off.
 * ShouldShowNoData is then derived from the final list, and IsBusy brackets both the load and the
 * navigation.
 */
using SelviRo.BoardOverview.Models.BoardInvoiceApproval;
using SelviRo.BoardOverview.Services.InvoiceApproval;
using SelviRo.Config.Services;
using Prism.Common;
using Prism.Navigation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SelviRo.BoardOverview.ViewModels.InvoiceApproval
{
    public class InvoiceApprovalVendorPaymentsViewModel : Core.ViewModels.ViewModelBase
    {
        protected IBoardInvoiceApprovalService _boardInvoiceApprovalService;
        private IConfigService _configService;
        private bool _shouldShowNoData;
        private bool _creditMemoEnabled;
        private List<InvoiceVendorRecentModel> _vendorRecentPayments;

        public InvoiceApprovalVendorPaymentsViewModel(IBoardInvoiceApprovalService boardInvoiceApprovalService, IConfigService configService)
             : base(configService)
        {
            _boardInvoiceApprovalService = boardInvoiceApprovalService;
            _configService = configService;
        }
        #region Bindable Properties
        public bool ShouldShowNoData
        {
            get => _shouldShowNoData;
            set => SetProperty(ref _shouldShowNoData, value);
        }
        public bool CreditMemoEnabled
        {
            get => _creditMemoEnabled;
            set => SetProperty(ref _creditMemoEnabled, value);
        }
        public List<InvoiceVendorRecentModel> VendorRecentPayments
        {
            get => _vendorRecentPayments;
            set => SetProperty(ref _vendorRecentPayments, value);
        }
        #endregion
        #region Commands
        /// <summary>
        /// A new Command is built on every read of this property, and its parameter is cast to
        /// InvoiceVendorRecentModel before being handed to OnMultiInvoicesTapped.
        /// </summary>
        public Command OnMultiInvoicesTappedCommand => new Command(async (vendorPayment) => await OnMultiInvoicesTapped((InvoiceVendorRecentModel)vendorPayment));
        #endregion
        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            // Skipping back navigation keeps the already loaded list when the user returns from a
            // page opened from here. The base handler also runs only on forward navigation.
            if (parameters.GetNavigationMode() != NavigationMode.Back)
            {
                base.OnNavigatedTo(parameters);
                var vendorId = parameters.GetValue<string>("vendorId");
                // The load is queued on the main thread and not awaited, so OnNavigatedTo returns
                // before the payments arrive.
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    await InitializeValues(vendorId);
                });
            }
        }
        private async Task InitializeValues(string vendorId)
        {
            try
            {
                IsBusy = true;
                // The service is always called first, even when the configuration check below then
                // discards its result.
                VendorRecentPayments = (await _boardInvoiceApprovalService.GetVendorRecentPayment(vendorId)).ListInvoiceVendorRecent;
                // When recent payments are switched off in configuration, an empty list replaces
                // the service data, so the no-data state shows instead.
                if(!ConfigService.ConfigDetails.BoardInvoiceApproval.ShowRecentPaymentsBoardInvoiceApproval)
                {
                    VendorRecentPayments = new List<InvoiceVendorRecentModel>();
                }
                // Both a null list and an empty one count as no data; for example, zero returned
                // payments gives true.
                ShouldShowNoData = VendorRecentPayments == null || !VendorRecentPayments.Any();
                IsBusy = false;
            }
            catch (Exception ex)
            {
                // If the service call throws, VendorRecentPayments and ShouldShowNoData keep their
                // previous values; only IsBusy is reset.
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(InvoiceApprovalVendorPaymentsViewModel), nameof(InitializeValues)), true);
                IsBusy = false;
            }
        }
        private async Task OnMultiInvoicesTapped(InvoiceVendorRecentModel vendorModel)
        {
            try
            {
                IsBusy = true;
                var parameters = new NavigationParameters
                {
                    {"vendorModel",vendorModel }
                };
                await NavigationService.NavigateAsync(nameof(Views.InvoiceApproval.InvoiceApprovalMultipleInvoicePage), parameters);
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(InvoiceApprovalVendorPaymentsViewModel), nameof(OnMultiInvoicesTapped)), true);
            }
            finally
            {
                // IsBusy is cleared whether the navigation completed or threw.
                IsBusy = false;
            }
        }
    }
}
