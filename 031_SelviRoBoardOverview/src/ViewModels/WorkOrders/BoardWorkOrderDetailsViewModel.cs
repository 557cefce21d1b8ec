/*
 * Backs a page that shows one board work order: its header fields, vendor, attachments and notes,
 * with commands to view or add attachments and notes. Navigating forward stores the work order id
 * from the navigation parameters and loads the detail in the background through InitializeValues,
 * which fills the observable properties from one service response. Returning from saving a note
 * reloads with the same stored id. That id is shared by loading, note creation, attachment upload
 * and the iOS PDF links, so OnNavigatedTo must set it before any command runs. Two boolean fields
 * guard attachment and note navigation through the commands' can-execute checks.
 */
using Xamarin.CommunityToolkit.Helpers;
using Xamarin.CommunityToolkit.UI.Views;
using SelviRo.BoardOverview.Models.BoardWorkOrdersReview;
using SelviRo.BoardOverview.Services.WorkOrder;
using SelviRo.BoardOverview.Templates.WorkOrders;
using SelviRo.Core.Models;
using SelviRo.Core.Services;
using SelviRo.Core.ViewModels;
using SelviRo.WorkOrder.Models;
using SelviRo.WorkOrder.Extensions;
using Prism.Navigation;
using System;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.CommunityToolkit.Extensions;
using Task = System.Threading.Tasks.Task;
using SelviRo.Config.Services;
using SelviRo.Core;
using SelviRo.Core.Extensions;
using SelviRo.Core.Localization;
using SelviRo.Core.Icons;

namespace SelviRo.BoardOverview.ViewModels.WorkOrders
{
    public class BoardWorkOrderDetailsViewModel : AttachmentViewModelBase, IAddNote, IBoardWorkOrderDetailsViewModel
    {
        #region Private Variables
        private readonly IBoardWorkOrderService _boardWorkOrderService;
        /// <summary>
        /// Cleared while an attachment is being opened and restored in a finally block;
        /// NavigateToAttachmentCommand's can-execute check reads it.
        /// </summary>
        private bool _canNavigateToAttachment = true;
        /// <summary>
        /// Cleared while the note page is being opened by ShowWorkOrderNote;
        /// NavigateToViewNoteCommand's can-execute check reads it.
        /// </summary>
        private bool _canNavigateToNote = true;
        /// <summary>
        /// Holds the id exactly as it arrives in the "WorkOrderID" navigation parameter. It is
        /// passed through EncryptionService.Decrypt only for the add-note page and is used as
        /// received everywhere else.
        /// </summary>
        private string _workOrderId;
        #endregion

        #region Constructor
        public BoardWorkOrderDetailsViewModel(IBoardWorkOrderService boardWorkOrderService, IPhotoService photoService, IConfigService configService) : base(photoService, configService)
        {
            _boardWorkOrderService = boardWorkOrderService;
            // Uses the configured board work order title when it has non-blank text, else the
            // localized menu caption. A title of "   ", or a missing BoardWorkOrder config, falls
            // back to the caption.
            Title = string.IsNullOrWhiteSpace(ConfigService.ConfigDetails?.BoardWorkOrder?.Title) ? StringResources.MenuItemBoardWorkOrdersReview : ConfigService.ConfigDetails.BoardWorkOrder.Title;
        }
        #endregion

        #region Public Methods
        public async Task<bool> AddNote(string note, int parentId)
        {
            // The service takes the parent id as text, so 42 is sent as "42"; the service's bool
            // result is returned as is.
            return await _boardWorkOrderService.AddBoardWorkOrderComment(note, parentId.ToString());
        }
        #endregion

        #region Observable Properties
        Vendor _vendorDetail = new Vendor();

        public Vendor VendorDetail
        {
            get
            {
                return _vendorDetail;
            }
            set
            {
                if (Equals(_vendorDetail, value))
                {
                    return;
                }

                _vendorDetail = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Forward navigation reads the id and the update permission and starts the detail load;
        /// back navigation reloads only when the returning page passed a true "FromSavingNote".
        /// </summary>
        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            try
            {
                if (parameters.GetNavigationMode() != NavigationMode.Back)
                {
                    // Marks the page busy before the background load is started; the finally block
                    // below clears the flag again.
                    IsBusy = true;
                    _workOrderId = parameters.GetValue<string>("WorkOrderID");
                    // The load runs inside TaskWrapper.Run, so this method returns without
                    // awaiting it, and exceptions from the load are not caught by the catch below.
                    TaskWrapper.Run(async () =>
                    {
                        await InitializeValues(_workOrderId);
                        // Assigned only after InitializeValues completes, so the permission is
                        // applied once the detail has been loaded.
                        IsUpdateAllowed = parameters.GetValue<bool>("IsUpdateAllowed");
                    });
                    base.OnNavigatedTo(parameters);
                }
                else
                {
                    if (parameters.GetValue<bool>("FromSavingNote"))
                    {
                        IsBusy = true;
                        TaskWrapper.Run(async () =>
                        {
                            // Reuses the id stored on the earlier forward navigation, because a
                            // back navigation carries no "WorkOrderID".
                            await InitializeValues(_workOrderId);
                        });
                    }
                    base.OnNavigatedFrom(parameters);
                }

            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, this.GetExceptionSource(nameof(BoardWorkOrderDetailsViewModel), methodName: nameof(OnNavigatedTo)), true);
            }
            finally
            {
                IsBusy = false;
            }
        }

        ObservableCollection<BoardWorkOrderImageResponse> _attachments;
        public ObservableCollection<BoardWorkOrderImageResponse> Attachments
        {
            get
            {
                return _attachments;
            }
            set
            {
                if (Equals(_attachments, value))
                {
                    return;
                }

                _attachments = value;
                OnPropertyChanged();
            }
        }

        ObservableCollection<BoardWorkOrderNote> _notes;
        public ObservableCollection<BoardWorkOrderNote> Notes
        {
            get
            {
                return _notes;
            }
            set
            {
                if (Equals(_notes, value))
                {
                    return;
                }

                _notes = value;
                OnPropertyChanged();
            }
        }

        bool _isUpdateAllowed;
        public bool IsUpdateAllowed
        {
            get
            {
                return _isUpdateAllowed;
            }
            set
            {
                if (_isUpdateAllowed == value)
                {
                    return;
                }

                _isUpdateAllowed = value;
                OnPropertyChanged();
            }
        }

        BoardWorkOrder _boardWorkOrder;
        public BoardWorkOrder BoardWorkOrder
        {
            get
            {
                return _boardWorkOrder;
            }
            set
            {
                if (Equals(_boardWorkOrder, value))
                {
                    return;
                }

                _boardWorkOrder = value;
                // VendorName, CreatedDateText and CreatedByText are computed from BoardWorkOrder
                // and have no setters, so their changes are raised here for bindings to re-read
                // them.
                OnPropertyChanged(nameof(VendorName));
                OnPropertyChanged(nameof(CreatedDateText));
                OnPropertyChanged(nameof(CreatedByText));
                OnPropertyChanged();
            }
        }

        bool _shouldShowMoreDetails = true;
        public bool ShouldShowMoreDetails
        {
            get
            {
                return _shouldShowMoreDetails;
            }
            set
            {
                if (_shouldShowMoreDetails == value)
                {
                    return;
                }

                _shouldShowMoreDetails = value;
                // Raising a change for the command property makes bound controls read the getter
                // again, which returns a new Command instance.
                OnPropertyChanged(nameof(ShowMoreOrLessDetailsCommand));
                OnPropertyChanged();
            }
        }
        bool _shouldShowMoreVendorInfo;
        public bool ShouldShowMoreVendorInfo
        {
            get
            {
                return _shouldShowMoreVendorInfo;
            }
            set
            {
                if (_shouldShowMoreVendorInfo == value)
                {
                    return;
                }

                _shouldShowMoreVendorInfo = value;
                // As with the details toggle, bound controls re-read the command getter and
                // receive a new Command.
                OnPropertyChanged(nameof(ShowMoreOrLessVendorCommand));
                OnPropertyChanged();
            }
        }

        ImageSource _showDetailsButtonImageSource;
        public ImageSource ShowDetailsButtonImageSource
        {
            get
            {
                return _showDetailsButtonImageSource;
            }
            set
            {
                if (Equals(_showDetailsButtonImageSource, value))
                {
                    return;
                }

                _showDetailsButtonImageSource = value;
                OnPropertyChanged();
            }
        }

        ImageSource _showVendorButtonImageSource;
        public ImageSource ShowVendorButtonImageSource
        {
            get
            {
                return _showVendorButtonImageSource;
            }
            set
            {
                if (Equals(_showVendorButtonImageSource, value))
                {
                    return;
                }

                _showVendorButtonImageSource = value;
                OnPropertyChanged();
            }
        }

        bool _hasVendorInfo;
        public bool HasVendorInfo
        {
            get
            {
                return _hasVendorInfo;
            }
            set
            {
                if (_hasVendorInfo == value)
                {
                    return;
                }

                _hasVendorInfo = value;
                OnPropertyChanged();
            }
        }

        bool _showCreatedBy;
        public bool ShowCreatedBy
        {
            get { return _showCreatedBy; }
            set
            {
                if (_showCreatedBy == value)
                {
                    return;
                }

                _showCreatedBy = value;
                OnPropertyChanged();
            }
        }

        public string VendorName
        {
            get
            {
                // Null when no work order has been loaded yet or it has no vendor.
                return BoardWorkOrder?.VendorDetail?.VendorName;
            }
        }

        public string CreatedDateText
        {
            get
            {
                // With no work order loaded, the interpolation gives the label followed by a
                // single space.
                return $"{StringResources.BoardWorkOrder_CreatedOn} {BoardWorkOrder?.CreatedDateToShow}";
            }
        }

        public string CreatedByText
        {
            get
            {
                // Yields the created-by label, the creator, the on label and the display date,
                // each separated by a space; ShowCreatedBy hides it when CreatedBy is blank.
                return $"{StringResources.BoardWorkOrder_CreatedBy} {BoardWorkOrder?.CreatedBy} {StringResources.BoardWorkOrder_On} {BoardWorkOrder?.CreatedDateToShow}";
            }
        }
        #endregion

        #region Observable Commands
        public Command ShowDetails
        {
            get
            {
                return new Command(()=> {
                    // The popup gets this view model as its BindingContext, so it binds to the
                    // same properties as the page.
                    Application.Current.MainPage.Navigation.ShowPopup(new WorkOrderDetailsPopUp()
                    {
                        BindingContext = this
                    });
                });
            }
        }

        public Command ShowMoreOrLessDetailsCommand
        {
            get
            {
                return new Command(ShowMoreOrLessDetails);
            }
        }

        public Command ShowMoreOrLessVendorCommand
        {
            get
            {
                return new Command(ShowMoreOrLessVendor);
            }
        }

        public Command NavigateToViewNoteCommand
        {
            get
            {
                // The parameter is cast to INoteOriginal, so a bound value of another type throws
                // InvalidCastException inside the command.
                return new Command(async (noteData) => await ShowWorkOrderNote((INoteOriginal)noteData), (x) => _canNavigateToNote);
            }
        }

        public Command NavigateToAddNoteCommand
        {
            get
            {
                // The add-note page gets this view model, so it can call AddNote, and the
                // decrypted form of the stored id.
                return new Command(async () => await NavigationService.NavigateToAddNotePageAsync(this, EncryptionService.Decrypt(_workOrderId)));
            }
        }

        public Command NavigateToAttachmentCommand
        {
            get
            {
                return new Command(async (item) =>
                {
                    try
                    {
                        _canNavigateToAttachment = false;
                        var attachment = (BoardWorkOrderImageResponse)item;
                        // On iOS a PDF is opened in the browser from a URL built from the stored
                        // id and the image id. The regex matches any name ending in pdf in any
                        // case, so "Report.PDF" matches and "scan.jpg" does not. A match skips the
                        // attachment download.
                        if (Regex.IsMatch(attachment.Filename, @"(((?i)(pdf))$)", RegexOptions.IgnoreCase) && DeviceInfo.Platform == DevicePlatform.iOS)
                        {
                            await Browser.OpenAsync(PdfHelper.GetPdfUrl("WorkOrders", _workOrderId, attachment.WorkOrderImageID));
                        }
                        else
                        {
                            // Names that fail the check are fetched by image id, so the reported
                            // FileExtension can still lead to the browser path.
                            var attachmentResponse = await _boardWorkOrderService.GetBoardWorkOrderAttachmentById(attachment.WorkOrderImageID);
                            // A blank or missing extension skips the browser path, and the
                            // attachment is passed to ViewAttachment instead.
                            if (!string.IsNullOrWhiteSpace(attachmentResponse.FileExtension) && attachmentResponse.FileExtension.EndsWith("pdf", StringComparison.OrdinalIgnoreCase) && DeviceInfo.Platform == DevicePlatform.iOS)
                            {
                                await Browser.OpenAsync(PdfHelper.GetPdfUrl("WorkOrders", _workOrderId, attachment.WorkOrderImageID));
                            }
                            else
                            {
                                await ViewAttachment(attachmentResponse);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        ExceptionHandlingSvc.HandleException(ex, this.GetExceptionSource(nameof(BoardWorkOrderDetailsViewModel), methodName: nameof(NavigateToAttachmentCommand)), true);
                    }
                    finally
                    {
                        // Restored in finally, so a failed download or viewer still leaves the
                        // command able to run again.
                        _canNavigateToAttachment = true;
                    }
                    
                }, (x) => _canNavigateToAttachment);
            }
        } 

        public Command NavigateToAddAttachmentCommand
        {
            get
            {
                return new Command(async () =>
                {
                    try
                    {
                        // A null result leaves the work order unchanged and sends no request.
                        var imageAttachment = await GetImageAttachment();
                        if (imageAttachment != null)
                        {
                            var addWorkOrderAttachmentRequest = GetAddAttachmentRequest(imageAttachment);
                            var addWorkOrderAttachmentResponse = await _boardWorkOrderService.AddBoardWorkOrderAttachment(addWorkOrderAttachmentRequest);
                            // A response that reports the attachment as not saved shows the
                            // generic error dialog. A saved one reloads the full detail, so the
                            // new attachment appears in Attachments.
                            if (!addWorkOrderAttachmentResponse.Saved)
                            {
                                await DialogService.ShowSomethingWentWrong();
                            }
                            else
                            {
                                await InitializeValues(_workOrderId);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        ExceptionHandlingSvc.HandleException(e, this.GetExceptionSource(nameof(BoardWorkOrderDetailsViewModel), methodName: nameof(NavigateToAddAttachmentCommand)), true);
                    }
                });
            }
        }
        #endregion

        #region Private Methods
        private async Task ShowWorkOrderNote(INoteOriginal noteData)
        {
            try
            {
                // The flag stays false for the whole navigation call and is restored in finally,
                // even when navigation throws.
                _canNavigateToNote = false;
                await NavigationService.NavigateToViewWorkOrderNotePageAsync(noteData);
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, this.GetExceptionSource(nameof(BoardWorkOrderDetailsViewModel), methodName: nameof(ShowWorkOrderNote)), true);
            }
            finally
            {
                _canNavigateToNote = true;
            }
        }

        /// <summary>
        /// Fetches the detail with the stored id as received, then fills the header and list
        /// properties from that single response, in that order.
        /// </summary>
        private async Task InitializeValues(string encryptedWorkOrderId)
        {
            var response = await _boardWorkOrderService.GetBoardWorkOrderDetail(encryptedWorkOrderId);
            await InitializeHeaderValues(response);
            await InitializeListValues(response);
        }

        private async Task InitializeHeaderValues(BoardWorkOrderDetailResponse response)
        {
            // Set first, because the setter raises the derived text properties and the lines below
            // read BoardWorkOrder.
            BoardWorkOrder = response.BoardWorkOrder;
            ShowDetailsButtonImageSource = ImageSources.CircleArrowDown;
            ShowVendorButtonImageSource = ImageSources.CircleArrowDown;
            // Computed before the null vendor is replaced below. In the other order HasVendorInfo
            // would always be true, even when the response has no vendor.
            HasVendorInfo = BoardWorkOrder.VendorDetail != null;
            // A null vendor is replaced on the model itself with an empty Vendor, so bindings on
            // VendorDetail always have an object to read.
            VendorDetail = BoardWorkOrder.VendorDetail ??= new Vendor();
            ShowCreatedBy = !string.IsNullOrWhiteSpace(BoardWorkOrder.CreatedBy);
            // Wraps the response's lists in new observable collections, so each reload swaps whole
            // collections instead of editing the previous ones.
            Attachments = new ObservableCollection<BoardWorkOrderImageResponse>(BoardWorkOrder.WorkOrderAttachments);
            Notes = new ObservableCollection<BoardWorkOrderNote>(BoardWorkOrder.WorkOrderNotes);
        }

        private async Task InitializeListValues(BoardWorkOrderDetailResponse response)
        {
            // Builds collections from the same response lists as the header step and assigns them
            // again.
            Attachments = new ObservableCollection<BoardWorkOrderImageResponse>(response.BoardWorkOrder.WorkOrderAttachments);
            Notes = new ObservableCollection<BoardWorkOrderNote>(response.BoardWorkOrder.WorkOrderNotes);
        }

        private WorkOrderAttachmentRequest GetAddAttachmentRequest(AttachmentModel attachmentModel)
        {
            // The request carries the stored id, the same value used to load the detail.
            return new WorkOrderAttachmentRequest()
            {
                FileName = attachmentModel.FileName,
                FileSize = attachmentModel.FileSize,
                AttachmentToBase64String = attachmentModel.AttachmentToBase64String,
                WorkOrderID = _workOrderId
            };
        }

        private void ShowMoreOrLessDetails()
        {
            try
            {
                // ShouldShowMoreDetails starts as true, so the first press sets it to false and
                // shows the down arrow. The next press sets it to true and shows the up arrow.
                ShouldShowMoreDetails = !ShouldShowMoreDetails;
                ShowDetailsButtonImageSource = ShouldShowMoreDetails ? ImageSources.CircleArrowUp : ImageSources.CircleArrowDown;
                RaisePropertyChanged("ShouldShowMoreDetails");
                RaisePropertyChanged("ShowDetailsButtonImageSource");
                // Attachments and Notes are announced again as well, so controls bound to them
                // read them once more when the details section is toggled.
                RaisePropertyChanged("Attachments");
                RaisePropertyChanged("Notes");
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, this.GetExceptionSource(nameof(BoardWorkOrderDetailsViewModel), methodName: nameof(ShowMoreOrLessDetailsCommand)), true);
            }
        }

        private void ShowMoreOrLessVendor()
        {
            try
            {
                // ShouldShowMoreVendorInfo starts as false, so the first press sets it to true and
                // loads the up-arrow file. The next press returns to the down-arrow file.
                ShouldShowMoreVendorInfo = !ShouldShowMoreVendorInfo;
                var showVendorButtonImageIcon = ShouldShowMoreVendorInfo ? 
                                            "CircleArrowUp.png" :
                                            "CircleArrowDown.png";
                ShowVendorButtonImageSource = ImageSource.FromFile(showVendorButtonImageIcon);
                RaisePropertyChanged("ShouldShowMoreVendorInfo");
                RaisePropertyChanged("ShowVendorButtonImageSource");
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, this.GetExceptionSource(nameof(BoardWorkOrderDetailsViewModel), methodName: nameof(ShowMoreOrLessVendorCommand)), true);
            }
        }
        #endregion
    }
}
