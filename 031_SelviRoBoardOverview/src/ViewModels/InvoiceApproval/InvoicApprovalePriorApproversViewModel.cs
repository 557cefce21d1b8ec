/*
 * Loads and shows the prior approvers of one invoice. On forward navigation OnNavigatedTo reads
 * the "invoiceId" parameter and starts InitializeValues. That method asks the invoice approval
 * service for the approvers, stores them in PriorApprovers and sets ShouldShowNoData. Both setters
 * raise change notifications only when the value changes.
 */
using SelviRo.BoardOverview.Models.BoardInvoiceApproval;
using SelviRo.BoardOverview.Services.InvoiceApproval;
using SelviRo.Config.Services;
using SelviRo.Core.ViewModels;
using Prism.Navigation;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace SelviRo.BoardOverview.ViewModels.InvoiceApproval
{
    public class InvoicApprovalePriorApproversViewModel : ViewModelBase
    {
        protected IBoardInvoiceApprovalService _boardInvoiceApprovalService;

        List<InvoiceApproverModel> priorApprovers;
        /// <summary>
        /// Prior Approvers property
        /// </summary>
        public List<InvoiceApproverModel> PriorApprovers
        {
            get { return priorApprovers; }
            set
            {
                // For lists this is a reference check, so assigning a new list instance notifies
                // even when it holds the same items.
                if (Equals(priorApprovers, value))
                    return;

                priorApprovers = value;
                OnPropertyChanged(nameof(PriorApprovers));
            }
        }

        private bool _shouldShowNoData;
        /// <summary>
        /// True when the loaded approver list is null or empty, so the view can show an empty state
        /// instead of the list.
        /// </summary>
        public bool ShouldShowNoData
        {
            get { return _shouldShowNoData; }
            set
            {
                if (_shouldShowNoData == value)
                {
                    return;
                }else
                {
                    _shouldShowNoData = value;
                    OnPropertyChanged(nameof(ShouldShowNoData));
                }
            }
        }

        public InvoicApprovalePriorApproversViewModel(IBoardInvoiceApprovalService boardInvoiceApprovalService, IConfigService configService) : base(configService)
        {
            _boardInvoiceApprovalService = boardInvoiceApprovalService;
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            // Back navigation keeps the approvers already loaded and skips both the reload and
            // base.OnNavigatedTo.
            if (parameters.GetNavigationMode() != NavigationMode.Back)
            {
                var invoiceId = parameters.GetValue<string>("invoiceId");
                InitializeValues(invoiceId);

                base.OnNavigatedTo(parameters);
            }
        }

        /// <summary>
        /// Will Get our List of Prior approvers
        /// </summary>
        /// <param name="invoiceId">Id of the invoice to get aprovers for</param>
        private async void InitializeValues(string invoiceId)
        {
            // InitializeValues is async void, so OnNavigatedTo returns before the service call
            // finishes. IsBusy stays true for the whole wait and is reset on both success and
            // failure.
            try
            {
                IsBusy = true;
                var approvers = await _boardInvoiceApprovalService.GetPriorApprovers(invoiceId);
                PriorApprovers = approvers.ListInvoiceApprover;

                ShouldShowNoData = (PriorApprovers == null || !PriorApprovers.Any());

                IsBusy = false;

            }
            catch (Exception ex)
            {
                // Failures go to the shared exception handler, with this class and method as the
                // source.
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(InvoicApprovalePriorApproversViewModel), nameof(InitializeValues)));
                IsBusy = false;
            }
        }
    }
}
