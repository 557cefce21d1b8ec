/*
 * Drives the form for composing a new message on a portfolio board task. On navigation it takes
 * the task item passed under "boardNewMessagesItems", copies its action item into the validated
 * Subject and defaults the entered date to the current time. Each change to Note is
 * length-checked, which sets a red or green box colour and the validateNote flag; that flag, a
 * non-empty Note and Subject validity together gate the submit command. Submitting fills the
 * shared request object, converts the date to Eastern time and hands the request and optional
 * image attachment to the task service. Cancelling asks for confirmation only once Note has been
 * edited.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Runtime;
using SelviRo.BoardOverview.Models;
using SelviRo.BoardOverview.Services.ActionItems;
using SelviRo.Config.Services;
using SelviRo.Core.Icons;
using SelviRo.Core.Localization;
using SelviRo.Core.Models;
using SelviRo.Core.Services;
using SelviRo.Core.Validation;
using SelviRo.Core.ViewModels;
using Prism.Common;
using Prism.Navigation;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SelviRo.BoardOverview.ViewModels.ActionItems
{
    public class BoardOverviewPortfolioBoardActionItemsNewMessageViewModel : AttachmentViewModelBase
    {
        #region "Constant Variables"
        /// <summary>
        /// Inclusive bounds on Note length, checked in the Note setter: 3 to 2000 characters pass,
        /// so "ab" fails and "abc" passes.
        /// </summary>
        private const int MinLength = 3;
        private const int NoteMaxLength = 2000;
        #endregion

        #region "private variables"
        private readonly IPortfolioBoardTaskService _portfolioBoardTaskService;
        private PortfolioBoardTaskDetailResponseModel _boardTasksitems;
        /// <summary>
        /// Set only by the Note setter and cleared at the end of OnNavigatedTo, so prefilling
        /// Subject never counts as an edit; Cancel asks for confirmation only while this is true.
        /// </summary>
        private bool _isModified;
        /// <summary>
        /// One request instance is reused for every submission; SubmitRequest overwrites its fields
        /// just before sending.
        /// </summary>
        public InsertPortfolioBoardTaskNewMessagesModel newMessageRequest = new InsertPortfolioBoardTaskNewMessagesModel();
        private AttachmentModel _attachment;
        private DateTime? _enteredDate;
        /// <summary>
        /// Created with the field so the constructor can attach the validation rule and handler to
        /// it; an object assigned later through the setter does not get them.
        /// </summary>
        private ValidatableObject<string> _subject = new ValidatableObject<string>();
        private string _note1;
        /// <summary>
        /// Result of the last Note length check; IsFormValid reads it alongside Subject validity.
        /// </summary>
        private bool _validateNote;
        private Color _boxBackgroundColor = Color.DarkGray;
        #endregion

        public BoardOverviewPortfolioBoardActionItemsNewMessageViewModel(IPhotoService photoService,
            IPortfolioBoardTaskService portfolioBoardTaskService, IConfigService configService)
            : base(photoService, configService)
        {
            _portfolioBoardTaskService = portfolioBoardTaskService;
            // Each validation of Subject raises OnValidated, which re-announces IsFormValid and
            // OnSubmitTapped so the bound submit button picks up the new state.
            Subject.Validations.Add(new RequiredStringValidationRule());
            Subject.OnValidated += OnValidated;
        }
        #region "properties"
        public AttachmentModel Attachment
        {
            get => _attachment;
            set
            {
                if (Equals(_attachment, value)) { return; }
                _attachment = value;
                OnPropertyChanged(nameof(ShouldShowAttachment));
                OnPropertyChanged(nameof(Attachment));
            }
        }
        public DateTime? EnteredDate
        {
            get => _enteredDate;
            set
            {

                if (_enteredDate == value) { return; }
                _enteredDate = value;
                OnPropertyChanged(nameof(EnteredDate));
            }
        }
        public ValidatableObject<string> Subject
        {
            get => _subject;
            set
            {
                if (Equals(_subject, value)) { return; }
                _subject = value;
                OnPropertyChanged(nameof(IsFormValid));
                OnPropertyChanged(nameof(OnSubmitTapped));
                OnPropertyChanged(nameof(Subject));
            }
        }
        /// <summary>
        /// Private backing property for Note that raises the change notifications for Note and the
        /// form state, so Note's setter writes through it rather than to the field.
        /// </summary>
        private string _note
        {
            get => _note1;
            set
            {
                if (StringComparer.Ordinal.Equals(_note1, value)) { return; }
                _note1 = value;
                OnPropertyChanged(nameof(Note));
                OnPropertyChanged(nameof(IsFormValid));
                OnPropertyChanged(nameof(OnSubmitTapped));
                OnPropertyChanged(nameof(_note));
            }
        }
        public bool ShouldShowAttachment => Attachment != null;
        public Color BoxBackgroundColor
        {
            get => _boxBackgroundColor;
            set
            {
                if (_boxBackgroundColor == value) { return; }
                _boxBackgroundColor = value;
                OnPropertyChanged(nameof(BoxBackgroundColor));
            }
        }
        public bool validateNote
        {
            get => _validateNote;
            set
            {
                if (_validateNote == value) { return; }
                _validateNote = value;
                OnPropertyChanged(nameof(IsFormValid));
                OnPropertyChanged(nameof(OnSubmitTapped));
                OnPropertyChanged(nameof(validateNote));
            }
        }
        public string Note
        {
            get => _note;
            set
            {
                // Returning early on equal text means rebinding the same value neither marks the
                // form as modified nor repeats the check.
                if (StringComparer.Ordinal.Equals(Note, value)) { return; }

                _note = value;
                _isModified = true;
                // Null, "", text of 1–2 characters or more than 2000 turns the box red and clears
                // validateNote; "Hello" (5 characters) turns it green and sets it.
                if (string.IsNullOrEmpty(_note) || _note.Length < MinLength || _note.Length > NoteMaxLength)
                {
                    BoxBackgroundColor = Color.Red;
                    validateNote = false;
                }
                else
                {
                    BoxBackgroundColor = Color.DarkGreen;
                    validateNote = true;
                }
                OnPropertyChanged(nameof(IsFormValid));
                OnPropertyChanged(nameof(OnSubmitTapped));
                OnPropertyChanged(nameof(Note));
            }
        }
        /// <summary>
        /// All three must hold: Subject passes its validations, Note is non-empty and its last
        /// length check succeeded.
        /// </summary>
        public bool IsFormValid => Subject.IsValid && !String.IsNullOrEmpty(Note) && validateNote;

        public ImageSource AddAttachmentImageSource => ImageSources.TimesCircle;

        public Command OnAddAttachmentTapped
        {
            get
            {
                return new Command(async () =>
                {
                    // GetImageAttachment comes from the base class; a null result leaves any
                    // existing attachment in place.
                    var attachment = await GetImageAttachment();
                    if (attachment != null)
                    {
                        Attachment = attachment;
                        RaisePropertyChanged(() => Attachment);
                        RaisePropertyChanged(() => ShouldShowAttachment);
                    }
                });
            }
        }
        public Command OnRemoveAttachmentTapped
        {
            get
            {
                return new Command(async () =>
                {
                    // Removal is confirmed first; answering No keeps the attachment.
                    var userResponse = await DialogService.ShowMessage(StringResources.AttachmentRemoveConfirmationMessage, StringResources.DialogYes,
                        StringResources.DialogNo);
                    if (userResponse)
                    {
                        Attachment = null;
                        RaisePropertyChanged(() => Attachment);
                        RaisePropertyChanged(() => ShouldShowAttachment);
                    }
                });
            }
        }
        public Command OnCancelTapped
        {
            get
            {
                return new Command(async () =>
                    {
                        await Cancel();
                    });
            }
        }
        /// <summary>
        /// A new Command is built on every read, with canExecute evaluating IsFormValid; raising a
        /// change for OnSubmitTapped makes bindings read it again and so pick up the current
        /// enabled state.
        /// </summary>
        public Command OnSubmitTapped
        {
            get
            {
                return new Command(async () =>
                    {
                        await SubmitRequest();
                    },
                () => IsFormValid);
            }
        }
        #endregion
        public override void Destroy()
        {
            try
            {
                // Detaches the validation handler before base teardown so Subject no longer calls
                // back into this instance.
                Subject.OnValidated -= OnValidated;
                base.Destroy();
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource("BoardOverviewPortfolioBoardActionItemsNewMessageViewModel", "Destroy"), true);
            }
        }
        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            // The previous page passes the task under this key; when it is absent Subject keeps
            // its current value.
            _boardTasksitems = parameters.GetValue<PortfolioBoardTaskDetailResponseModel>("boardNewMessagesItems");
            if (_boardTasksitems != null)
            {
                Subject.Value = _boardTasksitems.ActionItem;
            }

            // Only fills the date when none is set, so a date already held by this instance
            // survives repeated navigation.
            if (!EnteredDate.HasValue) EnteredDate = DateTime.Now;
            // Reset after prefilling so the Subject assignment and date default are not treated as
            // user edits.
            _isModified = false;
            base.OnNavigatedTo(parameters);
        }
        async Task SubmitRequest()
        {
            try
            {
                if (IsFormValid)
                {
                    // Relies on OnNavigatedTo having received a task item; EnteredDate is non-null
                    // here because OnNavigatedTo sets it whenever it is empty.
                    newMessageRequest.strBoardTaskId = _boardTasksitems.PortfolioBoardTaskId;
                    newMessageRequest.EnteredDate = ConvertToEasternTime(EnteredDate.Value);
                    newMessageRequest.Subject = Subject.Value;
                    newMessageRequest.Message = Note;
                    // The attachment goes into the request list and is also passed separately to
                    // SaveMessage; without one, listAttachment is left untouched.
                    if (Attachment != null)
                    {
                        newMessageRequest.listAttachment = new List<AttachmentModel>();
                        newMessageRequest.listAttachment.Add(Attachment);
                    }
                    var response = await _portfolioBoardTaskService.SaveMessage(newMessageRequest, Attachment);
                    // SaveMessage reports success as a bool; only on true does the page close,
                    // otherwise the user stays on the form with the input intact.
                    if (response)
                    {
                        await DialogService.ShowNotification("Message added successfully", StringResources.DialogOKButton);
                        await NavigationService.GoBackAsync();
                    }
                    else
                    {
                        await DialogService.ShowNotification("Something went wrong while saving the new message.", StringResources.DialogOKButton);
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures from the service or from ConvertToEasternTime end up here, so the form
                // stays open.
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource("BoardOverviewPortfolioBoardActionItemsNewMessageViewModel", "SubmitRequest"), true);
            }
        }
        public override async Task<bool> GoBackButtonPressed()
        {
            // Back presses go through the same confirmation as the cancel button; the result is
            // true when navigation went ahead and false when the user declined or an error
            // occurred.
            return await Cancel();
        }
        public override bool SkipBaseGoBack()
        {
            return true;
        }
        async Task<bool> Cancel()
        {
            try
            {
                var cancelMessage = true;
                // Without edits to Note, leaves immediately with no dialog.
                if (_isModified)
                {
                    cancelMessage = await DialogService.ShowMessage(StringResources.TenantAlert,
                                                                     StringResources.ConfirmCancelProfileChanges,
                                                                     StringResources.DialogOKButton,
                                                                     StringResources.Cancel);
                }
                if (cancelMessage)
                {
                    await NavigationService.GoBackAsync();
                }
                return cancelMessage;
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource("BoardOverviewPortfolioBoardActionItemsNewMessageViewModel", "Cancel"), true);
                return false;
            }
        }
        void OnValidated(EventArgs eventArgs)
        {
            try
            {
                RaisePropertyChanged(() => IsFormValid);
                RaisePropertyChanged(() => OnSubmitTapped);
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource("BoardOverviewPortfolioBoardActionItemsNewMessageViewModel", "OnValidated"), true);
            }
        }
        private DateTime ConvertToEasternTime(DateTime easternTimeDate)
        {
            // Eastern Time Zone ID - This can vary based on the OS. For example, use "America/New_York" for Linux/macOS.
            string easternTimeZoneId = GetEasternTimeZoneId();

            try
            {
                // Get the Eastern Time Zone info
                TimeZoneInfo easternTimeZone = TimeZoneInfo.FindSystemTimeZoneById(easternTimeZoneId);

                // ConvertTime uses the value's Kind; EnteredDate comes from DateTime.Now (Local),
                // so a device showing 18:00 in UTC+1 during winter yields 12:00 Eastern (UTC−5).
                return TimeZoneInfo.ConvertTime(easternTimeDate, easternTimeZone);
            }
            catch (TimeZoneNotFoundException ex)
            {
                // Rewraps the lookup failure with the id that was tried; SubmitRequest's handler
                // catches it.
                throw new Exception($"The time zone '{easternTimeZoneId}' could not be found. Please verify the time zone ID.", ex);
            }
        }

        /// <summary>
        /// Windows uses its own time zone names while other platforms use IANA ids, so the id must
        /// match the running OS for FindSystemTimeZoneById to succeed.
        /// </summary>
        private string GetEasternTimeZoneId()
        {
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                return "Eastern Standard Time";  // Windows timezone ID for Eastern Time
            }
                return "America/New_York"; // Linux/macOS timezone ID for Eastern Time
        }
    }
}
