/*
 * Drives the detail screen for one ACC request. It loads the request by id and exposes its status,
 * dates, description, attachments and notes as change-notifying properties. It also offers
 * commands to open a note, open or add an attachment, and start adding a note. OnNavigatedTo
 * stores the incoming id and starts GetAll, which fills every property from a single service call.
 * The commands reuse that stored id, so they act on whichever request was loaded last; adding an
 * attachment reloads everything through GetAll so the new item appears.
 */
using SelviRo.AccRequests.Models;
using SelviRo.AccRequests.Services;
using SelviRo.Core;
using SelviRo.Core.Extensions;
using SelviRo.Core.Models;
using SelviRo.Core.Services;
using SelviRo.Core.ViewModels;
using SelviRo.Config.Services;
using SelviRo.Core.Localization;
using Prism.Commands;
using Prism.Navigation;
using System;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;


namespace SelviRo.AccRequests.ViewModels
{
    /// <summary>
    /// Exposes AddNote through IAddNote, and NavigateToAddNoteCommand hands this instance to the
    /// add-note page along with the parent id.
    /// </summary>
    public class AccRequestDetailsViewModel : AttachmentViewModelBase, IAddNote, IAccRequestDetailsViewModel
    {
        private readonly IACCRequestServices _service;
        private bool _initialized;
        private string _accRequestId;
        private ObservableCollection<AccRequestAttachment> _attachments;
        private ObservableCollection<AccRequestResponseNote> _notes;
        private string _statusColor;
        /// <summary>
        /// Starts true, and GetAll only ever sets it to false, so once a request reports itself not
        /// editable it stays locked for this instance.
        /// </summary>
        private bool _isEditable = true;
        private string _dateToShow;
        private string _status;
        private string _description;
        private string _requestDateText;

        public AccRequestDetailsViewModel(IACCRequestServices accRequestServices, IPhotoService photoService, IConfigService configService) : base(photoService, configService)
        {
            _service = accRequestServices;
        }

        public async Task<bool> AddNote(string note, int parentId)
        {
            // The parent id goes to the service as text, so 42 becomes "42"; the caller gets only
            // the Saved flag back, not the stored note.
            ACCRequestResponseNoteDTO result = await _service.AddACCRequestComment(note, parentId.ToString());
            return result.Saved;
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            // The id is replaced only when a non-empty one arrives, so navigating back without
            // "requestID" reloads the previously shown request.
            string requestId = parameters.GetValue<string>("requestID");
            if (!string.IsNullOrEmpty(requestId))
            {
                AccRequestId = requestId;
            }

            TaskWrapper.Run(async () =>
            {
                try
                {
                    // IsBusy brackets the whole load, and the finally block clears it even when
                    // GetAll throws.
                    IsBusy = true;
                    await GetAll(AccRequestId);
                    _initialized = true;
                }
                catch (Exception e)
                {
                    ExceptionHandlingSvc.HandleException(e, GetExceptionSource("AccRequestDetailsViewModel", nameof(OnNavigatedTo)));
                }
                finally
                {
                    IsBusy = false;
                }
            });

            base.OnNavigatedTo(parameters);
        }

        public async Task GetAll(string id)
        {
            // A blank or missing id leaves every property at its current value; nothing is
            // fetched.
            if (string.IsNullOrWhiteSpace(id))
            {
                return;
            }
            try
            {
                AccRequestsDetailsResponseModel accRequest = await _service.GetACCRequestByID(id);
                // The match is exact and ordinal: "Open" gives red, while "open", "Closed" or null
                // all give black.
                if (accRequest.Status == "Open")
                {
                    StatusColor = "#FF0000";
                }
                else
                {
                    StatusColor = "#000";
                }

                if (accRequest.IsNotEditableACCRequest) { IsEditable = false; }
                RequestDateText = accRequest.RequestDateText;
                DateToShow = accRequest.RequestDateText;
                Status = accRequest.Status;
                Description = accRequest.Description;
                // New collections replace the old ones instead of being edited, so the reference
                // check in each setter sees a change and the view rebinds; a null list makes the
                // constructor throw into the catch below, after the earlier properties were
                // already updated.
                Attachments = new ObservableCollection<AccRequestAttachment>(accRequest.ListACCRequestAttachment);
                Notes = new ObservableCollection<AccRequestResponseNote>(accRequest.ListACCRequestNote);
            }
            catch (Exception e)
            {
                ExceptionHandlingSvc.HandleException(e, GetExceptionSource("AccRequestsViewModel", nameof(GetAll)));
            }
        }

        #region Properties
        /// <summary>
        /// Private and set only from OnNavigatedTo; it is kept exactly as received, passed
        /// unchanged to the service and PdfHelper, and only decrypted for the add-note path.
        /// </summary>
        private string AccRequestId
        {
            get { return _accRequestId; }
            set
            {
                if (string.Equals(_accRequestId, value, StringComparison.Ordinal))
                    return;

                _accRequestId = value;
                OnPropertyChanged(nameof(AccRequestId));
            }
        }
        public ObservableCollection<AccRequestAttachment> Attachments
        {
            get { return _attachments; }
            set
            {
                // Collections are compared by reference, so two different instances with equal
                // contents still raise a change.
                if (Equals(_attachments, value))
                    return;

                _attachments = value;
                OnPropertyChanged(nameof(Attachments));
            }
        }
        public ObservableCollection<AccRequestResponseNote> Notes
        {
            get { return _notes; }
            set
            {
                if (Equals(_notes, value))
                    return;

                _notes = value;
                OnPropertyChanged(nameof(Notes));
            }
        }
        public string StatusColor
        {
            get { return _statusColor; }
            set
            {
                if (string.Equals(_statusColor, value, StringComparison.Ordinal))
                    return;

                _statusColor = value;
                OnPropertyChanged(nameof(StatusColor));
            }
        }

        public bool IsEditable
        {
            get { return _isEditable; }
            set
            {
                if (_isEditable == value)
                    return;

                _isEditable = value;
                OnPropertyChanged(nameof(IsEditable));
            }
        }
        public string DateToShow
        {
            get { return _dateToShow; }
            set
            {
                if (string.Equals(_dateToShow, value, StringComparison.Ordinal))
                    return;

                _dateToShow = value;
                OnPropertyChanged(nameof(DateToShow));
            }
        }
        public string Status
        {
            get { return _status; }
            set
            {
                if (string.Equals(_status, value, StringComparison.Ordinal))
                    return;

                _status = value;
                OnPropertyChanged(nameof(Status));
            }
        }
        public string Description
        {
            get { return _description; }
            set
            {
                if (string.Equals(_description, value, StringComparison.Ordinal))
                    return;

                _description = value;
                OnPropertyChanged(nameof(Description));
            }
        }
        public string RequestDateText
        {
            get { return _requestDateText; }
            set
            {
                if (string.Equals(_requestDateText, value, StringComparison.Ordinal))
                    return;

                _requestDateText = value;
                OnPropertyChanged(nameof(RequestDateText));
            }
        }
        #endregion

        #region "Commands"     

        /// <summary>
        /// Each read of this property builds a new Command.
        /// </summary>
        public Command OnACCRequestsNoteItemSelected
        {
            get
            {
                return new Command((object item) =>
                {
                    try
                    {
                        // Taps on anything other than a note are ignored.
                        if (item is AccRequestResponseNote note)
                        {
                            MainThread.BeginInvokeOnMainThread(async () =>
                            {
                                // These keys are the ones AccRequestNotePageViewModel reads in its
                                // OnNavigatedTo.
                                NavigationParameters parameters = new NavigationParameters
                                {
                                    { "Date", note.NoteDate },
                                    { "Note", note.Note },
                                    { "NoteType", note.NoteType },
                                };
                                await NavigationService.NavigateAsync("AccRequestsNotePage", parameters);
                            });
                        }

                    }
                    catch (Exception ex)
                    {
                        ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(AccRequestDetailsViewModel), nameof(OnACCRequestsNoteItemSelected)));
                    }
                });
            }
        }

        public Command NavigateToAccRequestAttachmentCommand
        {
            get
            {
                return new Command(async (object item) =>
                {
                    try
                    {
                    // Anything other than an AccRequestAttachment throws here and is reported below.
                    var docItem = (AccRequestAttachment)item;
                    // The PDF check uses FileExtension when it has text and falls back to FileName
                    // otherwise, matching "pdf" at the end in any case. For example, a blank
                    // extension with "Report.PDF" matches, and so does "mypdf", but "pdf.txt" does
                    // not. Only on iOS does a match open the file by URL in the browser without
                    // fetching it first.
                    if ((string.IsNullOrWhiteSpace(docItem.FileExtension) ? Regex.IsMatch(docItem.FileName, @"(((?i)(pdf))$)", RegexOptions.IgnoreCase) : Regex.IsMatch(docItem.FileExtension, @"(((?i)(pdf))$)", RegexOptions.IgnoreCase)) && DeviceInfo.Platform == DevicePlatform.iOS)
                    {
                       await Browser.OpenAsync(PdfHelper.GetPdfUrl("ACCRequests", AccRequestId, docItem.Id));
                    }
                    else
                    {
                        // Other platforms, and non-PDF entries on iOS, fetch the attachment first.
                        AccRequestAttachmentDetailsModel fileData = await _service.GetACCRequestAttachment(AccRequestId, docItem.Id);
                        // The fetched extension is checked again, so on iOS a file whose list
                        // entry did not look like a PDF still goes to the browser if the fetched
                        // data says PDF.
                        if (!string.IsNullOrWhiteSpace(fileData.FileExtension) && fileData.FileExtension.EndsWith("pdf", StringComparison.OrdinalIgnoreCase) && DeviceInfo.Platform == DevicePlatform.iOS)
                        {
                            await Browser.OpenAsync(PdfHelper.GetPdfUrl("ACCRequests", AccRequestId, docItem.Id));
                        }
                        else
                        {
                            await ViewAttachment(fileData);
                        }
                    }
                    }
                    catch (Exception ex)
                    {
                        ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(AccRequestDetailsViewModel), nameof(NavigateToAccRequestAttachmentCommand)));
                    }
                });
            }
        }

        public Command NavigateToAddNoteCommand
        {

            get
            {
                return new Command(async () =>
                {
                    // Only this path decrypts the stored id before using it as the note's parent
                    // id.
                    string parentId = EncryptionService.Decrypt(AccRequestId);
                    await NavigationService.NavigateToAddNotePageAsync(this, parentId);
                });
            }
        }

        public Command AccRequestAddAttachment
        {
            get
            {
                return new Command(async () =>
                {
                    try
                    {
                        AttachmentModel image = await GetImageAttachment();
                        // A null image stops here, with no service call and no reload.
                        if (image != null)
                        {
                            // A false result shows the generic error dialog and skips the reload.
                            if (!await _service.AddAccRequestAttachment(AccRequestId, image))
                            {
                                await DialogService.ShowSomethingWentWrong();
                                return;
                            }
                            // The reload is started without being awaited, and GetAll reports its
                            // own failures.
                            GetAll(AccRequestId);
                        }
                    }
                    catch (Exception e)
                    {
                        ExceptionHandlingSvc.HandleException(e, GetExceptionSource("AccRequestDetailsViewModel", nameof(AccRequestAddAttachment)));
                    }
                });
            }
        }

        #endregion
    }
}
