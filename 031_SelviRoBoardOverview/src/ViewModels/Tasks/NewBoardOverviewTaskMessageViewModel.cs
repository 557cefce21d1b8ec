/*
 * Backs a form for writing a message on a board task: a subject, a message body, an attention
 * target, an importance level and an optional image attachment. OnNavigatedTo takes the task from
 * the "boardTask" parameter, prefills the subject, then clears the modified flags so that only
 * later edits count. Setters that affect validity raise IsFormValid and OnSubmitTapped so bound
 * controls re-check, and Subject's validation event does the same. Submitting sends the selected
 * keys, a BoardTaskMessage and the attachment to the tasks service and goes back on success.
 * Cancel and the back button ask for confirmation when anything has changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SelviRo.BoardOverview.Models;
using SelviRo.BoardOverview.Services.Tasks;
using SelviRo.Config.Services;
using SelviRo.Core.Localization;
using SelviRo.Core.Models;
using SelviRo.Core.Services;
using SelviRo.Core.ViewModels;
using SelviRo.Core.Validation;
using Prism.Navigation;
using Xamarin.Forms;
using SelviRo.Core.Icons;

namespace SelviRo.BoardOverview.ViewModels.Tasks
{
    public class NewBoardOverviewTaskMessageViewModel : AttachmentViewModelBase
    {
        /// <summary>
        /// These bounds drive only the colour and ValidateMessage feedback in the Message setter. A
        /// length of 2 fails, 3 and 7000 pass, and 7001 fails.
        /// </summary>
        private const int MinLength = 3;
        private const int MaxLength = 7000;
        
        private readonly IBoardTasksService _boardTasksService;
        /// <summary>
        /// The integer keys are what SubmitRequest passes to SaveMessage, and the strings are the
        /// labels offered for selection.
        /// </summary>
        private readonly Dictionary<int, string> _attentionItems = new Dictionary<int, string>
        {
            { 0, "Board"},
            { 1, "Manager"},
            { 2, "Both Board and Manager"}
        };

        private readonly Dictionary<int, string> _importanceItems = new Dictionary<int, string>
        {
            { 0, "Normal"},
            { 1, "Urgent (Send Email Notification to Board and Property Manager)"}
        };

        private AttachmentModel _attachment;
        private BoardTask _boardTask;
        /// <summary>
        /// This is set by the attention, importance and message setters and cleared at the end of
        /// OnNavigatedTo. Cancel reads it together with Subject.IsModified and the attachment to
        /// decide whether to ask for confirmation.
        /// </summary>
        private bool _isModified;
        private string _message;
        private KeyValuePair<int, string> _selectedAttention;
        private KeyValuePair<int, string> _selectedImportance;
        private ValidatableObject<string> _subject = new ValidatableObject<string>();

        private bool _validateMessage;
        /// <summary>
        /// The box stays this neutral colour until the first message edit, after which the Message
        /// setter switches it to red or dark green.
        /// </summary>
        private Color _boxBackgroundColor = Color.DarkGray;

        public NewBoardOverviewTaskMessageViewModel(IBoardTasksService boardTasksService, IPhotoService photoService, IConfigService configService)
            : base(photoService, configService)
        {
            _boardTasksService = boardTasksService;
            
            Subject.Validations.Add(new RequiredStringValidationRule());
            // Each validation of Subject re-raises form validity. Destroy removes this
            // subscription.
            Subject.OnValidated += OnValidated;
            
            // These defaults go through the setters and so set _isModified, which OnNavigatedTo
            // clears afterwards. Importance defaults to the second listed pair, not the first.
            SelectedAttention = AttentionItems[0];
            SelectedImportance = ImportanceItems[1];
        }
        
        public AttachmentModel Attachment
        {
            get => _attachment;
            set 
            {
                if (Equals(_attachment, value))
                    return;

                _attachment = value;
                // ShouldShowAttachment is computed from Attachment, so it has to be raised here
                // for the view to show or hide the attachment.
                RaisePropertyChanged(() => ShouldShowAttachment);
                RaisePropertyChanged(() => Attachment);
            }
        }

        /// <summary>
        /// Each read builds a new list from the dictionary, and the constructor indexes into that
        /// list to pick the initial selections.
        /// </summary>
        public List<KeyValuePair<int, string>> AttentionItems => _attentionItems.ToList();

        public List<KeyValuePair<int, string>> ImportanceItems => _importanceItems.ToList();

        public KeyValuePair<int, string> SelectedAttention
        {
            get => _selectedAttention;
            set
            {
                // The default comparer compares both Key and Value, so the starting default pair
                // (0, null) differs from every labelled pair and the first assignment always goes
                // through.
                if (EqualityComparer<KeyValuePair<int, string>>.Default.Equals(_selectedAttention, value))
                    return;

                _selectedAttention = value;
                RaisePropertyChanged(() => IsFormValid);
                // OnSubmitTapped returns a new Command on each read, so raising it makes bindings
                // fetch a command whose can-execute check re-reads IsFormValid.
                RaisePropertyChanged(() => OnSubmitTapped);
                RaisePropertyChanged(() => SelectedAttention);
                _isModified = true;
            }
        }
        
        public KeyValuePair<int, string> SelectedImportance
        {
            get => _selectedImportance;
            set
            {
                if (EqualityComparer<KeyValuePair<int, string>>.Default.Equals(_selectedImportance, value))
                    return;

                _selectedImportance = value;
                RaisePropertyChanged(() => IsFormValid);
                RaisePropertyChanged(() => OnSubmitTapped);
                RaisePropertyChanged(() => SelectedImportance);
                _isModified = true;
            }
        }

        public ValidatableObject<string> Subject
        {
            get => _subject;
            set
            {
                if (Equals(_subject, value))
                    return;

                _subject = value;
                RaisePropertyChanged(() => IsFormValid);
                RaisePropertyChanged(() => OnSubmitTapped);
                RaisePropertyChanged(() => Subject);
            }
        }

        public bool ValidateMessage
        {
            get => _validateMessage;
            set
            {
                if (_validateMessage == value)
                    return;

                _validateMessage = value;
                RaisePropertyChanged(() => ValidateMessage);
            }
        }

        public Color BoxBackgroundColor
        {
            get => _boxBackgroundColor;
            set
            {
                if (_boxBackgroundColor == value)
                    return;

                _boxBackgroundColor = value;
                RaisePropertyChanged(() => BoxBackgroundColor);
            }
        }

        public string Message
        {
            get => _message;
            set
            {
                if (string.Equals(_message, value, StringComparison.Ordinal))
                    return;

                _message = value;
                RaisePropertyChanged(() => IsFormValid);
                RaisePropertyChanged(() => OnSubmitTapped);
                RaisePropertyChanged(() => Message);
                _isModified = true;

                // For example, "Hi" (2 characters) or null turns the box red and clears
                // ValidateMessage, while "Hello" (5) turns it dark green and sets it.
                if (string.IsNullOrEmpty(_message) || _message.Length < MinLength || _message.Length > MaxLength)
                {
                    BoxBackgroundColor = Color.Red;
                    ValidateMessage = false;
                }
                else
                {
                    BoxBackgroundColor = Color.DarkGreen;
                    ValidateMessage = true;
                }
            }
        }

        public ImageSource AddAttachmentImageSource => ImageSources.TimesCircle;
        
        public Command OnAddAttachmentTapped
        {
            get
            {
                return new Command(async () =>
                {
                    AttachmentModel imageAttachment = await GetImageAttachment();

                    // A null result leaves any existing attachment in place.
                    if (imageAttachment != null)
                    {
                        Attachment = imageAttachment;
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
                    var result = await DialogService.ShowMessage(StringResources.AttachmentRemoveConfirmationMessage,
                        StringResources.DialogYes, StringResources.DialogNo);
                    // The attachment is removed only after the user confirms, and declining keeps
                    // it.
                    if (result)
                    {
                        Attachment = null;
                        RaisePropertyChanged(() => Attachment);
                        RaisePropertyChanged(() => ShouldShowAttachment);
                    }
                });
            }
        }
        
        public bool ShouldShowAttachment => Attachment != null;

        public Command OnSubmitTapped
        {
            get
            {
                // The second delegate is the can-execute check, so the bound control is disabled
                // while IsFormValid is false.
                return new Command(async () =>
                {
                    await SubmitRequest();
                }, () => IsFormValid);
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
        /// A default KeyValuePair has a null Value, so the first two checks pass once any labelled
        /// pair is selected. Here the message only needs to be non-empty, not within MinLength and
        /// MaxLength.
        /// </summary>
        public bool IsFormValid => SelectedAttention.Value != null && SelectedImportance.Value != null && Subject.IsValid && !string.IsNullOrEmpty(Message);
        
        public override void Destroy()
        {
            try
            {
                // Detaching the handler added in the constructor stops Subject from calling back
                // into this view model after it is destroyed.
                Subject.OnValidated -= OnValidated;
                base.Destroy();
            }
            catch (Exception e)
            {
                ExceptionHandlingSvc.HandleException(e, this.GetExceptionSource(nameof(NewBoardOverviewTaskMessageViewModel), nameof(Destroy)));
            }
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);

            BoardTask boardTask = parameters.GetValue<BoardTask>("boardTask");

            // Without a task parameter, Subject keeps its value and _boardTask stays unset.
            if (boardTask != null)
            {
                _boardTask = boardTask;
                Subject.Value = _boardTask.Task;
            }

            // The constructor defaults and the subject prefill both count as changes, so clearing
            // both flags here makes Cancel prompt only for edits made after arrival.
            Subject.IsModified = false;
            _isModified = false;
        }

        public override async Task<bool> GoBackButtonPressed()
        {
            // Back presses return Cancel's result: true when navigation went back, false when the
            // user stayed or an error was handled.
            return await Cancel();
        }

        public override bool SkipBaseGoBack()
        {
            return true;
        }

        private void OnValidated(EventArgs eventArgs)
        {
            try
            {
                // Raising OnSubmitTapped too makes bindings pick up a command whose can-execute
                // reflects the new Subject validity.
                RaisePropertyChanged(() => IsFormValid);
                RaisePropertyChanged(() => OnSubmitTapped);
            }
            catch (Exception e)
            {
                ExceptionHandlingSvc.HandleException(e, this.GetExceptionSource(nameof(NewBoardOverviewTaskMessageViewModel), nameof(OnValidated)));
            }
        }

        private async Task SubmitRequest()
        {
            try
            {
                // An invalid form is ignored without any message, but IsBusy is still reset in
                // finally.
                if (IsFormValid)
                {
                    IsBusy = true;

                    BoardTaskMessage message = new BoardTaskMessage
                    {
                        BoardTaskId = _boardTask.BoardTaskId.ToString(),
                        Subject = Subject.Value,
                        Message = Message
                    };
                    
                    // The keys of the selected pairs are sent, not their labels, and Attachment
                    // may be null.
                    bool result = await _boardTasksService.SaveMessage(SelectedAttention.Key, SelectedImportance.Key, message, Attachment);
                    
                    if (result)
                    {
                        // Only success navigates back. A false result shows an error and leaves
                        // the form filled in for another try.
                        await DialogService.ShowNotification("Message added successfully",
                            StringResources.DialogOKButton, null);
                        
                        await NavigationService.GoBackAsync();
                    }
                    else
                    {
                        await DialogService.ShowNotification("Something went wrong while saving the new message.",
                            StringResources.DialogOKButton, null);
                    }
                }
            }
            catch (Exception e)
            {
                ExceptionHandlingSvc.HandleException(e, this.GetExceptionSource(nameof(NewBoardOverviewTaskMessageViewModel), nameof(SubmitRequest)));
            }
            finally
            {
                IsBusy = false;
            }
        }

        private async Task<bool> Cancel()
        {
            try
            {
                bool shouldCancel = true;
            
                // confirm cancel if the user made any changes
                if (_isModified || Subject.IsModified || Attachment != null)
                {
                    // A false dialog result keeps the user on the page, and the method then
                    // returns false.
                    shouldCancel = await DialogService.ShowMessage(StringResources.TenantAlert, StringResources.ConfirmCancelProfileChanges,
                        StringResources.DialogOKButton, StringResources.Cancel);
                }

                if (shouldCancel)
                {
                    await NavigationService.GoBackAsync();
                    return true;
                }
            }
            catch (Exception e)
            {
                ExceptionHandlingSvc.HandleException(e, this.GetExceptionSource(nameof(NewBoardOverviewTaskMessageViewModel), nameof(Cancel)));
            }

            // This is reached when the user declines to leave or when an exception was handled.
            return false;
        }
    }
}
