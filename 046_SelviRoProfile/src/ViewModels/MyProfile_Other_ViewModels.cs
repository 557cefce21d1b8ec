/*
 * Three Prism and Xamarin.Forms view models back the profile sub-pages for the billing statement
 * preference, for changing the login email and password, and for interest groups. Each follows the
 * same path: load or receive data, let the user edit it, ask for confirmation through
 * DialogService, save through a service, then navigate back. The billing page reads the config
 * flag PropertyContactModule.WidgetAvailable on first navigation and uses it to choose which
 * service loads and saves the value. The email/password page wires validation rules and their
 * events in its constructor, removes them in Destroy, and recomputes IsFormValid after each
 * validation. On a successful save it updates the cached AppCache.CurrentUserVerificationDTO.
 */
using SelviRo.Config.Services;
using SelviRo.Core;
using SelviRo.Core.DTOs;
using SelviRo.Core.Extensions;
using SelviRo.Core.Localization;
using SelviRo.Core.Models;
using SelviRo.Core.Services;
using SelviRo.Core.ViewModels;
using SelviRo.Core.Views;
using SelviRo.Profile.Models;
using SelviRo.Profile.Services;
using SelviRo.Profile.Validation;
using Prism.Commands;
using Prism.Navigation;
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace SelviRo.Profile.ViewModels
{
    /// <summary>
    /// Edits a single boolean, whether the user receives e-statements, and enables saving only
    /// after the value has been loaded and then toggled away from it.
    /// </summary>
    public class MyProfileBillingInformationViewModel : ViewModelBase
    {
        #region Services
        private readonly IProfileService _profileService;
        /// <summary>
        /// Used for load and save only when PropertyContactModuleEnabled is true; otherwise
        /// _profileService and the MyProfile navigation parameter are used.
        /// </summary>
        private readonly IBillingInformationService _service;
        #endregion

        #region Constructor
        public MyProfileBillingInformationViewModel(IBillingInformationService service, IProfileService profileService, IConfigService configService) : base(configService)
        {
            _service = service;
            _profileService = profileService;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Being async void, nothing awaits this method, so every exception must be caught here.
        /// Declining the confirmation does nothing. Accepting it saves through the backend chosen
        /// in OnNavigatedTo, then either goes back or shows a failure notice and stays on the page.
        /// </summary>
        private async void SaveBillingInfo()
        {
            try
            {
                if (await DialogService.ShowMessage(StringResources.ConfirmSaveBillingInfo, StringResources.DialogYes, StringResources.DialogNo))
                {
                    var isSaved = false;

                    if (PropertyContactModuleEnabled)
                    {
                        // Only ReceiveEStatements is filled in, and any other members of the model
                        // keep their defaults. A non-null result from Update counts as success.
                        var model = new BillingInformationModel { ReceiveEStatements = ReceiveStatements };
                        var existingModel = await _service.Update(model);
                        isSaved = existingModel != null;
                    }
                    else
                    {
                        // The edited value is written onto the MyProfile object received in
                        // OnNavigatedTo, and that object is what UpdateBillingInformation sends.
                        MyProfile.ReceiveStatements = ReceiveStatements;
                        isSaved = await _profileService.UpdateBillingInformation(MyProfile);
                    }

                    if (isSaved)
                    {
                        await DialogService.ShowNotification(StringResources.BillingInfoSaved, StringResources.DialogOKButton);
                        var navParams = new NavigationParameters();
                        // The flag is handed to the page being returned to, and what it does with
                        // it is decided there.
                        navParams.Add("GoBackToAccRequestPage", true);
                        await NavigationService.GoBackAsync(navParams);
                    }
                    else
                    {
                        await DialogService.ShowNotification(StringResources.BillingInfoSaveFailed, StringResources.DialogOKButton);
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource("MyProfileInterestGroupsViewModel", "SaveBillingInfo"), true, null, null, true);
            }
        }
        #endregion

        #region UI Mapped Properties

        bool _receiveStatements;
        /// <summary>
        /// The getter-built commands are created anew on each read, so raising their names makes
        /// bindings fetch fresh instances whose CanExecute reflects the new value.
        /// </summary>
        public bool ReceiveStatements
        {
            get => _receiveStatements;
            set
            {
                if (_receiveStatements == value)
                {
                    return;
                }
                _receiveStatements = value;
                OnPropertyChanged(nameof(SaveCommand));
                OnPropertyChanged(nameof(TogglePreferencesCommand));
                OnPropertyChanged(nameof(ReceiveStatements));
            }
        }

        /// <summary>
        /// Becomes true only in the property-contact path and only when the loaded model asks for
        /// it; in every other case it stays false.
        /// </summary>
        bool _showConsolidatedBillingMessage;
        public bool ShowConsolidatedBillingMessage
        {
            get => _showConsolidatedBillingMessage;
            set
            {
                if (_showConsolidatedBillingMessage == value)
                {
                    return;
                }

                _showConsolidatedBillingMessage = value;
                OnPropertyChanged(nameof(ShowConsolidatedBillingMessage));
            }
        }


        /// <summary>
        /// Holds the value as loaded. SaveCommand compares it with ReceiveStatements: if it loads
        /// as true and is toggled to false, Save is enabled, and toggling back to true disables it
        /// again.
        /// </summary>
        bool _receiveStatementsOriginalValue;
        bool ReceiveStatementsOriginalValue
        {
            get => _receiveStatementsOriginalValue;
            set
            {
                if (_receiveStatementsOriginalValue == value)
                {
                    return;
                }
                _receiveStatementsOriginalValue = value;
                OnPropertyChanged(nameof(SaveCommand));
                OnPropertyChanged(nameof(ReceiveStatementsOriginalValue));
            }
        }

        /// <summary>
        /// Set from config on each New navigation and decides which service both loads and saves
        /// the preference.
        /// </summary>
        bool _propertyContactModuleEnabled = false;
        bool PropertyContactModuleEnabled
        {
            get => _propertyContactModuleEnabled;
            set
            {
                if (_propertyContactModuleEnabled == value)
                {
                    return;
                }
                _propertyContactModuleEnabled = value;
                OnPropertyChanged(nameof(PropertyContactModuleEnabled));
            }
        }
        #endregion

        #region Bindings
        MyProfile _myProfile;
        MyProfile MyProfile
        {
            get => _myProfile;
            set
            {
                if (Equals(_myProfile, value))
                {
                    return;
                }
                _myProfile = value;
                OnPropertyChanged(nameof(MyProfile));
            }
        }

        /// <summary>
        /// Gates both commands until loading finishes, so no toggle or save can happen against a
        /// value that has not arrived yet.
        /// </summary>
        bool _isInitialized;
        private bool IsInitialized
        {
            get => _isInitialized;
            set
            {
                if (_isInitialized == value)
                {
                    return;
                }
                _isInitialized = value;
                OnPropertyChanged(nameof(SaveCommand));
                OnPropertyChanged(nameof(TogglePreferencesCommand));
                OnPropertyChanged(nameof(IsInitialized));
            }
        }

        /// <summary>
        /// Enabled only after initialization and only while the current value differs from the
        /// loaded one.
        /// </summary>
        public Command SaveCommand => new Command(SaveBillingInfo, () => IsInitialized && !(ReceiveStatements == ReceiveStatementsOriginalValue));

        /// <summary>
        /// Flipping ReceiveStatements runs its setter, which re-raises both commands so Save's
        /// enabled state follows.
        /// </summary>
        public Command TogglePreferencesCommand => new Command(() => { ReceiveStatements = !ReceiveStatements; }, () => IsInitialized);

        #endregion
        /// <summary>
        /// Data loads only on a New navigation, so returning to this page from another one keeps
        /// the user's edits. The steps run in order: the backend flag, then the value, then the
        /// original copy, then IsInitialized. If any step throws, IsInitialized stays false and
        /// both commands remain disabled. IsBusy is cleared in every case.
        /// </summary>
        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            var navigationMode = parameters.GetNavigationMode();
            if (navigationMode == NavigationMode.New)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    try
                    {
                        IsBusy = true;
                        MyProfile = parameters.GetValue<MyProfile>("MyProfile");
                        PropertyContactModuleEnabled = ConfigService.ConfigDetails.PropertyContactModule.WidgetAvailable;
                        if (PropertyContactModuleEnabled)
                        {
                            var model = await _service.Get();
                            ShowConsolidatedBillingMessage = PropertyContactModuleEnabled && model.ShowConsolidatedBillingMessage;
                            ReceiveStatements = model.ReceiveEStatements;
                        }
                        else
                        {
                            ReceiveStatements = MyProfile.ReceiveStatements;
                        }
                        // Copying after the load makes both values equal, so Save starts disabled
                        // until the user toggles.
                        ReceiveStatementsOriginalValue = ReceiveStatements;
                        IsInitialized = true;
                    }
                    catch (Exception ex)
                    {
                        ExceptionHandlingSvc.HandleException(ex, GetExceptionSource("MyProfileBillingInformationViewModel", "OnNavigatedTo"), true, null, null, true);
                    }
                    finally
                    {
                        IsBusy = false;
                    }
                });
            }
            // Runs for every navigation mode and does not wait for the posted load to finish.
            base.OnNavigatedTo(parameters);
        }

        /// <summary>
        /// Each property change notification that reaches this override re-evaluates SaveCommand's
        /// CanExecute before it is forwarded to the base class.
        /// </summary>
        protected override void OnPropertyChanged(System.ComponentModel.PropertyChangedEventArgs args)
        {
            SaveCommand.ChangeCanExecute();
            base.OnPropertyChanged(args);
        }

    }
    /// <summary>
    /// Lets the user change the login email, the password, or both. Four validated fields, combined
    /// by IsFormValid, decide whether Save is enabled.
    /// </summary>
    public class MyProfileChangeEmailPasswordViewModel : ViewModelBase
    {
        #region Services
        private readonly IProfileService _profileService;
        #endregion

        #region Constructor
        public MyProfileChangeEmailPasswordViewModel(IProfileService profileService, IConfigService configService) : base(configService)
        {
            _profileService = profileService;
            // Prefills the email from the cached verification DTO, so that cache must already be
            // set when this view model is constructed.
            Email.Value = AppCache.CurrentUserVerificationDTO.EmailAddress;

            Email.OnValidated += OnControlValidated;
            Email.Validations.Add(new Core.Validation.EmailValidationRule());
            Email.Validations.Add(new Core.Validation.RequiredStringValidationRule());

            // Its PasswordMatches check is answered by VerifyCurrentPassword, which compares the
            // entry with the cached password.
            var passwordMatchesValidationRule = new NewPasswordValidationRule("Password does not match current password", false, false);
            passwordMatchesValidationRule.PasswordMatches += VerifyCurrentPassword;

            CurrentPassword.OnValidated += OnControlValidated;
            // The match rule must stay first in Validations, because Destroy reads it back from
            // index 0 to unhook its event.
            CurrentPassword.Validations.Add(passwordMatchesValidationRule);
            CurrentPassword.Validations.Add(new Core.Validation.RequiredStringValidationRule());

            var newPasswordValidationRule = new NewPasswordValidationRule();
            // New-password validation has its own handler so that an already-edited confirmation
            // is rechecked whenever the new password changes.
            NewPassword.OnValidated += OnNewPasswordValidated;
            NewPassword.Validations.Add(newPasswordValidationRule);

            // Its PasswordMatches check is answered by VerifyNewPassword. It is also read back
            // from index 0 in Destroy.
            var confirmPasswordValidationRule = new NewPasswordValidationRule("Password does not match new password", matchCheckEnabled: true, required: true);
            confirmPasswordValidationRule.PasswordMatches += VerifyNewPassword;
            ConfirmPassword.OnValidated += OnControlValidated;
            ConfirmPassword.Validations.Add(confirmPasswordValidationRule);
            // Switches titles and labels between two wordings; see Title, EmailId, ButtonText and
            // isEmail.
            CCFlag = ConfigService.ConfigDetails.PropertyContactModule.WidgetAvailable;
        }
        /// <summary>
        /// Detaches every handler that the constructor attached. The casts assume each custom rule
        /// is still at index 0, so adding another rule ahead of it would break this cleanup.
        /// </summary>
        public override void Destroy()
        {
            Email.OnValidated -= OnControlValidated;

            var passwordMatchesValidationRule = (NewPasswordValidationRule)CurrentPassword.Validations[0];
            passwordMatchesValidationRule.PasswordMatches -= VerifyCurrentPassword;

            CurrentPassword.OnValidated -= OnControlValidated;

            NewPassword.OnValidated -= OnNewPasswordValidated;

            var confirmPasswordValidationRule = (NewPasswordValidationRule)ConfirmPassword.Validations[0];
            confirmPasswordValidationRule.PasswordMatches -= VerifyNewPassword;
            ConfirmPassword.OnValidated -= OnControlValidated;

            base.Destroy();
        }
        #endregion
        #region UI Mapped Properties
        bool _showMoreInfoExpanded;
        public bool ShowMoreInfoExpanded
        {
            get => _showMoreInfoExpanded;
            set
            {
                if (_showMoreInfoExpanded == value)
                {
                    return;
                }
                _showMoreInfoExpanded = value;
                OnPropertyChanged(nameof(ShowMoreInfoTapped));
                OnPropertyChanged(nameof(ShowMoreInfoExpanded));
            }
        }
        #endregion

        #region Bindings
        /// <summary>
        /// Field initializers run before the constructor body, so all four objects exist when the
        /// constructor attaches rules and handlers.
        /// </summary>
        ValidatableObject<string> _email = new ValidatableObject<string>();
        public ValidatableObject<string> Email
        {
            get => _email;
            set
            {
                if (Equals(_email, value))
                {
                    return;
                }
                _email = value;
                OnPropertyChanged(nameof(IsFormValid));
                OnPropertyChanged(nameof(OnSaveTapped));
                OnPropertyChanged(nameof(Email));
            }
        }

        ValidatableObject<string> _currentPassword = new ValidatableObject<string>();
        public ValidatableObject<string> CurrentPassword
        {
            get => _currentPassword;
            set
            {
                if (Equals(_currentPassword, value))
                {
                    return;
                }
                _currentPassword = value;
                OnPropertyChanged(nameof(IsFormValid));
                OnPropertyChanged(nameof(OnSaveTapped));
                OnPropertyChanged(nameof(CurrentPassword));
            }
        }

        ValidatableObject<string> _newPassword = new ValidatableObject<string>();
        public ValidatableObject<string> NewPassword
        {
            get => _newPassword;
            set
            {
                if (Equals(_newPassword, value))
                {
                    return;
                }
                _newPassword = value;
                OnPropertyChanged(nameof(IsFormValid));
                OnPropertyChanged(nameof(OnSaveTapped));
                OnPropertyChanged(nameof(NewPassword));
            }
        }

        ValidatableObject<string> _confirmPassword = new ValidatableObject<string>();
        public ValidatableObject<string> ConfirmPassword
        {
            get => _confirmPassword;
            set
            {
                if (Equals(_confirmPassword, value))
                {
                    return;
                }
                _confirmPassword = value;
                OnPropertyChanged(nameof(IsFormValid));
                OnPropertyChanged(nameof(OnSaveTapped));
                OnPropertyChanged(nameof(ConfirmPassword));
            }
        }

        /// <summary>
        /// There are two modes. If neither password field has been touched, only a valid Email and
        /// a valid, modified CurrentPassword are needed, which allows an email-only change. Once
        /// either password field is touched, all four fields must be valid, and all but Email must
        /// also be modified. For example, typing one character into NewPassword blocks Save until
        /// ConfirmPassword is filled in and matches.
        /// </summary>
        public bool IsFormValid
        {
            get
            {
                if (NewPassword.IsModified || ConfirmPassword.IsModified)
                {
                    return
                      Email.IsValid &&
                      CurrentPassword.IsValid && CurrentPassword.IsModified &&
                      NewPassword.IsValid && NewPassword.IsModified &&
                      ConfirmPassword.IsValid && ConfirmPassword.IsModified;
                }
                else
                {
                    return
                     Email.IsValid &&
                     CurrentPassword.IsValid && CurrentPassword.IsModified;
                }
            }
        }

        /// <summary>
        /// CanExecute is IsFormValid. Because a new Command is built on each read,
        /// OnControlValidated raises this name so the bound button picks up a current instance.
        /// </summary>
        public Command OnSaveTapped => new Command(async () => await SaveChanges(), () => IsFormValid);
        /// <summary>
        /// The command parameter is ignored, and any tap simply flips the expanded state.
        /// </summary>
        public Command ShowMoreInfoTapped => new Command(item =>
        {
            try
            {
                ShowMoreInfoExpanded = !ShowMoreInfoExpanded;
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource("MyProfileChangeEmailPasswordViewModel", "ShowMoreInfoTapped"), true, null, null, true);
            }
        });

        #endregion

        /// <summary>
        /// Every label property below is derived from this flag, so each one is re-raised when it
        /// changes.
        /// </summary>
        bool _cCFlag;
        public bool CCFlag
        {
            get { return _cCFlag; }
            set
            {
                if (_cCFlag == value) { return; }
                _cCFlag = value;
                OnPropertyChanged(nameof(Title));
                OnPropertyChanged(nameof(EmailId));
                OnPropertyChanged(nameof(ButtonText));
                OnPropertyChanged(nameof(isEmail));
                OnPropertyChanged(nameof(CCFlag));
            }
        }
        public string Title
        {
            get
            {
                return CCFlag ? StringResources.ManagePassword : StringResources.ChangePWTitle;
            }
        }
        public string EmailId
        {
            get
            {
                return CCFlag ? StringResources.LoginID : StringResources.LoginPageEmailAddress;
            }
        }
        public string ButtonText
        {
            get
            {
                return CCFlag ? StringResources.ChangePassword : StringResources.ChangePWTitle;
            }
        }
        /// <summary>
        /// Always the inverse of CCFlag.
        /// </summary>
        public bool isEmail
        {
            get
            {
                return !CCFlag;
            }
        }
        #region Methods
        /// <summary>
        /// The password sent is the new one only when it was modified and is valid; otherwise it is
        /// the current password. So an email-only change sends Email plus CurrentPassword.Value. On
        /// success the cache is updated and the page goes back. On failure an alert is shown and
        /// the page stays.
        /// </summary>
        private async System.Threading.Tasks.Task SaveChanges()
        {
            try
            {
                if (await DialogService.ShowMessage(StringResources.ConfirmSaveInfo, StringResources.DialogYes, StringResources.DialogNo))
                {
                    var model = new ChangeLoginCriteriaModel
                    {
                        Email = Email.Value,
                        Password = (NewPassword.IsModified && NewPassword.IsValid) ? NewPassword.Value : CurrentPassword.Value,
                    };

                    var result = await _profileService.UpdateLoginCredentials(model);
                    if (result)
                    {
                        await DialogService.ShowNotification(StringResources.SuccesSaveInfo, StringResources.DialogOKButton);
                        // The cached DTO is read, changed, and assigned back to AppCache so that
                        // later verifications use the new email and password.
                        var parameters = AppCache.CurrentUserVerificationDTO;
                        parameters.EmailAddress = Email.Value;
                        // The cached password is stored encrypted, because VerifyCurrentPassword
                        // reads it back through EncryptionService.Decrypt.
                        parameters.Password = EncryptionService.Encrypt(model.Password);
                        AppCache.CurrentUserVerificationDTO = parameters;

                        await NavigationService.GoBackAsync();
                    }
                    else
                    {
                        await DialogService.ShowNotification(StringResources.Alert, StringResources.ChangesNotSaved, StringResources.DialogOKButton);
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource("MyProfileChangeEmailPasswordViewModel", "SaveChanges"), true, null, null, true);
            }
        }

        /// <summary>
        /// The confirmation is revalidated only if the user has already edited it, so an untouched
        /// field does not show a mismatch error early. Form validity is recomputed afterwards
        /// either way.
        /// </summary>
        private void OnNewPasswordValidated(EventArgs eventargs)
        {
            if (ConfirmPassword.IsModified)
            {
                ConfirmPassword.Validate();
            }

            OnControlValidated(eventargs);
        }

        /// <summary>
        /// Shared by all four fields: after any validation, this re-raises IsFormValid and
        /// OnSaveTapped so Save's enabled state is refreshed.
        /// </summary>
        private void OnControlValidated(EventArgs eventargs)
        {
            RaisePropertyChanged(() => IsFormValid);
            RaisePropertyChanged(() => OnSaveTapped);
        }

        /// <summary>
        /// An empty entry returns true, which leaves emptiness to RequiredStringValidationRule.
        /// Otherwise the entry is compared ordinally and case-sensitively with the decrypted cached
        /// password. If decryption throws, the exception is handled and the check fails.
        /// </summary>
        private bool VerifyCurrentPassword()
        {
            try
            {
                if (!string.IsNullOrEmpty(CurrentPassword.Value))
                {
                    var existingPassword = EncryptionService.Decrypt(AppCache.CurrentUserVerificationDTO.Password);
                    return string.Equals(CurrentPassword.Value, existingPassword);
                }
                return true;
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource("MyProfileChangeEmailPasswordViewModel", "VerifyCurrentPassword"), true, null, null, true);
                return false;
            }
        }

        /// <summary>
        /// Ordinal comparison: both values null counts as a match, while "abc" and "ABC" do not
        /// match.
        /// </summary>
        private bool VerifyNewPassword()
        {
            try
            {
                return string.Equals(NewPassword.Value, ConfirmPassword.Value);
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource("MyProfileChangeEmailPasswordViewModel", "VerifyNewPassword"), true, null, null, true);
                return false;
            }
        }

        #endregion
    }
    /// <summary>
    /// Loads the user's interest groups into a list bound to the page and saves the whole list back
    /// in one call.
    /// </summary>
    public class MyProfileInterestGroupsViewModel : ViewModelBase
    {
        #region Services
        private readonly IProfileService _profileService;
        #endregion

        #region Constructor
        public MyProfileInterestGroupsViewModel(IProfileService profileService, IConfigService configService) : base(configService)
        {
            _profileService = profileService;
        }
        #endregion

        #region Bindings
        List<MyProfileInterestGroup> _interestGroups;
        public List<MyProfileInterestGroup> InterestGroups
        {
            get => _interestGroups;
            set
            {
                if (Equals(_interestGroups, value))
                {
                    return;
                }
                _interestGroups = value;
                OnPropertyChanged(nameof(InterestGroups));
            }
        }

        /// <summary>
        /// Has no CanExecute, so it is enabled at all times, including before the list has loaded.
        /// </summary>
        public Command OnSaveTapped => new Command(async () => await SaveInterestGroups());
        #endregion

        /// <summary>
        /// Reloads on every navigation, including a return from another page, so any unsaved edits
        /// are replaced by server data. The load is not awaited, so base.OnNavigatedTo runs before
        /// the list arrives.
        /// </summary>
        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            try
            {
                TaskWrapper.Run(async () =>
                {
                    // Each load assigns a new list instance, so the reference comparison in the
                    // setter always raises a change.
                    InterestGroups = await _profileService.GetInterestGroups();
                });
                base.OnNavigatedTo(parameters);
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource("MyProfileInterestGroupsViewModel", "OnNavigatedTo"), true, null, null, true);
            }
        }

        #region Methods
        /// <summary>
        /// The whole InterestGroups list is sent in one call. If the service returns false, no
        /// notice is shown and the page stays open.
        /// </summary>
        private async System.Threading.Tasks.Task SaveInterestGroups()
        {
            try
            {
                if (await DialogService.ShowMessage(StringResources.ConfirmSaveInterestGrps, StringResources.DialogYes, StringResources.DialogNo))
                {
                    if (await _profileService.UpdateInterestGroups(InterestGroups))
                    {
                        await DialogService.ShowNotification(StringResources.InterestGrpsSaved, StringResources.DialogOKButton);
                        var navParams = new NavigationParameters();
                        navParams.Add("GoBackToAccRequestPage", true);
                        await NavigationService.GoBackAsync(navParams);
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource("MyProfileInterestGroupsViewModel", "SaveInterestGroups"), true, null, null, true);
            }
        }
        #endregion
    }
}
