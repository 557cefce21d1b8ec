/*
 * Shows the details of one violation on the board's accounts-receivable screens. When a violation
 * id arrives through navigation, it fetches the detail from the accounts-receivable service on the
 * main thread. It then copies the date, status, description, account number, address, notes and
 * attachments into bindable properties. The status picks the text colour, and each attachment gets
 * a readable size label. ViolationId is set only during navigation and is shared by both commands:
 * the note command writes it onto the chosen note before opening the note page, and the attachment
 * command uses it to fetch the attachment from the violations service unless an iOS PDF has
 * already been opened in the browser.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using SelviRo.Core;
using SelviRo.Core.Models;
using SelviRo.Core.Services;
using SelviRo.Core.Utility;
using SelviRo.BoardOverview.Services.AccountReceivable;
using SelviRo.Config.Services;
using SelviRo.Core.ViewModels;
using SelviRo.Violations.Models;
using SelviRo.Violations.Services;
using Prism.Common;
using Prism.Navigation;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SelviRo.BoardOverview.ViewModels.AccountReceivable
{
    public class BoardAccountsReceivableViolationDetailsViewModel : ViewModelBase
    {
        #region ::Constructor::
        private readonly IBoardAccountsReceivablesService _accountsReceivablesService;
        private readonly IViolationsService _violationService;

        /// <summary>
        /// Both services come from the container: the accounts-receivable service loads the detail
        /// and the violations service fetches single attachments. configService goes only to the
        /// base class.
        /// </summary>
        public BoardAccountsReceivableViolationDetailsViewModel(IBoardAccountsReceivablesService accountsReceivablesService,
            IViolationsService violationsService,
            IConfigService configService) : base(configService)
        {
            _accountsReceivablesService = accountsReceivablesService;
            _violationService = violationsService;
        }
        #endregion

        #region ::Properties::
        /// <summary>
        /// Attachments and Notes are replaced as whole collections. Assigning the same instance
        /// raises no change event, so only a new collection refreshes the bindings.
        /// </summary>
        private ObservableCollection<ViolationAttachmentResponse> _attachments;

        public ObservableCollection<ViolationAttachmentResponse> Attachments
        {
            get => _attachments; set
            {
                if (Equals(_attachments, value))
                {
                    return;
                }

                _attachments = value;

                OnPropertyChanged(nameof(Attachments));
            }
        }


        private ObservableCollection<ViolationsNoteResponse> _notes;
        public ObservableCollection<ViolationsNoteResponse> Notes
        {
            get => _notes;
            set
            {
                if (Equals(_notes, value))
                {
                    return;
                }

                _notes = value;

                OnPropertyChanged(nameof(Notes));
            }
        }

        private string _dateToShow;
        public string DateToShow
        {
            get => _dateToShow;
            set
            {
                if (string.Equals(_dateToShow, value, StringComparison.Ordinal))
                {
                    return;
                }

                _dateToShow = value;

                OnPropertyChanged(nameof(DateToShow));
            }
        }

        private string _status;
        public string Status
        {
            get => _status;
            set
            {
                if (string.Equals(_status, value, StringComparison.Ordinal))
                {
                    return;
                }

                _status = value;

                OnPropertyChanged(nameof(Status));
            }
        }

        private string _descriptionToShow;
        public string DescriptionToShow
        {
            get => _descriptionToShow;
            set
            {
                if (string.Equals(_descriptionToShow, value, StringComparison.Ordinal))
                {
                    return;
                }

                _descriptionToShow = value;

                OnPropertyChanged(nameof(DescriptionToShow));
            }
        }

        private string _accountNo;
        public string AccountNo
        {
            get => _accountNo;
            set
            {
                if (string.Equals(_accountNo, value, StringComparison.Ordinal))
                {
                    return;
                }

                _accountNo = value;

                OnPropertyChanged(nameof(AccountNo));
            }
        }

        private string _getAddress;

        public string GetAddress
        {
            get => _getAddress;
            set
            {
                if (string.Equals(_getAddress, value, StringComparison.Ordinal))
                {
                    return;
                }

                _getAddress = value;

                OnPropertyChanged(nameof(GetAddress));
            }
        }

        private Color _statusTextColor;
        public Color StatusTextColor
        {
            get => _statusTextColor;
            set
            {
                if (_statusTextColor == value)
                {
                    return;
                }

                _statusTextColor = value;

                OnPropertyChanged(nameof(StatusTextColor));
            }
        }

        private Color _textColor;
        public Color TextColor
        {
            get => _textColor;
            set
            {
                if (_textColor == value)
                {
                    return;
                }

                _textColor = value;

                OnPropertyChanged(nameof(TextColor));
            }
        }

        /// <summary>
        /// This flag is false while the attachment command runs, and that command's can-execute
        /// check reads it. It starts true and is set back to true in a finally block.
        /// </summary>
        private bool _canNavigateToAttachment = true;
        private string _violationId;
        private string ViolationId
        {
            get => _violationId;
            set
            {
                if (string.Equals(_violationId, value, StringComparison.Ordinal))
                    return;

                _violationId = value;

                // Raising a change for OnShowViolationNote makes bindings read that command
                // property again, and each read returns a new Command.
                OnPropertyChanged(nameof(OnShowViolationNote));

                OnPropertyChanged(nameof(ViolationId));
            }
        }
        #endregion

        #region ::Public Overrides::
        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            try
            {
                // A load happens only when a non-blank ViolationId arrives together with new or
                // back navigation or the "FromSavingNote" flag; any other arrival leaves the
                // current values untouched.
                if (!string.IsNullOrWhiteSpace(parameters.GetValue<string>("ViolationId")))
                {
                    if (parameters.GetNavigationMode() == NavigationMode.New ||
                        parameters.GetNavigationMode() == NavigationMode.Back ||
                        parameters.GetValue<bool>("FromSavingNote"))
                    {
                        var id = parameters.GetValue<string>("ViolationId");

                        if (!string.IsNullOrWhiteSpace(id))
                        {
                            // ViolationId is set before the load is queued, so the commands
                            // already see the new id while the fetch is still running.
                            ViolationId = id;
                            // The fetch runs later on the main thread, so OnNavigatedTo returns
                            // before any data is set. GetViolationDetailsById handles its own
                            // exceptions, and the finally clears IsBusy once the awaited load
                            // ends.
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                try
                                {
                                    IsBusy = true;
                                    await GetViolationDetailsById(ViolationId);
                                }
                                finally
                                {
                                    IsBusy = false;
                                }
                            });
                        }
                    }
                }

                // The base handler runs on every arrival, whether or not a load was started.
                base.OnNavigatedTo(parameters);
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex,
                    GetExceptionSource(
                        $"{nameof(BoardAccountsReceivableViolationDetailsViewModel)}",
                        $"{nameof(OnNavigatedTo)}"));
            }
        }
        #endregion

        #region ::Private Helpers::
        /// <summary>
        /// Copies the fetched detail into the bindable properties one at a time, so each setter
        /// raises its own change event. Any exception, including one from the service, goes to
        /// ExceptionHandlingSvc, and the properties already set keep their new values.
        /// </summary>
        private async Task GetViolationDetailsById(string violationId)
        {
            try
            {
                var result =
                    await _accountsReceivablesService.GetViolationDetailOfBoardAccountReceivables(violationId);

                this.DateToShow = result.DateToShow;
                this.Status = result.Status;
                this.DescriptionToShow = result.DescriptionToShow;
                this.AccountNo = result.AccountNo;
                this.GetAddress = result.GetAddress;
                // Notes and Attachments are replaced only when the result has items. An empty or
                // null list keeps whatever collection the page already showed.
                if (!IsIt.NullOrEmpty(result.ListViolationsNoteResponse))
                {
                    this.Notes = new ObservableCollection<ViolationsNoteResponse>(result.ListViolationsNoteResponse);
                }

                if (!IsIt.NullOrEmpty(result.ListViolationAttachmentResponse))
                {
                    this.Attachments = new ObservableCollection<ViolationAttachmentResponse>(
                        IsIt.NullOrEmpty(result.ListViolationAttachmentResponse)
                            ? new List<ViolationAttachmentResponse>()
                            : result.ListViolationAttachmentResponse);
                }
                // "Open" and "Approved" are shown in red. Every other status, including null, ends
                // up gray.
                if (result.Status == "Open" || result.Status == "Approved")
                {
                    this.TextColor = Color.Red;
                }
                else if (result.Status != "Open" || result.Status != "Approved")
                {
                    this.TextColor = Color.Gray;
                }
                // Each attachment in the result gets a size label in Filesizemeasure. The
                // thresholds are powers of 1024, checked from largest to smallest, and the first
                // one the size reaches picks the unit.
                foreach (var attachment in result.ListViolationAttachmentResponse)
                {
                    var filesizeValue = attachment.FileSize;
                    string filesize = "";
                    // Example: FileSize 1536 is below 1048576 but at least 1024, so 1536 / 1024d =
                    // 1.5, which formats with "##.##" as "1.5" and becomes "1.5 KB". A size of
                    // exactly 1048576 gives "1 MB".
                    if (filesizeValue >= 1073741824)
                    {
                        filesize = string.Format("{0:##.##}", filesizeValue / 1073741824d) + " GB";
                    }
                    else if (filesizeValue >= 1048576)
                    {
                        filesize = string.Format("{0:##.##}", filesizeValue / 1048576d) + " MB";
                    }
                    else if (filesizeValue >= 1024)
                    {
                        filesize = string.Format("{0:##.##}", filesizeValue / 1024d) + " KB";
                    }
                    else if (filesizeValue > 0 && filesizeValue < 1024)
                    {
                        filesize = filesizeValue + " Bytes";
                    }
                    attachment.Filesizemeasure = filesize;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex,
                    GetExceptionSource(
                        $"{nameof(BoardAccountsReceivableViolationDetailsViewModel)}",
                        $"{nameof(GetViolationDetailsById)}"));
            }

        }
        #endregion

        #region ::Commands::
        /// <summary>
        /// Each read of this property builds a new Command. Items that are not
        /// ViolationsNoteResponse are ignored. For a note, the current ViolationId is written onto
        /// it, and the note is passed as "ViolationNote" to ViolationViewNotePage. The navigation
        /// is queued on the main thread rather than awaited.
        /// </summary>
        public Command OnShowViolationNote
        {
            get
            {
                return new Command((item) =>
                {
                    try
                    {
                        if (item is ViolationsNoteResponse violationsNote)
                        {
                            violationsNote.ViolationID = ViolationId;
                            MainThread.BeginInvokeOnMainThread(async () =>
                                await NavigationService.NavigateAsync("ViolationViewNotePage", new NavigationParameters()
                                {
                                    {"ViolationNote", violationsNote}
                                })
                            );
                        }
                    }
                    catch (Exception ex)
                    {
                        ExceptionHandlingSvc.HandleException(ex,
                            GetExceptionSource(
                                $"{nameof(BoardAccountsReceivableViolationDetailsViewModel)}",
                                $"{nameof(OnShowViolationNote)}"));
                    };
                });
            }
        }
        

        /// <summary>
        /// Each read builds a new Command whose can-execute check reads _canNavigateToAttachment.
        /// The flag is cleared for the whole run and restored in finally, also when the item is not
        /// an attachment or when an error is handled.
        /// </summary>
        public Command NavigateToAttachmentCommand
        {
            get
            {
                return new Command(async (item) =>
                {
                    try
                    {
                        _canNavigateToAttachment = false;
                        if (item is ViolationAttachmentResponse attachment)
                        {
                            // The regex matches text ending in "pdf" in any case. It tests the
                            // extension when there is one and the file name otherwise, so
                            // "Report.PDF" with a blank extension matches. On iOS such a PDF opens
                            // in the browser at the PdfHelper URL built from the request id and
                            // attachment id, and nothing is fetched.
                            if (Regex.IsMatch(
                                string.IsNullOrWhiteSpace(attachment.FileExtension)
                                    ? attachment.FileName
                                    : attachment.FileExtension, "(((?i)(pdf))$)", RegexOptions.IgnoreCase) && DeviceInfo.Platform == DevicePlatform.iOS)
                            {
                                await Browser.OpenAsync(PdfHelper.GetPdfUrl("Violations", attachment.RequestID, attachment.Id));
                                return;
                            }
                            // Other files, and PDFs on other platforms, are fetched by ViolationId
                            // and attachment id. The fetched extension is checked again, so an iOS
                            // PDF that the list entry did not reveal still goes to the browser.
                            // Everything else goes to ViewAttachment.
                            var attachmentDetail = await _violationService.GetViolationAttachment(ViolationId, attachment.Id);
                            if (!string.IsNullOrWhiteSpace(attachmentDetail.FileExtension) && attachmentDetail.FileExtension.EndsWith("pdf", StringComparison.OrdinalIgnoreCase) && DeviceInfo.Platform == DevicePlatform.iOS)
                            {
                                await Browser.OpenAsync(PdfHelper.GetPdfUrl("Violations", attachment.RequestID, attachment.Id));
                                return;
                            }
                            await ViewAttachment(attachmentDetail);
                        }
                    }
                    catch (Exception ex)
                    {
                        ExceptionHandlingSvc.HandleException(ex,
                            GetExceptionSource(
                                $"{nameof(BoardAccountsReceivableViolationDetailsViewModel)}",
                                $"{nameof(NavigateToAttachmentCommand)}"));
                    }
                    finally
                    {
                        _canNavigateToAttachment = true;
                    }
                }, (x) => _canNavigateToAttachment);
            }
        }
        #endregion
    }
}
