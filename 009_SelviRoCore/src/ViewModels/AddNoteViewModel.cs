/*
 * Backs a note-entry page. Navigation parameters supply the IAddNote target that stores the note,
 * a parent id and a title. Each change to NoteText is checked against a 3-to-MaxLength character
 * range, which recolours the entry box and enables or disables the save command. Saving hands the
 * text to the attached target and, on success, navigates back with a FromSavingNote flag. Pressing
 * back with text entered asks for confirmation first.
 */
using SelviRo.Config.Services;
using SelviRo.Core.Localization;
using SelviRo.Core.Models;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Prism.Common;
using Prism.Navigation;
using Xamarin.Forms;

namespace SelviRo.Core.ViewModels
{
    public class AddNoteViewModel : ViewModelBase
    {

        /// <summary>
        /// Bound colour for the note box: red for a length outside the valid range and dark green
        /// inside it, set from OnPropertyChanged.
        /// </summary>
        public Color BoxBackgroundColor
        {
            get => _boxBackgroundColor;
            set
            {
                if (_boxBackgroundColor == value)
                {
                    return;
                }
                _boxBackgroundColor = value;
                OnPropertyChanged(nameof(BoxBackgroundColor));
            }
        }

        private bool _isSaveButtonEnabled;

        /// <summary>
        /// Inclusive upper length limit; longer text fails validation, and SaveNote also refuses
        /// it.
        /// </summary>
        private int _maxLength = 4000;

        /// <summary>
        /// Inclusive lower length limit: "ab" (2 characters) turns the box red and disables saving,
        /// while "abc" (3) is accepted.
        /// </summary>
        private readonly int minLength = 3;

        private int currentLength;

        /// <summary>
        /// Stays dark gray until the first NoteText change runs validation.
        /// </summary>
        private Color _boxBackgroundColor = Color.DarkGray; // Default color

        public AddNoteViewModel(IConfigService configService)
            : base(configService)
        {
        }

        /// <summary>
        /// Validation hooks the change notification itself, so any notification for NoteText,
        /// including the one from its setter, re-evaluates the colour and save state before base
        /// publishes the notification.
        /// </summary>
        protected override void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            if (args.PropertyName == nameof(NoteText))
            {
                // Change color based on length
                if (string.IsNullOrEmpty(NoteText) || NoteText.Length < minLength || NoteText.Length > MaxLength)
                {
                    BoxBackgroundColor = Color.Red;
                    IsSaveButtonEnabled = false;
                }
                else
                {
                    BoxBackgroundColor = Color.DarkGreen;
                    IsSaveButtonEnabled = true;
                }
            }
            base.OnPropertyChanged(args);
        }

        private string _noteText;
        public string NoteText
        {
            get => _noteText;
            set
            {
                // The ordinal comparison means only an exact character change triggers a
                // notification and revalidation.
                if (string.Equals(_noteText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _noteText = value;
                OnPropertyChanged(nameof(NoteText));
            }
        }

        public bool IsSaveButtonEnabled
        {
            get => _isSaveButtonEnabled;
            set
            {
                if (_isSaveButtonEnabled == value)
                {
                    return;
                }

                _isSaveButtonEnabled = value;
                // Notifying on the command property lets bindings re-read SaveNoteCommand;
                // ChangeCanExecute then makes the command re-query CanExecute, which returns
                // IsSaveButtonEnabled.
                OnPropertyChanged(nameof(SaveNoteCommand));
                OnPropertyChanged(nameof(IsSaveButtonEnabled));
                SaveNoteCommand.ChangeCanExecute();
            }
        }

        private Command _saveNoteCommand;
        /// <summary>
        /// Created lazily on first access and then reused; its CanExecute delegate reads
        /// IsSaveButtonEnabled, so its enabled state follows the NoteText validation.
        /// </summary>
        public Command SaveNoteCommand => _saveNoteCommand ??= new Command(async () => await SaveNote(),
            () => IsSaveButtonEnabled);

        private IAddNote _attachedViewModel;
        public IAddNote AttachedViewModel
        {
            get => _attachedViewModel;
            set
            {
                if (Equals(_attachedViewModel, value))
                {
                    return;
                }

                _attachedViewModel = value;
                OnPropertyChanged(nameof(AttachedViewModel));
            }
        }

        private int _parentId;
        public int ParentId
        {
            get => _parentId;
            set
            {
                if (_parentId == value)
                {
                    return;
                }

                _parentId = value;
                OnPropertyChanged(nameof(ParentId));
            }
        }

        private string _addNoteTitle;
        public string AddNoteTitle
        {
            get => _addNoteTitle;
            set
            {
                if (string.Equals(_addNoteTitle, value, StringComparison.Ordinal))
                {
                    return;
                }

                _addNoteTitle = value;
                OnPropertyChanged(nameof(AddNoteTitle));
            }
        }

        public int MaxLength
        {
            get => _maxLength;
            set
            {
                if (_maxLength == value)
                {
                    return;
                }

                _maxLength = value;
                OnPropertyChanged(nameof(MaxLength));
                // Asks the command to re-query CanExecute, which reads IsSaveButtonEnabled.
                SaveNoteCommand.ChangeCanExecute();
            }
        }

        private object _addNoteEditor;
        public object AddNoteEditor
        {
            get => _addNoteEditor;
            set
            {
                if (Equals(_addNoteEditor, value))
                {
                    return;
                }

                _addNoteEditor = value;
                OnPropertyChanged(nameof(AddNoteEditor));
            }
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            try
            {
                // Parameters are read by key, and a missing key yields the type's default, so
                // ParentId becomes 0 and AttachedViewModel null.
                AttachedViewModel = parameters.GetValue<IAddNote>("AttachedViewModel");
                ParentId = parameters.GetValue<int>("ParentId");

                var title = parameters.GetValue<string>("Title");
                // A null title falls back to the fixed text "Add Note".
                AddNoteTitle = title ?? "Add Note";

                base.OnNavigatedTo(parameters);
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(AddNoteViewModel), "OnNavigatedTo"));
            }
        }

        /// <summary>
        /// Returns true only when it navigated back: at once if NoteText is null or empty,
        /// otherwise after the user confirms the dialog. Any exception is reported and produces
        /// false.
        /// </summary>
        public override async Task<bool> GoBackButtonPressed()
        {
            try
            {
                var cancelMessage = true;

                if (!string.IsNullOrEmpty(NoteText))
                {
                    // The dialog's result decides whether to leave; a false result keeps the user
                    // on the page with the text intact.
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
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(AddNoteViewModel), "GoBackButtonPressed"));
                return false;
            }
        }

        public override bool SkipBaseGoBack()
        {
            return true;
        }

        private async Task SaveNote()
        {
            try
            {
                // Checked again here, so over-long text brings up an alert and is never passed to
                // AddNote.
                if(NoteText.Length > MaxLength)
                {
                    await DialogService.ShowNotification(
                        StringResources.Alert,
                        StringResources.NoteMaxLengthAlertMessage,
                        StringResources.DialogOKButton);
                    return;
                }
                // Empty text saves nothing and leaves the page open.
                if (!string.IsNullOrEmpty(NoteText))
                {
                    // AddNote reports success as a bool; only true navigates back, passing
                    // FromSavingNote=true to the previous page.
                    if (await AttachedViewModel.AddNote(NoteText, ParentId))
                    {
                        var navigationParameters = new NavigationParameters { { "FromSavingNote", true } };
                        await NavigationService.GoBackAsync(navigationParameters);
                    }
                    else
                    {
                        // A false result keeps the page and its text open and shows a generic
                        // error.
                        await DialogService.ShowNotification(StringResources.Alert, StringResources.SomethingWentWrong, StringResources.DialogOKButton, null);
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions, including those thrown from AddNote, are reported and leave the page
                // open.
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(AddNoteViewModel), "SaveNote"));
            }
        }
    }
}
