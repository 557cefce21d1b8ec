/*
 * Lets a user pick a committee status and write a note for an ACC detail record received through
 * navigation, then saves it through IBoardACCService. OnNavigatedTo reads the correspondence id
 * and the detail model. InitializeValues then preselects the status matching the record's
 * NumStatusID, loads its existing note and keeps a baseline copy for unsaved-change checks.
 * Editing NoteText re-evaluates IsSaveButtonEnabled, which also recolours BoxBackgroundColor, and
 * SaveNoteCommand runs SaveNote only while that check passes.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SelviRo.BoardOverview.Models.BoardAccReview;
using SelviRo.BoardOverview.Services.AccReview;
using SelviRo.Config.Services;
using SelviRo.Core;
using SelviRo.Core.Localization;
using SelviRo.Core.Models;
using SelviRo.Core.Utility;
using SelviRo.Core.ViewModels;
using Prism.Navigation;
using Xamarin.Forms;

namespace SelviRo.BoardOverview.ViewModels.AccReview
{
    public class NewCommitteeNotesViewModel : ViewModelBase
    {
        private readonly IBoardACCService _boardAccService;
        private string _noteText;
        private string _originalNoteText;
        private BoardACCDetailResponseModel _boardACCDetailResponseModel;
        private IList<ACCStatusModel> _aCCStatusListData;
        private IAddNote _attachedViewModel;
        private Color _boxBackgroundColor = Color.DarkGray;
        private ACCStatusModel _selectedItemACCStatus;
        
        public NewCommitteeNotesViewModel(IBoardACCService boardAccService, IConfigService configService) : base(configService)
        {
            _boardAccService = boardAccService;
        }

        #region Private_Methods

        /// <summary>
        /// Must run after BoardACCDetailResponseModel is set; a null model or status list throws
        /// into the catch, and the finally always clears the IsBusy flag that OnNavigatedTo raised.
        /// </summary>
        private void InitializeValues()
        {
            try
            {
                foreach (var item in BoardACCDetailResponseModel.ListACCStatusDTO)
                {
                    // GetStatusId holds the decrypted numeric form so it can be compared with
                    // NumStatusID below, while StatusID stays encrypted and is what SaveNote
                    // sends.
                    item.GetStatusId = Convert.ToInt32(EncryptionService.Decrypt(item.StatusID));
                }

                ACCStatusListData = BoardACCDetailResponseModel.ListACCStatusDTO;
                // Every status is checked: if several match NumStatusID the last one wins, and if
                // none match no status is selected and NoteText keeps its current value.
                foreach (var item in ACCStatusListData)
                {
                    if (item.GetStatusId == BoardACCDetailResponseModel.NumStatusID)
                    {
                        SelectedItemACCStatus = item;
                        NoteText = BoardACCDetailResponseModel.ArcDetail;
                    }
                }

                // Taken after the note is loaded so GoBackButtonPressed reacts only to the user's
                // own edits, not to the preloaded ArcDetail.
                _noteTextOriginal = NoteText;
            }
            catch (Exception exception)
            {
                ExceptionHandlingSvc.HandleException(exception, GetExceptionSource("NewCommitteeNotesViewModel", nameof(InitializeValues)));
            }
            finally
            {
                IsBusy = false;
            }
        }
        
        /// <summary>
        /// Does nothing when NoteText is null or empty. The selected item's encrypted StatusID is
        /// sent and the response id goes as a string. Success shows a notification and opens
        /// AccReviewsPage, a false result shows an alert, and any exception is handled here without
        /// rethrowing.
        /// </summary>
        private async Task SaveNote()
        {
            try
            {
                if (!string.IsNullOrEmpty(NoteText))
                {
                    var saveResult = await _boardAccService.SaveCommitteeDecision(CorrespondenceId, SelectedItemACCStatus.StatusID, Convert.ToString(BoardACCDetailResponseModel.ArcResponseID), NoteText);
                    if(saveResult)
                    {
                        await DialogService.ShowNotification("Response has been added", StringResources.DialogOKButton);
                        await base.NavigationService.NavigateAsync("AccReviewsPage");
                    }
                    else
                    {
                        await DialogService.ShowNotification(StringResources.Alert, StringResources.SomethingWentWrong, StringResources.DialogOKButton);
                    }
                }
            }
            catch (Exception exception)
            {
                ExceptionHandlingSvc.HandleException(exception, GetExceptionSource("NewCommitteeNotesViewModel", nameof(SaveNote)));
            }
        }

        #endregion

        #region Public_Properties

        /// <summary>
        /// Set only as a side effect of reading IsSaveButtonEnabled: green when saving is allowed,
        /// red when not, and DarkGray until that check runs with a non-null detail model.
        /// </summary>
        public Color BoxBackgroundColor
        {
            get => _boxBackgroundColor;
            set
            {
                if(_boxBackgroundColor == value)
                {
                    return;
                }
                _boxBackgroundColor = value;
                OnPropertyChanged(nameof(BoxBackgroundColor));
            }
        }
        
        /// <summary>
        /// Baseline note as loaded by InitializeValues, compared with NoteText when leaving the
        /// page.
        /// </summary>
        public string _noteTextOriginal
        {
            get => _originalNoteText;
            set
            {
                if (string.Equals(_originalNoteText, value, StringComparison.Ordinal))
                {
                    return;
                }
                _originalNoteText = value;
                OnPropertyChanged(nameof(_noteTextOriginal));
            }
        }

        /// <summary>
        /// Also raises IsSaveButtonEnabled and SaveNoteCommand, since both depend on the model's
        /// IsCommitteeDecisionEnable flag.
        /// </summary>
        public BoardACCDetailResponseModel BoardACCDetailResponseModel
        {
            get => _boardACCDetailResponseModel;
            set
            {
                if (object.Equals(_boardACCDetailResponseModel, value))
                {
                    return;
                }

                _boardACCDetailResponseModel = value;
                OnPropertyChanged(nameof(IsSaveButtonEnabled));
                OnPropertyChanged(nameof(SaveNoteCommand));
                OnPropertyChanged(nameof(BoardACCDetailResponseModel));
            }
        }

        public IList<ACCStatusModel> ACCStatusListData
        {
            get => _aCCStatusListData;
            set
            {
                if (object.Equals(_aCCStatusListData, value))
                {
                    return;
                }

                _aCCStatusListData = value;
                OnPropertyChanged(nameof(ACCStatusListData));
            }
        }

        public IAddNote AttachedViewModel
        {
            get => _attachedViewModel;
            set
            {
                if (object.Equals(_attachedViewModel, value))
                {
                    return;
                }

                _attachedViewModel = value;
                OnPropertyChanged(nameof(AttachedViewModel));
            }
        }

        /// <summary>
        /// Each edit re-raises SaveNoteCommand, so a binding fetches a fresh command whose
        /// CanExecute is evaluated again. It also re-raises IsSaveButtonEnabled, whose getter
        /// updates BoxBackgroundColor.
        /// </summary>
        public string NoteText
        {
            get => _noteText;
            set
            {
                if (string.Equals(_noteText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _noteText = value;
                OnPropertyChanged(nameof(SaveNoteCommand));
                OnPropertyChanged(nameof(NoteText));
                RaisePropertyChanged(nameof(IsSaveButtonEnabled));
            }
        }

        /// <summary>
        /// True only with a non-null model whose IsCommitteeDecisionEnable is set and a note of at
        /// least 3 and fewer than MaxLength characters. With the default 4000 that range is 3 to
        /// 3999, so "ok" gives false and "yes" gives true. A null model returns false without
        /// touching the colour.
        /// </summary>
        public bool IsSaveButtonEnabled
        {
            get
            {
                bool isSaveEnabled = false;
                if (BoardACCDetailResponseModel != null)
                {
                    if (BoardACCDetailResponseModel.IsCommitteeDecisionEnable && !IsIt.NullOrEmpty(NoteText) &&
                        NoteText.Length < _maxLength &&
                        NoteText.Length >= 3)
                    {
                        isSaveEnabled = true;
                        BoxBackgroundColor = Color.Green;
                    }
                    else
                    {
                        isSaveEnabled = false;
                        BoxBackgroundColor = Color.Red;
                    }
                }

                return isSaveEnabled;
            }
        }

        private int _maxLength = 4000;

        /// <summary>
        /// Changing the limit re-raises everything that depends on the length check.
        /// </summary>
        public int MaxLength
        {
            get => _maxLength;
            set
            {
                if (_maxLength == value)
                    return;
                _maxLength = value;
                OnPropertyChanged(nameof(IsSaveButtonEnabled));
                OnPropertyChanged(nameof(SaveNoteCommand));
                OnPropertyChanged(nameof(MaxLength));
                SaveNoteCommand.ChangeCanExecute();
            }
        }

        public ACCStatusModel SelectedItemACCStatus
        {
            get => _selectedItemACCStatus;
            set
            {
                if (object.Equals(_selectedItemACCStatus, value))
                {
                    return;
                }

                _selectedItemACCStatus = value;
                OnPropertyChanged(nameof(SelectedItemACCStatus));
            }
        }

        /// <summary>
        /// A new Command is built on every read, so raising PropertyChanged for this property is
        /// what makes a bound control pick up one with a current CanExecute.
        /// </summary>
        public Command SaveNoteCommand => new Command(async () =>
        {
            await SaveNote();
        }, () => IsSaveButtonEnabled);

        private string _correspondenceId;
        /// <summary>
        /// Set only from navigation parameters and passed as the first argument to
        /// SaveCommitteeDecision.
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
                OnPropertyChanged(nameof(CorrespondenceId));
            }
        }
        
        #endregion

        
        #region Public_Methods
        
        /// <summary>
        /// Loads state only for NavigationMode.New, so coming back to this page does not reset the
        /// status or the edited note.
        /// </summary>
        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            try
            {
                if (parameters.GetNavigationMode() == NavigationMode.New)
                {
                    IsBusy = true;
                    CorrespondenceId = parameters.GetValue<string>("correspondenceID");
                    BoardACCDetailResponseModel = parameters.GetValue<BoardACCDetailResponseModel>("ACCDetailResponseModel");
                    InitializeValues();
                    base.OnNavigatedTo(parameters);
                }
            }
            catch (Exception exception)
            {
                ExceptionHandlingSvc.HandleException(exception, GetExceptionSource("NewCommitteeNotesViewModel", nameof(OnNavigatedTo)));
            }
        }

        /// <summary>
        /// Prompts only when the note is both saveable and different from the loaded baseline, so
        /// an edit shorter than 3 characters leaves without asking. Navigation happens here, the
        /// result tells whether the page was left, and an exception yields false.
        /// </summary>
        public override async Task<bool> GoBackButtonPressed()
        {
            try
            {
                var cancelMessage = true;
                if (IsSaveButtonEnabled && _noteTextOriginal != NoteText)
                {
                    cancelMessage = await DialogService.ShowMessage(StringResources.TenantAlert,
                        StringResources.ConfirmCancelProfileChanges, StringResources.DialogOKButton,
                        StringResources.Cancel);
                }

                if (cancelMessage)
                {
                    await NavigationService.GoBackAsync();
                }

                return cancelMessage;
            }
            catch (Exception exception)
            {
                ExceptionHandlingSvc.HandleException(exception, GetExceptionSource("NewCommitteeNotesViewModel", nameof(GoBackButtonPressed)));
            }

            return false;
        }

        /// <summary>
        /// Returns true, matching GoBackButtonPressed performing its own GoBackAsync.
        /// </summary>
        public override bool SkipBaseGoBack() => true;

        #endregion

    }
}
