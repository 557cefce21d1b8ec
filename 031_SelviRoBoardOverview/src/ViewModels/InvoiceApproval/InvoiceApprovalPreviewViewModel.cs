/*
 * Shows a board invoice's attachments and lets the user approve or decline the invoice. On forward
 * navigation, OnNavigatedTo stores the invoice and its details from the navigation parameters,
 * then queues InitializeValues on the main thread. InitializeValues fetches the attachments from
 * the service, gives each one an Id taken by position from the image link IDs, and publishes the
 * list for binding. Both commands read the stored invoice, so they depend on OnNavigatedTo having
 * run first.
 */
using SelviRo.BoardOverview.Services.InvoiceApproval;
using SelviRo.BoardOverview.ViewModels.Enums;
using SelviRo.Core.Exceptions;
using SelviRo.Core.Localization;
using SelviRo.Core.Models;
using SelviRo.Config.Services;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Essentials;
using SelviRo.Core;
using Prism.Navigation;
using SelviRo.BoardOverview.Models.BoardInvoiceApproval;

namespace SelviRo.BoardOverview.ViewModels.InvoiceApproval
{
    public class InvoiceApprovalPreviewViewModel : InvoiceApprovalViewModelBase
    {
        /// <summary>
        /// Set only by a forward navigation into the page; a Back navigation keeps the values from
        /// the earlier visit.
        /// </summary>
        private BoardInvoiceModel _invoice;
        private BoardInvoiceDetailsModel _invoiceDetail;

        /// <summary>
        /// Starts as an empty list, so bindings see no attachments until InitializeValues replaces
        /// it.
        /// </summary>
        private List<InvoiceAttachmentModel> invAttachment = new List<InvoiceAttachmentModel>();
        private bool isBusyNew = true;

        public InvoiceApprovalPreviewViewModel(IBoardInvoiceApprovalService service, IConfigService configService) : base(service, configService)
        {

        }

        #region Properties
        public List<InvoiceAttachmentModel> InvoiceAttachmentList
        {
            get { return invAttachment; }
            set
            {
                // List does not override Equals, so this compares references: assigning the same
                // list instance again raises no change notification.
                if (Equals(invAttachment, value))
                {
                    return;
                }
                invAttachment = value;
                OnPropertyChanged(nameof(InvoiceAttachmentList));
            }
        }

        public bool IsBusyNew
        {
            get { return isBusyNew; }
            set
            {
                if (isBusyNew == value)
                {
                    return;
                }
                isBusyNew = value;
                OnPropertyChanged(nameof(IsBusyNew));
            }
        }
        #endregion

        #region Commands

        /// <summary>
        /// Gets the popup options command.
        /// </summary>
        /// <value>The popup options command.</value>
        public Command PopUpOptionsCommand => new Command(async () => await PopUpOptions());


        /// <summary>
        /// A new Command is built on each read of this property, and the tapped item is cast to
        /// InvoiceAttachmentModel.
        /// </summary>
        public Command NavigateToAttachmentCommand => new Command(
            async (item) =>
            {
                try
                {
                InvoiceAttachmentModel attachment = (InvoiceAttachmentModel)item;
                // Tests FileExtension, or FileName when the extension is blank, for a
                // case-insensitive ending of "pdf"; for example, extension "PDF" or file name
                // "bill.pdf" gives true, and "bill.png" gives false.
                bool isPDF = Regex.IsMatch(string.IsNullOrWhiteSpace(attachment.FileExtension) ? attachment.FileName : attachment.FileExtension, @"(((?i)(pdf))$)", RegexOptions.IgnoreCase);
                // On iOS a PDF is opened in the browser at a URL built from the invoice ID and the
                // attachment Id, instead of going through ViewAttachment.
                if (isPDF && DeviceInfo.Platform == DevicePlatform.iOS)
                {
                    await Browser.OpenAsync(PdfHelper.GetPdfUrl("BoardInvoices", _invoice.InvoiceID, attachment.Id));
                    return;
                }
                await ViewAttachment(attachment);
                }
                catch (Exception ex)
                {
                    ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(InvoiceApprovalPreviewViewModel), nameof(NavigateToAttachmentCommand)));
                }
            });

        #endregion
        #region Overrides

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            try
            {
                base.OnNavigatedTo(parameters);

                // Returning to this page with Back skips the reload, so the current list and
                // fields stay as they are.
                if (parameters.GetNavigationMode() != NavigationMode.Back)
                {
                    _invoiceDetail = parameters.GetValue<BoardInvoiceDetailsModel>("invoiceDetails");
                    _invoice = parameters.GetValue<BoardInvoiceModel>("invoice");

                    // This is only queued, not awaited, so the surrounding try does not catch
                    // errors raised while loading; InitializeValues handles them itself.
                    MainThread.BeginInvokeOnMainThread(async () =>
                    {
                        IsBusy = true;
                        await InitializeValues();
                        IsBusy = false;
                    });
                }
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(InvoiceApprovalPreviewViewModel), nameof(OnNavigatedTo)));
                IsBusy = false;
            }
        }

        #endregion
        #region Methods
        private async Task InitializeValues()
        {
            try
            {
                int i = 0;
                // The image link IDs of the invoice details are sent along with the invoice ID to
                // fetch the attachments.
                InvoiceAttachmentsModel invoiceDetails = await Service.GetInvoiceAttachment(_invoice.InvoiceID, _invoiceDetail.Invoice.ImageLinksID);
                foreach (var item in invoiceDetails.ListInvoiceAttachment)
                {
                    // Pairs attachments and IDs by position: the first attachment gets the first
                    // image link ID, and so on. If there are more attachments than IDs, the
                    // indexing throws, and the general catch below handles it.
                    item.Id = _invoiceDetail.Invoice.ImageLinksID[i].ToString();
                    i++;
                }
                InvoiceAttachmentList = invoiceDetails.ListInvoiceAttachment;
            }
            catch (ResponseException rEx)
            {
                // A ResponseException shows a "Not found" message to the user and then leaves the
                // page by going back.
                ExceptionHandlingSvc.HandleException(rEx, GetExceptionSource(nameof(InvoiceApprovalPreviewViewModel), nameof(OnNavigatedTo)), true, "Not found", "There is an error with this invoice image.  Please contact your management company. Thank you.");
                await NavigationService.GoBackAsync();
            }
            catch (Exception ex)
            {
                // Any other failure is only reported, and the page stays with its previous
                // attachment list.
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(InvoiceApprovalPreviewViewModel), nameof(InitializeValues)));
            }
        }
        /// <summary>
        /// Pops up options.
        /// </summary>
        /// <returns>The up options.</returns>
        private async Task PopUpOptions()
        {
            try
            {
                // The order matters: index 0 is Approve and index 1 is Decline. Cancel, or any
                // other result, matches neither branch, and nothing happens.
                var options = new string[] { StringResources.BoardInvoice_Approve, StringResources.BoardInvoice_Decline, StringResources.Cancel };

                var result = await DialogService.ShowActionSheet(StringResources.BoardInvoice_PreviewPopUpTitle, options, null);

                if (result == options[0] /*Approve*/ )
                {
                    // NavigateToBoardInvoiceMainPage is passed to the approval as a callback,
                    // which moves two levels up the navigation stack.
                    await ApproveInvoice(_invoice, NavigateToBoardInvoiceMainPage);
                }
                else if (result == options[1] /*Decline*/ )
                {
                    // The decline is tagged as coming from the preview page, so the shared decline
                    // logic knows its origin.
                    await DeclineInvoice(_invoice, DeclineInvoiceFrom.PreviewPage);
                }
            }
            catch (Exception ex)
            {
                // Errors from the action sheet, the approval or the decline are reported here and
                // do not leave the method.
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(InvoiceApprovalPreviewViewModel), nameof(PopUpOptions)));
            }
        }

        /// <summary>
        /// Navigate to board invoice main page.
        /// </summary>
        /// <returns>The to board invoice main page.</returns>
        private async Task NavigateToBoardInvoiceMainPage()
        {
            //back to board invoice main page
            await NavigationService.NavigateAsync("../../");
        }

        #endregion
    }
}
