/*
 * Drives the detail screen for one architectural review request. It loads notes, committee notes,
 * attachments and correspondence from IBoardACCService and exposes them as bindable collections.
 * The first navigation reads the correspondence id, address and description from the navigation
 * parameters and loads the request. Later returns either reload the data or, after a note has been
 * saved, jump back to the reviews list. Commands open attachments (on iOS, PDFs open in the
 * browser) or navigate to note pages. A pair of boolean flags disables a command's CanExecute
 * while its own navigation or download is running.
 */
using System;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using SelviRo.BoardOverview.Models.BoardAccReview;
using SelviRo.Core;
using SelviRo.Core.Extensions;
using SelviRo.Core.Models;
using SelviRo.Core.Services;
using SelviRo.Core.ViewModels;
using SelviRo.Core.Localization;
using Prism.Navigation;
using Xamarin.Forms;
using Xamarin.Essentials;
using SelviRo.BoardOverview.Models;
using SelviRo.BoardOverview.Services.AccReview;
using SelviRo.Config.Services;

namespace SelviRo.BoardOverview.ViewModels.AccReview
{
    public class AccReviewDetailsViewModel : AttachmentViewModelBase, IAccReviewDetailsViewModel, IAddNote
    {
        #region Declaration

        private readonly IBoardACCService _service;
        /// <summary>
        /// Holds the result of the most recent GetOpenItems load; AccReviewDetailsAddCommitteeNote
        /// passes it on to the new committee note page.
        /// </summary>
        private BoardACCDetailResponseModel _boardAccDetailResponseModel;

        /// <summary>
        /// Cleared while an attachment is being fetched so NavigateToAttachmentCommand's CanExecute
        /// reports false; the finally block resets it.
        /// </summary>
        private bool _canNavigateToAttachment = true;
        /// <summary>
        /// Separates the first OnNavigatedTo, which reads the parameters, from later returns to
        /// this page, which only refresh or redirect.
        /// </summary>
        private bool _initialized;
        /// <summary>
        /// Shared by the note navigation commands and AccReviewDetailsAddCommitteeNote, so while
        /// one of them is navigating, CanExecute reports false for the three commands that check
        /// it.
        /// </summary>
        private bool _canNavigateToWorkOrder = true;

        private ObservableCollection<BoardACCNoteModel> notes;
        private ObservableCollection<ACCNoteModel> committeeNotes;
        private ObservableCollection<BoardACCAttachmentModel> attachments;
        private ObservableCollection<CorrespondenceModel> correspondences;
        private bool isCommitteeButtonVisible;
        private bool isNoteButtonVisible;
        private string _propertyFullAddress;
        private string _accDescription;
        private string _correspondenceId;
        private bool _isShowCorrespondence;
        /// <summary>
        /// Bindable index that raises PropertyChanged only when the value differs; nothing else in
        /// this class reads it.
        /// </summary>
        private int _selectedList;

        public string ACCDescription
        {
            get => _accDescription;
            set
            {
                // Uses an ordinal comparison, so assigning an identical string raises no
                // notification.
                if (string.Equals(_accDescription, value, StringComparison.Ordinal))
                {
                    return;
                }

                _accDescription = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Set only from the "CorrespondenceID" navigation parameter. It is the key for loading
        /// details and adding notes, and NavigateToAddNoteCommand decrypts it before use.
        /// </summary>
        private string CorrespondenceId
        {
            get => _correspondenceId;
            set
            {
                if (string.Equals(_correspondenceId, value, StringComparison.Ordinal))
                {
                    return;
                }

                _correspondenceId = value;
                OnPropertyChanged();
            }
        }
        public bool IsShowCorrespondence
        {
            get => _isShowCorrespondence;
            set
            {
                if (_isShowCorrespondence == value)
                {
                    return;
                }

                _isShowCorrespondence = value;
                OnPropertyChanged();
            }
        }
        public int SelectedList
        {
            get => _selectedList;
            set
            {
                if (_selectedList == value)
                {
                    return;
                }

                _selectedList = value;
                OnPropertyChanged();
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// The photo and config services go to AttachmentViewModelBase, which supplies
        /// ViewAttachment; this class keeps only the board ACC service.
        /// </summary>
        public AccReviewDetailsViewModel(IBoardACCService service, IPhotoService photoService, IConfigService configService) : base(photoService, configService)
        {
            _service = service;
        }

        #endregion

        #region Properties and Bindings

        public ObservableCollection<BoardACCNoteModel> Notes
        {
            get => notes;
            set
            {
                // ObservableCollection does not override Equals, so this is a reference check;
                // GetOpenItems always builds new instances, so each reload raises the
                // notification.
                if (Equals(this.notes, value))
                {
                    return;
                }

                this.notes = value;
                this.OnPropertyChanged();
            }
        }
        public ObservableCollection<ACCNoteModel> CommitteeNotes
        {
            get => committeeNotes;
            set
            {
                if (Equals(this.committeeNotes, value))
                {
                    return;
                }

                this.committeeNotes = value;
                this.OnPropertyChanged();
            }
        }
        public ObservableCollection<BoardACCAttachmentModel> Attachments
        {
            get => attachments;
            set
            {
                if (Equals(this.attachments, value))
                {
                    return;
                }

                this.attachments = value;
                this.OnPropertyChanged();
            }
        }
        public ObservableCollection<CorrespondenceModel> Correspondences
        {
            get => this.correspondences;
            set
            {
                if (Equals(this.correspondences, value))
                {
                    return;
                }

                this.correspondences = value;
                this.OnPropertyChanged();
            }
        }
        /// <summary>
        /// Set from the server response in GetOpenItems rather than computed locally.
        /// </summary>
        public bool IsCommitteeButtonVisible
        {
            get => isCommitteeButtonVisible;
            set
            {
                if (isCommitteeButtonVisible == value)
                {
                    return;
                }

                isCommitteeButtonVisible = value;
                this.OnPropertyChanged();
            }
        }
        public bool IsNoteButtonVisible
        {
            get => isNoteButtonVisible;
            set
            {
                if (isNoteButtonVisible == value)
                {
                    return;
                }

                isNoteButtonVisible = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Sends the note text with this page's CorrespondenceId; parentId is not used. A
        /// confirmation dialog appears only when the service returns true, and only that case
        /// returns true.
        /// </summary>
        public async Task<bool> AddNote(string note, int parentId)
        {
            var resp = await _service.AccReviewAddNoteCommand(note, CorrespondenceId);
            if (resp == true)
            {
                await DialogService.ShowNotification("Note added successfully", StringResources.DialogOKButton);
                return true;
            }
            return false;
        }

        #endregion

        #region Lifecycle

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            try
            {
                // Busy covers only the synchronous part of this method, because the loads below
                // are queued on the main thread and not awaited; GetOpenItems sets IsBusy again
                // while it runs.
                IsBusy = true;
                if (!_initialized)
                {
                    // Parameters are read only on the first visit; later visits keep the values
                    // captured here.
                    CorrespondenceId = parameters.GetValue<string>("CorrespondenceID");
                    // The address is stored already prefixed for display, e.g. "12 Oak St" becomes
                    // "NOTES FOR: 12 Oak St".
                    PropertyFullAddress = $"NOTES FOR: {parameters.GetValue<string>("PropertyFullAddress")}";
                    ACCDescription = parameters.GetValue<string>("ACCDescription");
                    MainThread.BeginInvokeOnMainThread(async () =>
                    {
                        await GetOpenItems();
                    });
                    _initialized = true;
                }
                else
                {
                    // A page that has just saved a note returns with FromSavingNote set; in that
                    // case this screen forwards to AccReviewsPage instead of reloading.
                    var IsFromSaveBack = parameters.GetValue<bool>("FromSavingNote");
                    if (IsFromSaveBack == true)
                    {
                        MainThread.BeginInvokeOnMainThread(async () => await NavigationService.NavigateAsync("AccReviewsPage"));
                    }
                    else
                    {
                        // Any other return reloads everything, so notes or attachments added on
                        // child pages appear.
                        MainThread.BeginInvokeOnMainThread(async () =>
                        {
                            await GetOpenItems();
                        });
                    }
                }

                // The base class is notified only after this class has read its parameters; an
                // exception before this line skips the base call.
                base.OnNavigatedTo(parameters);
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, this.GetExceptionSource(nameof(AccReviewDetailsViewModel), nameof(OnNavigatedTo)));
            }
            finally
            {
                IsBusy = false;
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Each read of this property builds a new Command whose CanExecute reads
        /// _canNavigateToAttachment at the time it is asked.
        /// </summary>
        public Command NavigateToAttachmentCommand
        {
            get
            {
                return new Command<object>(async (item) =>
                {
                    var attachment = (BoardACCAttachmentModel)item;
                    // Tests FileExtension, or FileName when the extension is blank, for a trailing
                    // "pdf" in any case. For example, a blank extension with FileName "plan.PDF"
                    // matches, so on iOS the file opens in the browser.
                    if (Regex.IsMatch((string.IsNullOrWhiteSpace(attachment.FileExtension) ? attachment.FileName : attachment.FileExtension) ?? string.Empty, "(((?i)(pdf))$)", RegexOptions.IgnoreCase) && DeviceInfo.Platform == DevicePlatform.iOS)
                    {
                        // This iOS PDF path opens a URL built from the request and image link ids
                        // without downloading the attachment, and it never clears the navigation
                        // flag.
                        await Browser.OpenAsync(PdfHelper.GetPdfUrl("ACCRequests", attachment.RequestID, attachment.ImageLinkID));
                    }
                    else
                    {
                        try
                        {
                            _canNavigateToAttachment = false;
                            var boardcorrespondenceImage = await _service.GetBoardACCAttachment(attachment.RequestID, attachment.ImageLinkID);
                            // The downloaded attachment's own extension is checked again, so a PDF
                            // that the list entry did not identify still goes to the browser on
                            // iOS.
                            if (!string.IsNullOrWhiteSpace(boardcorrespondenceImage.FileExtension) && boardcorrespondenceImage.FileExtension.EndsWith("pdf", StringComparison.OrdinalIgnoreCase) && DeviceInfo.Platform == DevicePlatform.iOS)
                            {
                                await Browser.OpenAsync(PdfHelper.GetPdfUrl("ACCRequests", attachment.RequestID, attachment.ImageLinkID));
                            }
                            else
                            {
                                // Anything else is shown through the base class viewer.
                                await ViewAttachment(boardcorrespondenceImage);
                            }
                        }
                        catch (Exception ex)
                        {
                            ExceptionHandlingSvc.HandleException(ex, this.GetExceptionSource(nameof(AccReviewViewModel), nameof(NavigateToAttachmentCommand)));
                        }
                        finally
                        {
                            _canNavigateToAttachment = true;
                        }
                    }
                }, (x) => _canNavigateToAttachment);
            }
        }
        /// <summary>
        /// Casts the tapped item to BoardACCNoteModel; a different item type throws
        /// InvalidCastException inside the async lambda.
        /// </summary>
        public Command NavigateToOpenTabAccReviewDetailsNoteCommand
        {
            get
            {
                return new Command<object>(async (accReview) =>
                {

                    await ShowOpenTabAccReviewNoteDetails((BoardACCNoteModel)accReview);
                }, (x) => _canNavigateToWorkOrder);
            }
        }
        /// <summary>
        /// Tapped correspondence rows open the same note page as the other note commands, passing
        /// the whole model.
        /// </summary>
        public Command NoteSelected
        {
            get
            {
                return new Command<object>(async (accReview) =>
                {

                    await CommitteeNotesAccReviewNoteDetails((CorrespondenceModel)accReview);
                }, (x) => _canNavigateToWorkOrder);
            }
        }

        /// <summary>
        /// Opens the note page for a committee note (ACCNoteModel) under the "notedetails" key.
        /// </summary>
        public Command AddNoteTabAccReviewDetailsNoteCommand
        {
            get
            {
                return new Command<object>(async (accReview) =>
                {
                    await AddNoteTabAccReviewNoteDetails((ACCNoteModel)accReview);
                }, (x) => _canNavigateToWorkOrder);
            }
        }

        /// <summary>
        /// This command has no CanExecute guard. It passes itself and the decrypted correspondence
        /// id to the add-note title page with the title "New Committee Note".
        /// </summary>
        public Command NavigateToAddNoteCommand
        {
            get
            {
                return new Command(async () =>
                {
                    await NavigationService.NavigateToAddNoteTitlePageAsync(this, EncryptionService.Decrypt(CorrespondenceId), "New Committee Note");
                });
            }
        }
        /// <summary>
        /// The command parameter is ignored; navigation depends only on this page's state.
        /// </summary>
        public Command NavigateToAddCommitteeNoteCommand
        {
            get
            {
                return new Command<object>(async (accReview) =>
                {
                    await AccReviewDetailsAddCommitteeNote();
                });
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Fetches the full detail for CorrespondenceId and copies the server flags and lists into
        /// bindable properties. Failures go to the exception handler, and busy is cleared either
        /// way.
        /// </summary>
        private async Task GetOpenItems()
        {
            try
            {
                IsBusy = true;

                // The response is cached for AccReviewDetailsAddCommitteeNote before any property
                // is set from it.
                _boardAccDetailResponseModel = await _service.GetBoardACCDetailByID(CorrespondenceId);
                IsCommitteeButtonVisible = _boardAccDetailResponseModel.IsCommitteBtnVisible;
                IsNoteButtonVisible = _boardAccDetailResponseModel.IsNoteButtonVisible;
                // The management company's review notes (the correspondence) show when it shares them.
                IsShowCorrespondence = _boardAccDetailResponseModel.CMABoardACCReviewNotesShow != 0;
                // The ObservableCollection constructor throws ArgumentNullException when a list is
                // null. The catch below handles it, but the flags and any collections already
                // assigned keep their new values.
                Notes = new ObservableCollection<BoardACCNoteModel>(_boardAccDetailResponseModel.ListBoardAccNoteDTO);
                CommitteeNotes = new ObservableCollection<ACCNoteModel>(_boardAccDetailResponseModel.ListACCNoteDTO);
                Attachments = new ObservableCollection<BoardACCAttachmentModel>(_boardAccDetailResponseModel.ListBoardACCAttachmentDTO);
                Correspondences = new ObservableCollection<CorrespondenceModel>(_boardAccDetailResponseModel.ListCorrespondenceDTO);
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, this.GetExceptionSource(nameof(AccReviewDetailsViewModel), nameof(GetOpenItems)));
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Passes the note's Date, Note and NoteType as separate parameters, unlike the other note
        /// pages, which receive a whole model.
        /// </summary>
        private async Task ShowOpenTabAccReviewNoteDetails(BoardACCNoteModel model)
        {
            try
            {
                // Disables the guarded note commands until the navigation completes or fails.
                _canNavigateToWorkOrder = false;

                await NavigationService.NavigateAsync("AccReviewNotePage", new NavigationParameters
                {
                    {"Date", model.Date },
                    {"Note", model.Note },
                    {"NoteType", model.NoteType }
                });
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, this.GetExceptionSource(nameof(AccReviewDetailsViewModel), nameof(NavigateToOpenTabAccReviewDetailsNoteCommand)));
            }
            finally
            {
                _canNavigateToWorkOrder = true;
            }
        }

        private async Task CommitteeNotesAccReviewNoteDetails(CorrespondenceModel correspondenceModel)
        {
            try
            {
                _canNavigateToWorkOrder = false;

                // The model goes under the key "committeNotes", spelled as written;
                // AccReviewNotePage must read the same key.
                await NavigationService.NavigateAsync("AccReviewNotePage", new NavigationParameters
                {
                    {"committeNotes",correspondenceModel }
                });
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, this.GetExceptionSource(nameof(AccReviewDetailsViewModel), nameof(CommitteeNotesAccReviewNoteDetails)));
            }
            finally
            {
                _canNavigateToWorkOrder = true;
            }
        }
        private async Task AddNoteTabAccReviewNoteDetails(ACCNoteModel model)
        {
            try
            {
                _canNavigateToWorkOrder = false;

                await NavigationService.NavigateAsync("AccReviewNotePage", new NavigationParameters
                {
                    {"notedetails", model }
                });
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, this.GetExceptionSource(nameof(AccReviewDetailsViewModel), nameof(AddNoteTabAccReviewNoteDetails)));
            }
            finally
            {
                _canNavigateToWorkOrder = true;
            }
        }
        /// <summary>
        /// Holds the "NOTES FOR: "-prefixed address set in OnNavigatedTo.
        /// </summary>
        public string PropertyFullAddress
        {
            get => _propertyFullAddress;
            set
            {
                if (string.Equals(_propertyFullAddress, value, StringComparison.Ordinal))
                {
                    return;
                }

                _propertyFullAddress = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Opens NewCommitteeNotePage with CorrespondenceId as stored, without the decryption
        /// NavigateToAddNoteCommand applies, together with the cached detail response. That
        /// response is null if no load has finished.
        /// </summary>
        private async Task AccReviewDetailsAddCommitteeNote()
        {
            try
            {
                // Sets the same shared flag as the note commands, so they stay disabled while this
                // page is opening.
                _canNavigateToWorkOrder = false;

                await NavigationService.NavigateAsync("NewCommitteeNotePage", new NavigationParameters
                {
                    { "correspondenceID", CorrespondenceId },
                    { "ACCDetailResponseModel", _boardAccDetailResponseModel }
                });
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, this.GetExceptionSource(nameof(AccReviewViewModel), nameof(AccReviewDetailsAddCommitteeNote)));
            }
            finally
            {
                _canNavigateToWorkOrder = true;
            }
        }
        #endregion
    }
}
