/*
 * Shows the details of one board violation that the user picked from a list: on a fresh navigation
 * it reads the picked item from the navigation parameters, fetches its full details from the
 * violation service and copies them into bindable properties and collections. The stored list item
 * supplies the correspondence id that the attachment command later sends back to the service.
 * Tapping a note navigates to a note page. Tapping an attachment opens PDFs through the browser on
 * iOS and shows every other file through the inherited attachment viewer. Service and navigation
 * failures go to the shared exception handler, which shows a message.
 */
using System;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;
using SelviRo.BoardOverview.Models;
using SelviRo.BoardOverview.Services.Violations;
using SelviRo.Config.Services;
using SelviRo.Core;
using SelviRo.Core.Services;
using SelviRo.Core.ViewModels;
using SelviRo.Violations.Models;
using Prism.Navigation;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SelviRo.BoardOverview.ViewModels.Violations
{
    public class BoardViolationDetailsViewModel : AttachmentViewModelBase
    {
        #region Private and constructor

        private readonly IBoardViolationService _service;

        public BoardViolationDetailsViewModel(IBoardViolationService service, IPhotoService photoService, IConfigService configService) :
            base(photoService, configService)
        {
            _service = service;
        }

        /// <summary>
        /// Hands all loading to GetAllBoardViolationList, which also runs the base navigation
        /// handling when it finishes.
        /// </summary>
        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            try
            {
                GetAllBoardViolationList(parameters);
            }
            catch (Exception exception)
            {
                ExceptionHandlingSvc.HandleException(exception, this.GetExceptionSource(nameof(BoardViolationDetailsViewModel), nameof(OnNavigatedTo)), showMessage: true);
            }
        }

        /// <summary>
        /// Loads data only for NavigationMode.New, so returning to this page from a note or
        /// attachment page keeps the values already shown. The base OnNavigatedTo runs at the end
        /// in both cases, after the await when loading happens.
        /// </summary>
        public async void GetAllBoardViolationList(INavigationParameters parameters)
        {
            if (parameters.GetNavigationMode() == NavigationMode.New)
            {
                try
                {
                    IsBusy = true;
                    // The previous page must pass the tapped row under the "BoardViolationItem"
                    // key; its CorrespondenceID is the key for the detail lookup.
                    var boardViolationModel =
                        parameters.GetValue<BoardViolationListModel>("BoardViolationItem");
                    var ViolationDetails =
                        await _service.GetBoardViolationDetailByID(boardViolationModel.CorrespondenceID);
                    // Both collections are replaced as a whole rather than changed in place, so
                    // the setters raise one change notification each.
                    Notes = new ObservableCollection<ViolationsNoteResponse>(ViolationDetails
                        .ListViolationsNoteResponse);
                    Attachments = new ObservableCollection<ViolationAttachmentResponse>(ViolationDetails
                        .ListViolationAttachmentResponse);
                    // Kept so that NavigateToAttachmentCommand can request attachment content with
                    // the same correspondence id.
                    BoardViolationListModel = boardViolationModel;
                    DateToShow = ViolationDetails.DateToShow;
                    Status = ViolationDetails.Status;
                    DescriptionToShow = ViolationDetails.DescriptionToShow;
                    AccountNo = ViolationDetails.AccountNo;
                    GetAddress = ViolationDetails.GetAddress;
                    // The comparison is exact and ordinal, so only "Open" gets red; "open",
                    // "Closed" or null all get black.
                    StatusColor = ViolationDetails.Status == "Open" ? "#FF0000" : "#000";
                }
                catch (Exception exception)
                {
                    ExceptionHandlingSvc.HandleException(exception, this.GetExceptionSource(nameof(BoardViolationDetailsViewModel), nameof(GetAllBoardViolationList)), showMessage: true);
                }
                finally
                {
                    // Cleared in finally, so a failed fetch does not leave the busy indicator
                    // showing.
                    IsBusy = false;
                }
            }

            base.OnNavigatedTo(parameters);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Each setter skips the assignment and the notification when the new value equals the
        /// current one.
        /// </summary>
        private ObservableCollection<ViolationAttachmentResponse> _attachments;

        public ObservableCollection<ViolationAttachmentResponse> Attachments
        {
            get => _attachments;
            set
            {
                if (Equals(_attachments, value)) return;
                _attachments = value;
                OnPropertyChanged();
            }
        }

        private ObservableCollection<ViolationsNoteResponse> _Notes;

        public ObservableCollection<ViolationsNoteResponse> Notes
        {
            get { return _Notes; }

            set
            {
                if (Equals(_Notes, value)) return;
                _Notes = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Private, and read only by the attachment command; stays null if no fresh navigation has
        /// run.
        /// </summary>
        private BoardViolationListModel _BoardViolationListModel;

        private BoardViolationListModel BoardViolationListModel
        {
            get => _BoardViolationListModel;
            set
            {
                if (Equals(_BoardViolationListModel, value)) return;
                _BoardViolationListModel = value;
                OnPropertyChanged();
            }
        }

        private string _dateToShow;

        public string DateToShow
        {
            get => _dateToShow;
            set
            {
                // Ordinal comparison, so a value that differs only in case still counts as a
                // change and raises a notification.
                if (string.Equals(_dateToShow, value, StringComparison.Ordinal)) return;
                _dateToShow = value;
                OnPropertyChanged();
            }
        }

        private string _status;

        public string Status
        {
            get => _status;
            set
            {
                if (string.Equals(_status, value, StringComparison.Ordinal)) return;
                _status = value;
                OnPropertyChanged();
            }
        }

        private string _descriptionToShow;

        public string DescriptionToShow
        {
            get => _descriptionToShow;
            set
            {
                if (string.Equals(_descriptionToShow, value, StringComparison.Ordinal)) return;
                _descriptionToShow = value;
                OnPropertyChanged();
            }
        }

        private string _accountNo;

        public string AccountNo
        {
            get => _accountNo;
            set
            {
                if (string.Equals(_accountNo, value, StringComparison.Ordinal)) return;
                _accountNo = value;
                OnPropertyChanged();
            }
        }

        private string _getAddress;

        public string GetAddress
        {
            get => _getAddress;
            set
            {
                if (string.Equals(_getAddress, value, StringComparison.Ordinal)) return;
                _getAddress = value;
                OnPropertyChanged();
            }
        }

        private string _statusColor;

        public string StatusColor
        {
            get => _statusColor;
            set
            {
                if (string.Equals(_statusColor, value, StringComparison.Ordinal)) return;
                _statusColor = value;
                OnPropertyChanged();
            }
        }

        #endregion

        #region Command

        /// <summary>
        /// A new Command is built on every get; the argument is the tapped note, and anything that
        /// is not a ViolationsNoteResponse is ignored.
        /// </summary>
        public Command OnShowBoardViolationNote
        {
            get
            {
                return new Command((item) =>
                {
                    try
                    {
                        var itemTapped = item as ViolationsNoteResponse;
                        if (itemTapped != null)
                        {
                            // Navigation is posted to the main thread, so the command returns
                            // before the page opens.
                            MainThread.BeginInvokeOnMainThread(async () =>
                            {
                                await NavigationService.NavigateAsync("ViolationViewNotePage",
                                    new NavigationParameters
                                    {
                                        { "ViolationNote", itemTapped }
                                    });
                            });
                        }
                    }
                    catch (Exception exception)
                    {
                        ExceptionHandlingSvc.HandleException(exception, this.GetExceptionSource(nameof(BoardViolationDetailsViewModel), nameof(OnShowBoardViolationNote)), showMessage: true);
                    }
                });
            }
        }

        /// <summary>
        /// The argument must be a ViolationAttachmentResponse; any other type makes the cast throw,
        /// and the catch below reports it.
        /// </summary>
        public Command NavigateToAttachmentCommand => new Command(async (object item) =>
        {
            try
            {
            var attachment = (ViolationAttachmentResponse)item;

            // Tests the extension, or the file name when the extension is blank, for a
            // case-insensitive "pdf" at the end. For example, an empty extension with the name
            // "report.PDF" on iOS opens the browser without fetching anything; the same item on
            // Android goes to the else branch.
            if (Regex.IsMatch(string.IsNullOrWhiteSpace(attachment.FileExtension) ? attachment.FileName : attachment.FileExtension, @"(((?i)(pdf))$)", RegexOptions.IgnoreCase) && DeviceInfo.Platform == DevicePlatform.iOS)
            {
                await Browser.OpenAsync(PdfHelper.GetPdfUrl("Violations", attachment.RequestID, attachment.Id));
            }
            else
            {
                // Every other case first downloads the attachment details, because the extension
                // the server returns can differ from the one on the list item.
                var attachmentDetails =
                    await _service.GetBoardViolationAttachment(BoardViolationListModel.CorrespondenceID,
                        attachment.Id);

                // Second check on the fetched extension, so an iOS PDF whose list entry had no
                // usable extension or name still opens in the browser.
                if (!string.IsNullOrWhiteSpace(attachmentDetails.FileExtension) && attachmentDetails.FileExtension.EndsWith("pdf", StringComparison.OrdinalIgnoreCase)  && DeviceInfo.Platform == DevicePlatform.iOS)
                {
                    await Browser.OpenAsync(PdfHelper.GetPdfUrl("Violations", attachment.RequestID, attachment.Id));
                }
                else
                {
                    // Every other file, on any platform, goes to the viewer inherited from
                    // AttachmentViewModelBase.
                    await ViewAttachment(attachmentDetails);
                }
            }
            }
            catch (Exception exception)
            {
                ExceptionHandlingSvc.HandleException(exception, this.GetExceptionSource(nameof(BoardViolationDetailsViewModel), nameof(NavigateToAttachmentCommand)), showMessage: true);
            }
        });

        #endregion
    }
}
