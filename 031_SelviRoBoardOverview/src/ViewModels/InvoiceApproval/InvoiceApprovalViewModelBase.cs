/*
 * Provides the approve and decline actions shared by invoice approval view models, built on the
 * approval service and the base dialog and navigation services. Approval asks the user to confirm,
 * calls the service, reports success or failure, and runs a caller-supplied continuation only
 * after a saved approval. Declining makes no service call; it navigates to the decline-reason page
 * with the invoice and the place the decline started from.
 */
using SelviRo.BoardOverview.Models.BoardInvoiceApproval;
using SelviRo.BoardOverview.Services.InvoiceApproval;
using SelviRo.BoardOverview.ViewModels.Enums;
using SelviRo.Config.Services;
using SelviRo.Core.Localization;
using Prism.Navigation;
using System;
using System.Threading.Tasks;

namespace SelviRo.BoardOverview.ViewModels.InvoiceApproval
{
    public class InvoiceApprovalViewModelBase : Core.ViewModels.ViewModelBase
    {
        /// <summary>
        /// Protected so derived view models can call the approval service directly.
        /// </summary>
        protected IBoardInvoiceApprovalService Service;

        public InvoiceApprovalViewModelBase(IBoardInvoiceApprovalService service, IConfigService configService)
            : base(configService)
        {
            Service = service;
        }
        #region Invoice Common Actions
        /// <summary>
        /// nextAction lets the caller refresh or leave the page after success. Exceptions from it
        /// are handled by the same catch, and IsBusy is still reset.
        /// </summary>
        protected virtual async Task ApproveInvoice(BoardInvoiceModel invoiceModel,Func<Task> nextAction)
        {
            try
            {
                var isApproved = false;
                // Answering No skips the service call entirely; the finally block still sets
                // IsBusy to false.
                if (await DialogService.ShowMessage(StringResources.BoardInvoice_ApproveInvoice, StringResources.BoardInvoice_ApproveInvoiceMessage
                    , StringResources.DialogYes, StringResources.DialogNo))
                {
                    IsBusy = true;
                    var response = await Service.ApproveInvoice(invoiceModel.InvoiceID);
                    // Only the Saved flag of the response decides between the success and the
                    // failure notification.
                    isApproved = response.Saved;
                    if (isApproved)
                    {
                        await DialogService.ShowNotification(StringResources.DialogSuccess, StringResources.BoardInvoice_ApproveInvoiceSuccess, StringResources.DialogOKButton);
                        await nextAction();
                    }
                    else
                    {
                        await DialogService.ShowNotification(StringResources.Alert, StringResources.BoardInvoice_ApproveInvoiceUnsuccessMessage, StringResources.DialogOKButton);
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(InvoiceApprovalViewModelBase), nameof(ApproveInvoice)), true);
            }
            finally
            {
                IsBusy = false;
            }
        }
        /// <summary>
        /// declineFrom defaults to MainPage, and callers on other screens pass their own value,
        /// which travels to the decline-reason page under "declineFrom".
        /// </summary>
        protected virtual async Task DeclineInvoice(BoardInvoiceModel invoiceModel, DeclineInvoiceFrom declineFrom = DeclineInvoiceFrom.MainPage)
        {
            try
            {
                NavigationParameters parameters = new NavigationParameters
                {
                    {"invoice", invoiceModel},
                    {"declineFrom", declineFrom}
                };
                // No busy indicator is set here, and the decline itself is not sent to the service
                // by this method.
                await NavigationService.NavigateAsync(nameof(Views.InvoiceApproval.InvoiceApprovalDeclineReasonPage), parameters);
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(InvoiceApprovalViewModelBase), nameof(DeclineInvoice)), true);
            }
        }
        #endregion
    }
}
