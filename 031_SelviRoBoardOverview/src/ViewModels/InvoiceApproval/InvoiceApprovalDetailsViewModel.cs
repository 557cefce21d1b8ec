/*
 * Drives the page that shows one board invoice's details and lets the user step left and right
 * through the list of invoices it arrived with. Navigation parameters supply the current invoice
 * and the list. InitializeValues then finds the invoice in the list, sets the arrow flags, fetches
 * the detail record from the service and derives the display flags from it. The previous and next
 * commands shift _currentIndex, swap CurrentInvoice and rerun InitializeValues on the main thread,
 * with IsBusy set around the load. Approve and decline go through the base class, and the other
 * commands open the preview, vendor payment and prior approver pages using values from the loaded
 * detail.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SelviRo.BoardOverview.Models.BoardInvoiceApproval;
using SelviRo.BoardOverview.Services.InvoiceApproval;
using SelviRo.BoardOverview.ViewModels.Enums;
using SelviRo.Config.Services;
using SelviRo.Core;
using SelviRo.Core.Localization;
using SelviRo.Core.Models;
using Xamarin.Essentials;
using Prism.Navigation;
using Xamarin.Forms;

namespace SelviRo.BoardOverview.ViewModels.InvoiceApproval
{
    public class InvoiceApprovalDetailsViewModel : InvoiceApprovalViewModelBase
    {
        /// <summary>
        /// Position of CurrentInvoice within BoardInvoices; the previous and next commands step it,
        /// and InitializeValues recomputes it from the invoice ID.
        /// </summary>
        private int _currentIndex;
        private BoardInvoiceModel _invoice;
        private List<BoardInvoiceModel> _boardInvoices;
        private BoardInvoiceDetailsModel _boardInvoiceDetail;
        private ImageSource _showButtonImageSource;
        private String _showMoreOrLessText;
        private Boolean _shouldShowLeftArrow;
        private Boolean _shouldShowRightArrow;
        private Boolean _shouldShowDBAText;
        private Boolean _shouldShowMore;
        private Boolean _shouldShowMoreOrLessButton;
        /// <summary>
        /// Starts true, so approvers stay visible until InitializeValues copies the configured
        /// value.
        /// </summary>
        private Boolean _showApproversBoardInvoiceApproval = true;
        private Boolean _showInvoiceDistribution;
        private Boolean _showNetAmount;

        public InvoiceApprovalDetailsViewModel(IBoardInvoiceApprovalService boardInvoiceApprovalService,
            IConfigService configService) :
            base(boardInvoiceApprovalService, configService)
        { }

        #region "Properties"
        public BoardInvoiceModel CurrentInvoice
        {
            get { return _invoice; }
            set
            {
                // Equal values return early here and in every other setter below, so a binding
                // gets a change notification only when the stored value changes.
                if (Equals(_invoice, value))
                {
                    return;
                }

                _invoice = value;
                OnPropertyChanged();
            }
        }
        public List<BoardInvoiceModel> BoardInvoices
        {
            get { return _boardInvoices; }
            set
            {
                if (Equals(_boardInvoices, value))
                {
                    return;
                }

                _boardInvoices = value;
                OnPropertyChanged();
            }
        }
        public BoardInvoiceDetailsModel BoardInvoiceDetail
        {
            get { return _boardInvoiceDetail; }
            set
            {
                if (Equals(_boardInvoiceDetail, value))
                {
                    return;
                }

                _boardInvoiceDetail = value;
                OnPropertyChanged();
            }
        }
        public ImageSource ShowButtonImageSource
        {
            get { return _showButtonImageSource; }
            set
            {
                if (Equals(_showButtonImageSource, value))
                {
                    return;
                }

                _showButtonImageSource = value;
                OnPropertyChanged();
            }
        }
        public String ShowMoreOrLessText
        {
            get { return _showMoreOrLessText; }
            set
            {
                // Ordinal comparison, so a difference in case alone counts as a change.
                if (String.Equals(_showMoreOrLessText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _showMoreOrLessText = value;
                OnPropertyChanged();
            }
        }
        public Boolean ShouldShowLeftArrow
        {
            get { return _shouldShowLeftArrow; }
            set
            {
                if (_shouldShowLeftArrow == value)
                {
                    return;
                }

                _shouldShowLeftArrow = value;
                OnPropertyChanged();
            }
        }
        public Boolean ShouldShowRightArrow
        {
            get { return _shouldShowRightArrow; }
            set
            {
                if (_shouldShowRightArrow == value)
                {
                    return;
                }

                _shouldShowRightArrow = value;
                OnPropertyChanged();
            }
        }
        public Boolean ShouldShowDBAText
        {
            get { return _shouldShowDBAText; }
            set
            {
                if (_shouldShowDBAText == value)
                {
                    return;
                }

                _shouldShowDBAText = value;
                OnPropertyChanged();
            }
        }
        public Boolean ShouldShowMore
        {
            get { return _shouldShowMore; }
            set
            {
                if (_shouldShowMore == value)
                {
                    return;
                }

                _shouldShowMore = value;
                // ShowMoreOrLessCommand is rebuilt on every get, so this notice makes the binding
                // fetch a fresh command along with the new flag.
                OnPropertyChanged(nameof(ShowMoreOrLessCommand));
                OnPropertyChanged();
            }
        }
        public Boolean ShouldShowMoreOrLessButton
        {
            get { return _shouldShowMoreOrLessButton; }
            set
            {
                if (_shouldShowMoreOrLessButton == value)
                {
                    return;
                }

                _shouldShowMoreOrLessButton = value;
                OnPropertyChanged();
            }
        }
        public Boolean ShowApproversBoardInvoiceApproval
        {
            get { return _showApproversBoardInvoiceApproval; }
            set
            {
                if (_showApproversBoardInvoiceApproval == value)
                {
                    return;
                }

                _showApproversBoardInvoiceApproval = value;
                OnPropertyChanged();
            }
        }
        public Boolean ShowInvoiceDistribution
        {
            get { return _showInvoiceDistribution; }
            set
            {
                if (_showInvoiceDistribution == value)
                {
                    return;
                }

                _showInvoiceDistribution = value;
                OnPropertyChanged();
            }
        }
        public Boolean ShowNetAmount
        {
            get { return _showNetAmount; }
            set
            {
                if (_showNetAmount == value)
                {
                    return;
                }

                _showNetAmount = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Flips between the collapsed and expanded states; a new Command is built on each read of
        /// this property.
        /// </summary>
        public Command ShowMoreOrLessCommand
        {
            get
            {
                return new Command(() =>
                {
                    try
                    {
                        ShouldShowMore = !ShouldShowMore;
                        // Expanded (ShouldShowMore true) pairs downarrow.png with "Show Less", and
                        // collapsed pairs uparrow.png with "Show More", which matches the reset in
                        // InitializeValues.
                        string imageSource = ShouldShowMore ? "downarrow.png" : "uparrow.png";
                        ShowButtonImageSource = ImageSource.FromFile(imageSource);
                        ShowMoreOrLessText = ShouldShowMore ? "Show Less" : "Show More";

                        // The setters above have already notified; these calls raise the same
                        // three names once more through RaisePropertyChanged.
                        this.RaisePropertyChanged(nameof(ShouldShowMore));
                        this.RaisePropertyChanged(nameof(ShowButtonImageSource));
                        this.RaisePropertyChanged(nameof(ShowMoreOrLessText));
                    }
                    catch (Exception exception)
                    {
                        ExceptionHandlingSvc.HandleException(exception, GetExceptionSource(nameof(InvoiceApprovalDetailsViewModel), "ShowMoreOrLessCommand"));
                    }
                });
            }
        }
        public Command NavigateToPreviousCommand
        {
            get
            {
                return new Command(() =>
                {
                    try
                    {
                        // The load runs as an async lambda on the main thread, so its exceptions
                        // are caught by the inner handler; the outer try only sees failures while
                        // queuing it.
                        MainThread.BeginInvokeOnMainThread(async () =>
                        {
                            try
                            {
                                IsBusy = true;
                                // Steps back one place, for example from 2 to 1, and shows that
                                // invoice; InitializeValues then recomputes the index and both
                                // arrow flags.
                                _currentIndex--;
                                CurrentInvoice = BoardInvoices[_currentIndex];
                                await InitializeValues();
                                IsBusy = false;
                            }
                            catch (Exception exception)
                            {
                                ExceptionHandlingSvc.HandleException(exception, GetExceptionSource(nameof(InvoiceApprovalDetailsViewModel), "NavigateToPreviousCommand"));
                                IsBusy = false;
                            }
                        });
                    }
                    catch (Exception exception)
                    {
                        ExceptionHandlingSvc.HandleException(exception, GetExceptionSource(nameof(InvoiceApprovalDetailsViewModel), "NavigateToPreviousCommand"));
                        IsBusy = false;
                    }
                });
            }
        }
        public Command NavigateToNextCommand
        {
            get
            {
                return new Command(() =>
                {
                    try
                    {
                        MainThread.BeginInvokeOnMainThread(async () =>
                        {
                            try
                            {
                                IsBusy = true;
                                // Steps forward one place, for example from 0 to 1 in a
                                // three-invoice list, after which InitializeValues turns both
                                // arrows on for the middle item.
                                _currentIndex++;
                                CurrentInvoice = BoardInvoices[_currentIndex];
                                await InitializeValues();
                                IsBusy = false;
                            }
                            catch (Exception exception)
                            {
                                ExceptionHandlingSvc.HandleException(exception, GetExceptionSource(nameof(InvoiceApprovalDetailsViewModel), "NavigateToNextCommand"));
                                IsBusy = false;
                            }
                        });
                    }
                    catch (Exception exception)
                    {
                        ExceptionHandlingSvc.HandleException(exception, GetExceptionSource(nameof(InvoiceApprovalDetailsViewModel), "NavigateToNextCommand"));
                        IsBusy = false;
                    }
                });
            }
        }

        /// <summary>
        /// The command parameter is cast to BoardInvoiceModel, so the binding must pass one or the
        /// cast throws; NavigateToBoardInvoiceMainPage is handed to the base ApproveInvoice as a
        /// delegate.
        /// </summary>
        public Command ApproveInvoiceCommand => new Command(async (invoice) => { await ApproveInvoice((BoardInvoiceModel)invoice, NavigateToBoardInvoiceMainPage); });
        /// <summary>
        /// Same cast rule as approve; the DeclineInvoiceFrom.DetailsPage value is passed to the
        /// base DeclineInvoice.
        /// </summary>
        public Command DeclineInvoiceCommand => new Command(async (invoice) => { await DeclineInvoice((BoardInvoiceModel)invoice, DeclineInvoiceFrom.DetailsPage); });
        /// <summary>
        /// These three ignore the command parameter and work from CurrentInvoice and
        /// BoardInvoiceDetail instead.
        /// </summary>
        public Command NavigateToPreviewPageCommand => new Command(async (invoice) => { await NavigateToPreviewPage(); });
        public Command NavigateToVendorPaymentsPageCommand => new Command(async (invoice) => { await NavigateToVendorPaymentsPage(); });
        public Command NavigateToPriorApproversPageCommand => new Command(async (invoice) => { await NavigateToPriorApproversPage(); });
        #endregion

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            try
            {
                // Arriving with Back, such as returning from the preview, vendor payments or prior
                // approvers page, keeps the loaded invoice, index and flags instead of reloading
                // them.
                if (parameters.GetNavigationMode() != NavigationMode.Back)
                {
                    // Both values come from the page that opened this one, under the keys
                    // currentInvoice and boardInvoices; InitializeValues needs both to be set.
                    CurrentInvoice = parameters.GetValue<BoardInvoiceModel>("currentInvoice");
                    BoardInvoices = parameters.GetValue<List<BoardInvoiceModel>>("boardInvoices");

                    // The detail fetch is queued on the main thread and not awaited, so
                    // OnNavigatedTo returns before the data arrives; IsBusy covers the wait.
                    MainThread.BeginInvokeOnMainThread(async () =>
                    {
                        try
                        {
                            IsBusy = true;
                            await InitializeValues();
                            IsBusy = false;
                        }
                        catch (Exception exception)
                        {
                            ExceptionHandlingSvc.HandleException(exception, GetExceptionSource(nameof(InvoiceApprovalApproveViewModel), "OnNavigatedTo"));
                            IsBusy = false;
                        }
                    });
                }

                // Runs on every arrival, Back included, after the reload has been queued.
                base.OnNavigatedTo(parameters);
            }
            catch (Exception exception)
            {
                ExceptionHandlingSvc.HandleException(exception, GetExceptionSource(nameof(InvoiceApprovalApproveViewModel), "OnNavigatedTo"));
                IsBusy = false;
            }
        }

        /// <summary>
        /// Reloads everything for CurrentInvoice; callers must set CurrentInvoice and BoardInvoices
        /// first, since both are dereferenced here.
        /// </summary>
        private async Task InitializeValues()
        {
            // FindIndex matches by InvoiceID and returns -1 when no entry matches, and -1 falls
            // through to the final branch below.
            _currentIndex = BoardInvoices.FindIndex(x => x.InvoiceID == CurrentInvoice.InvoiceID);

            // Worked example with three invoices: index 0 turns left off and right on, index 2
            // turns right off and left on, and index 1 turns both on. With a single invoice, index
            // 0 turns left off and leaves the right flag as it was.
            if (_currentIndex == 0)
            {
                ShouldShowLeftArrow = false;
                if (BoardInvoices.Count > 1)
                {
                    ShouldShowRightArrow = true;
                }
            }
            else if (_currentIndex == BoardInvoices.Count - 1)
            {
                ShouldShowRightArrow = false;
                if (BoardInvoices.Count > 1)
                {
                    ShouldShowLeftArrow = true;
                }
            }
            else
            {
                ShouldShowLeftArrow = true;
                ShouldShowRightArrow = true;
            }

            // The display flags below all derive from this freshly fetched detail record.
            BoardInvoiceDetail = await Service.GetInvoiceDetail(CurrentInvoice.InvoiceID);

            // Net amount shows only when credit memos are enabled and this invoice has credits; if
            // either is false, it is hidden.
            ShowNetAmount = BoardInvoiceDetail.CreditMemoEnabled && BoardInvoiceDetail.Invoice.HasCredits;
            // Distribution shows only when InvoiceExpenseGlToBoard is exactly 1; any other value
            // hides it.
            ShowInvoiceDistribution = BoardInvoiceDetail.Invoice.InvoiceExpenseGlToBoard == 1;
            // A null, empty or whitespace-only txtDBA hides the DBA text.
            ShouldShowDBAText = !String.IsNullOrWhiteSpace(BoardInvoiceDetail.txtDBA);
            ShouldShowMoreOrLessButton = BoardInvoiceDetail.ShouldShowMoreOrLessButton;
            // Each loaded invoice starts collapsed, so stepping to another invoice resets the show
            // more state.
            ShowButtonImageSource = ImageSource.FromFile("uparrow.png");
            ShowMoreOrLessText = "Show More";
            ShouldShowMore = false;

            // Read from configuration on each load, so the default of true only lasts until the
            // first load finishes.
            ShowApproversBoardInvoiceApproval = ConfigService.ConfigDetails.BoardInvoiceApproval.ShowApproversBoardInvoiceApproval;
        }

        /// <summary>
        /// Opens the preview only when the invoice has at least one image link ID, passing the
        /// detail and the invoice under the keys invoiceDetails and invoice.
        /// </summary>
        private async Task NavigateToPreviewPage()
        {
            try
            {
                // A null or empty ImageLinksID list shows the no-invoice error and stays on this
                // page.
                if (BoardInvoiceDetail.Invoice.ImageLinksID == null || !BoardInvoiceDetail.Invoice.ImageLinksID.Any())
                {
                    await DialogService.ShowErrorMessage(StringResources.BoardInvoice_NoInvoice, null);
                    return;
                }

                var p = new NavigationParameters();
                p.Add("invoiceDetails", BoardInvoiceDetail);
                p.Add("invoice", CurrentInvoice);

                await NavigationService.NavigateAsync("InvoiceApprovalPreviewPage", p);
            }
            catch (Exception exception)
            {
                ExceptionHandlingSvc.HandleException(exception, GetExceptionSource(nameof(InvoiceApprovalDetailsViewModel), "NavigateToPreviewPage"));
            }
        }
        /// <summary>
        /// Passes the vendor ID from the loaded detail, so it relies on InitializeValues having
        /// completed.
        /// </summary>
        private async Task NavigateToVendorPaymentsPage()
        {
            try
            {
                var p = new NavigationParameters();
                p.Add("vendorId", BoardInvoiceDetail.VendorID);

                await NavigationService.NavigateAsync("InvoiceApprovalVendorPaymentsPage", p);
            }
            catch (Exception exception)
            {
                ExceptionHandlingSvc.HandleException(exception, GetExceptionSource(nameof(InvoiceApprovalDetailsViewModel), "NavigateToPreviewPage"));
            }
        }
        /// <summary>
        /// Needs only the current invoice ID, not the loaded detail, so it can run before the
        /// detail fetch finishes.
        /// </summary>
        private async Task NavigateToPriorApproversPage()
        {
            try
            {
                var p = new NavigationParameters();
                p.Add("invoiceId", CurrentInvoice.InvoiceID);

                await NavigationService.NavigateAsync("InvoiceApprovalPriorApproversPage", p);
            }
            catch (Exception exception)
            {
                ExceptionHandlingSvc.HandleException(exception, GetExceptionSource(nameof(InvoiceApprovalDetailsViewModel), "NavigateToPreviewPage"));
            }
        }
        /// <summary>
        /// The relative URI "../" makes Prism go back one page, to the page that opened these
        /// details.
        /// </summary>
        private async Task NavigateToBoardInvoiceMainPage()
        {
            await NavigationService.NavigateAsync("../");
        }
    }
}
