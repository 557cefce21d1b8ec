/*
 * Backs the profile screen. On navigation it loads the user's profile from the profile service and
 * copies the names and phone numbers into validated fields. It also builds three address display
 * lines and asks the account and profile services whether to offer account switching and interest
 * groups. Each of the five validated fields reports to OnValidated, which re-raises IsFormValid
 * and the save command so the save button follows validation. Saving copies the field values back
 * into the MyProfile object that the display toggles also write to, then sends it in one update
 * call. Sub-page taps map an index to a page name, and account deletion confirms, calls the
 * account service, and then either signs out or warns.
 */
using Prism.Navigation;
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using AutoMapper;
using SelviRo.Config.Services;
using SelviRo.Core;
using SelviRo.Core.DTOs;
using SelviRo.Core.Enums;
using SelviRo.Core.Extensions;
using SelviRo.Core.Localization;
using SelviRo.Core.Models;
using SelviRo.Core.Services;
using SelviRo.Core.Templates;
using SelviRo.Core.Utility;
using SelviRo.Core.Validation;
using SelviRo.Core.ViewModels;
using SelviRo.Profile.Services;
using Prism.Common;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SelviRo.Profile.ViewModels
{
    public class MyProfileViewModel : ViewModelBase
    {
        /// <summary>
        /// These services are set once in the constructor. The profile service loads, saves and
        /// lists interest groups, the account service lists additional properties and deletes the
        /// account, and the user data service supplies the current user for the switch-account
        /// check.
        /// </summary>
        private readonly IAccountService _accountService;
        private readonly IProfileService _profileService;
        private readonly IUserDataService _userDataService;
        private string _formatAddress;
        private string _address1;
        private string _address2;
        private string _address3;
        /// <summary>
        /// Starts true so the unit line shows until a loaded profile turns out to have no unit
        /// number.
        /// </summary>
        private bool _unitFieldVisibility = true;
        private bool _isBillingVisible;
        private MyProfile _MyProfile;
        private AccountDeletionResposeModel _AccountDeleteResponse;
        private PhoneDetailResponseDTO _tenant = new PhoneDetailResponseDTO();
        /// <summary>
        /// The five editable fields start as empty objects so the constructor can attach rules and
        /// handlers to them before any profile is loaded.
        /// </summary>
        private ValidatableObject<string> _FirstName = new ValidatableObject<string>();
        private ValidatableObject<string> _LastName = new ValidatableObject<string>();
        private ValidatablePhoneNumber _MobilePhone = new ValidatablePhoneNumber();
        private ValidatablePhoneNumber _HomePhone = new ValidatablePhoneNumber();
        private ValidatablePhoneNumber _WorkPhone = new ValidatablePhoneNumber();
        private string _accountNumber;
        private bool _shouldShowSwitchAccount;
        private bool _showInterestGroups;
        private bool isCCFlag;

        #region constructor

        /// <summary>
        /// Wires validation: both names get a required-string rule, all three phones get a
        /// phone-number rule, and all five raise OnValidated after validating. Destroy removes
        /// these same handlers.
        /// </summary>
        public MyProfileViewModel(IProfileService profileService, IAccountService accountService,
            IUserDataService userDataService,IConfigService configService) :base(configService)
        {
            _profileService = profileService;
            _accountService = accountService;
            _userDataService = userDataService;

            // Uses the configured profile title when it has non-whitespace text, otherwise the
            // localized menu label. The null-conditional chain also falls back when the profile
            // config itself is missing.
            Title = string.IsNullOrWhiteSpace(ConfigService.ConfigDetails?.Profile?.Title)
                ? StringResources.MenuItemMyProfile
                : ConfigService.ConfigDetails.Profile.Title;


            // Reads the same config flag as EnableCandC, but stores it through a property that
            // also re-raises ManagePassword when the value changes.
            CCFlag = ConfigService.ConfigDetails.PropertyContactModule.WidgetAvailable;


            FirstName.Validations.Add(new RequiredStringValidationRule());
            FirstName.OnValidated += OnValidated;
            LastName.Validations.Add(new RequiredStringValidationRule());
            LastName.OnValidated    += OnValidated;
            WorkPhone.Validations.Add(new PhoneNumberValidationRule());
            WorkPhone.OnValidated   += OnValidated;
            HomePhone.Validations.Add(new PhoneNumberValidationRule());
            HomePhone.OnValidated   += OnValidated;
            MobilePhone.Validations.Add(new PhoneNumberValidationRule());
            MobilePhone.OnValidated += OnValidated;
        }
        #endregion

        #region Public Properties

        public string FormatAddress
        {
            get => this._formatAddress;
            set
            {
                // Like the other string properties here, the setter compares ordinally and returns
                // early on identical text, so assigning the same value raises no PropertyChanged.
                if (string.Equals(this._formatAddress, value, StringComparison.Ordinal))
                {
                    return;
                }

                this._formatAddress = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Builds a new read-only Address from the current MyProfile on every read, which is why
        /// the MyProfile setter raises a change for this property. With no profile loaded, every
        /// text field is null and StreetNumber is 0.
        /// </summary>
        public IAddress MyProfileAddress => new Address()
        {
            IsEditMode = true,
            IsReadOnly = true,
            StreetNumber = MyProfile?.StreetNumber ?? 0,
            Address1 = MyProfile?.StreetAddress,
            Address2 = MyProfile?.AdditionalAddress,
            Unit = MyProfile?.UnitNumber,
            City = MyProfile?.City,
            State = MyProfile?.State,
            Zip = MyProfile?.Zip

        };

        public string Address1
        {
            get => this._address1;
            set
            {
                if (string.Equals(this._address1, value, StringComparison.Ordinal))
                {
                    return;
                }

                this._address1 = value;
                this.OnPropertyChanged();
            }
        }

        public bool UnitFieldVisibility
        {
            get => this._unitFieldVisibility;
            set
            {
                // The boolean properties follow the same pattern: an equal value returns early
                // without raising PropertyChanged.
                if (this._unitFieldVisibility == value)
                {
                    return;
                }

                this._unitFieldVisibility = value;
                this.OnPropertyChanged();
            }
        }

        public string Address2
        {
            get => this._address2;
            set
            {
                if (string.Equals(this._address2, value, StringComparison.Ordinal))
                {
                    return;
                }

                this._address2 = value;
                this.OnPropertyChanged();
            }
        }

        public string Address3
        {
            get => this._address3;
            set
            {
                if (string.Equals(this._address3, value, StringComparison.Ordinal))
                {
                    return;
                }

                this._address3 = value;
                this.OnPropertyChanged();
            }
        }

        public bool IsBillingVisible
        {
            get => this._isBillingVisible;
            set
            {
                if (this._isBillingVisible == value)
                {
                    return;
                }

                this._isBillingVisible = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// AccountNumber is taken from the cached verification DTO before any service call. The
        /// profile load is posted to the main thread and yields at its awaits, so
        /// base.OnNavigatedTo can run before the profile arrives.
        /// </summary>
        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            AccountNumber = AppCache.CurrentUserVerificationDTO.AccountNumber;
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    // IsBusy stays true across all four service calls and is cleared in finally.
                    // This also happens when one call throws and the remaining steps are skipped.
                    IsBusy = true;
                    MyProfile = await _profileService.GetMyProfile();

                    // Billing shows only when the profile's billing parameter is positive and
                    // either C&C is off or this is not a tenant login. For example, parameter 1
                    // with C&C on and a tenant login gives false, while the same case with a
                    // non-tenant login gives true.
                    IsBillingVisible = MyProfile.WebProfileBillingInformationParameter > 0 && (!EnableCandC || !MyProfile.IsTenantLogin);

                    // Each field is assigned and then has IsModified cleared, so values that came
                    // from the server start out unmodified.
                    FirstName.Value = MyProfile.FirstName;
                    FirstName.IsModified = false;
                    LastName.Value = MyProfile.LastName;
                    LastName.IsModified = false;
                    WorkPhone.Value = MyProfile.WorkPhone;
                    WorkPhone.IsModified = false;
                    HomePhone.Value = MyProfile.HomePhone;
                    HomePhone.IsModified = false;
                    MobilePhone.Value = MyProfile.MobilePhone;
                    MobilePhone.IsModified = false;
           
                    FormatAddress = MyProfile.FullAddress;

                    // Joins number, street and any additional line. Number 12, street Oak St and
                    // additional Suite 4 give "12, Oak St,Suite 4"; without an additional line the
                    // result is "12, Oak St".
                    if (!IsIt.NullOrEmpty(MyProfile.AdditionalAddress))
                    {
                        Address1 = MyProfile.StreetNumber + ", " + MyProfile.StreetAddress + "," +
                                   MyProfile.AdditionalAddress;
                    }
                    else
                    {
                        Address1 = MyProfile.StreetNumber + ", " + MyProfile.StreetAddress;
                    }

                    // A unit number such as 5 becomes "Unit 5" on the second line. With no unit
                    // number the line is emptied and its field hidden.
                    if (!IsIt.NullOrEmpty(MyProfile.UnitNumber))
                    {
                        Address2 = "Unit " + MyProfile.UnitNumber;
                    }
                    else
                    {
                        UnitFieldVisibility = false;
                        Address2 = string.Empty;
                    }

                    // City, state and zip are always joined; Springfield, IL and 62701 give
                    // "Springfield, IL, 62701".
                    Address3 = MyProfile.City + ", " + MyProfile.State + ", " + MyProfile.Zip;

                    // Switching is offered when any additional property has an account number
                    // other than the current user's. With user A1, properties A1 and B2 give true,
                    // while only A1, or no properties, give false.
                    var user = this._userDataService.GetUser();
                    var additionalProperties = await this._accountService.GetAdditionalProperties();
                    ShouldShowSwitchAccount = additionalProperties.Any(p => p.AccountNumber != user.AccountNumber);
                    // The interest groups entry shows only when the service returns at least one
                    // group.
                    var interestGroups = await this._profileService.GetInterestGroups();
                    ShowInterestGroups = interestGroups.Any();
                }
                catch (Exception ex)
                {
                    // Any failing step goes to the shared exception handler, and properties set
                    // before the failure keep their new values.
                    ExceptionHandlingSvc.HandleException(ex,
                        ExceptionHandlingService.GetExceptionSource(nameof(MyProfileViewModel), nameof(OnNavigatedTo)));
                }
                finally
                {
                    IsBusy = false;
                }
            });
            base.OnNavigatedTo(parameters);
        }


        /// <summary>
        /// Detaches the five OnValidated handlers attached in the constructor, so the field objects
        /// no longer hold references back to this view model. The base class is then torn down.
        /// </summary>
        public override void Destroy()
        {
            try
            {
                FirstName.OnValidated -= OnValidated;
                LastName.OnValidated  -= OnValidated;
                WorkPhone.OnValidated -= OnValidated;
                HomePhone.OnValidated -= OnValidated;
                MobilePhone.OnValidated -= OnValidated;

                base.Destroy();
            }
            catch (Exception exe)
            {
                ExceptionHandlingSvc.HandleException(exe,
                    GetExceptionSource(nameof(MyProfileViewModel), nameof(Destroy)));
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// A different profile re-raises every property derived from it: the address and the four
        /// display flags. Those properties read MyProfile directly rather than keeping their own
        /// copies.
        /// </summary>
        public MyProfile MyProfile
        {
            get => _MyProfile;
            set
            {
                if (Equals(_MyProfile, value))
                    return;
                _MyProfile = value;
                RaisePropertyChanged(nameof(MyProfileAddress));
                RaisePropertyChanged(nameof(DisplayPhoneNumbers));
                RaisePropertyChanged(nameof(DisplayName));
                RaisePropertyChanged(nameof(DisplayAddress));
                RaisePropertyChanged(nameof(DisplayEmailAddress));
                RaisePropertyChanged(nameof(MyProfile));


            }
        }

        /// <summary>
        /// Holds the latest deletion result so DeleteAccount can read its flags after the service
        /// call.
        /// </summary>
        private AccountDeletionResposeModel AccountDeleteResponse
        {
            get => _AccountDeleteResponse;
            set
            {
                if (Equals(_AccountDeleteResponse, value))
                    return;
                _AccountDeleteResponse = value;
                RaisePropertyChanged(nameof(AccountDeleteResponse));
            }
        }

        public PhoneDetailResponseDTO Tenant
        {
            get => _tenant;
            set
            {
                if (Equals(_tenant, value))
                {
                    return;
                }

                _tenant = value;
                RaisePropertyChanged(nameof(Tenant));
            }
        }

        public ValidatableObject<string> FirstName
        {
            get => _FirstName;
            set
            {
                if (Equals(_FirstName, value))
                    return;
                _FirstName = value;
                // Replacing a whole field object re-raises IsFormValid and OnSaveAccountTapped, so
                // the save button is re-evaluated against the new object. The other four field
                // setters follow the same pattern.
                RaisePropertyChanged(nameof(IsFormValid));
                RaisePropertyChanged(nameof(OnSaveAccountTapped));
                RaisePropertyChanged(nameof(FirstName));
            }
        }

        public ValidatableObject<string> LastName
        {
            get => _LastName;
            set
            {
                if (Equals(_LastName, value))
                    return;
                _LastName = value;
                RaisePropertyChanged(nameof(IsFormValid));
                RaisePropertyChanged(nameof(OnSaveAccountTapped));
                RaisePropertyChanged(nameof(LastName));
            }
        }

        public ValidatablePhoneNumber MobilePhone
        {
            get => _MobilePhone;
            set
            {
                if (Equals(_MobilePhone, value))
                    return;
                _MobilePhone = value;
                RaisePropertyChanged(nameof(IsFormValid));
                RaisePropertyChanged(nameof(OnSaveAccountTapped));
                RaisePropertyChanged(nameof(MobilePhone));
            }
        }

        public ValidatablePhoneNumber HomePhone
        {
            get => _HomePhone;
            set
            {
                if (Equals(_HomePhone, value))
                    return;
                _HomePhone = value;
                RaisePropertyChanged(nameof(IsFormValid));
                RaisePropertyChanged(nameof(OnSaveAccountTapped));
                RaisePropertyChanged(nameof(HomePhone));
            }
        }

        public ValidatablePhoneNumber WorkPhone
        {
            get => _WorkPhone;
            set
            {
                if (Equals(_WorkPhone, value))
                    return;
                _WorkPhone = value;
                RaisePropertyChanged(nameof(IsFormValid));
                RaisePropertyChanged(nameof(OnSaveAccountTapped));
                RaisePropertyChanged(nameof(WorkPhone));
            }
        }

        /// <summary>
        /// These config-driven flags are read from ConfigDetails on every access rather than
        /// cached.
        /// </summary>
        public bool AllowNameChange => ConfigService.ConfigDetails.Profile.AllowHomeOwnerToUpdateName;

        public bool EnableMemerShipOnProfile => ConfigService.ConfigDetails.Profile.EnableMemberShipProfile;
        public bool EnableCandC => ConfigService.ConfigDetails.PropertyContactModule.WidgetAvailable;
       
        public string CommunicationPreferencesTitle
        {
            get
            {
                // The heading follows the C&C widget flag: "Communication Preferences" when it is
                // on, "Receive Correspondence" when it is off.
                if (!this.EnableCandC)
                {
                    return "Receive Correspondence";
                }
                return "Communication Preferences";

            }

        }

        public string AccountNumber
        {
            get => this._accountNumber;
            set
            {
                if (string.Equals(this._accountNumber, value, StringComparison.Ordinal))
                {
                    return;
                }

                this._accountNumber = value;
                this.OnPropertyChanged();
            }
        }

        public bool ShouldShowSwitchAccount
        {
            get => this._shouldShowSwitchAccount;
            set
            {
                if (this._shouldShowSwitchAccount == value)
                {
                    return;
                }

                this._shouldShowSwitchAccount = value;
                this.OnPropertyChanged();
            }
        }

        public bool ShowInterestGroups
        {
            get => this._showInterestGroups;
            // The protected setter means only this class and its subclasses can change the flag;
            // OnNavigatedTo sets it from the interest group count.
            protected set
            {
                if (this._showInterestGroups == value)
                {
                    return;
                }

                this._showInterestGroups = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// These visibility flags read and write MyProfile directly; they read as false while
        /// MyProfile is null. Changes are kept on the profile object and are sent to the server only by
        /// SaveAccount.
        /// </summary>
        public bool DisplayPhoneNumbers
        {
            get => MyProfile?.DisplayPhoneNumbers ?? false;
            set
            {
                // The comparison goes through the getter, so it checks the profile's current
                // value, and setting the same flag again raises nothing.
                if (DisplayPhoneNumbers == value)
                {
                    return;
                }

                MyProfile.DisplayPhoneNumbers = value;
                this.OnPropertyChanged();
            }
        }
        public bool DisplayName
        {
            get => MyProfile?.DisplayName ?? false;
            set
            {
                if (DisplayName == value)
                {
                    return;
                }

                MyProfile.DisplayName = value;
                this.OnPropertyChanged();
            }
        }
        public bool DisplayAddress
        {
            get => MyProfile?.DisplayAddress ?? false;
            set
            {
                if (DisplayAddress == value)
                {
                    return;
                }

                MyProfile.DisplayAddress = value;
                this.OnPropertyChanged();
            }
        }
        public bool DisplayEmailAddress
        {
            get => MyProfile?.DisplayEmailAddress ?? false;
            set
            {
                if (DisplayEmailAddress == value)
                {
                    return;
                }

                MyProfile.DisplayEmailAddress = value;
                this.OnPropertyChanged();
            }
        }
        public override HelpTextModule HelpTextModuleName => HelpTextModule.UpdateMyProfile;

        public bool IsFormValid
        {
            get
            {
                // True only when all five fields are valid. It is recomputed on every read, so
                // bindings refresh only through the change notifications from OnValidated and the
                // field setters.
                var isValid = FirstName.IsValid &&
                              LastName.IsValid &&
                              HomePhone.IsValid &&
                              MobilePhone.IsValid &&
                              WorkPhone.IsValid;
                return isValid;
            }
        }
        /// <summary>
        /// Changing CCFlag also re-raises ManagePassword, because that label is derived from it.
        /// </summary>
        public bool CCFlag { get => isCCFlag; set { if (isCCFlag == value) return; isCCFlag = value; OnPropertyChanged(nameof(ManagePassword)); OnPropertyChanged(nameof(CCFlag)); } }
        /// <summary>
        /// The password entry label shows the ManagePassword text when CCFlag is set, otherwise the
        /// change-password title.
        /// </summary>
        public string ManagePassword => CCFlag ? StringResources.ManagePassword : StringResources.ChangePWTitle;

        #endregion

        #region Commands

        /// <summary>
        /// Each read returns a new Command whose CanExecute asks IsFormValid. Raising a change for
        /// this property therefore makes bindings fetch a fresh command and re-check validity.
        /// </summary>
        public Command OnSaveAccountTapped => new Command(async () => { await SaveAccount(); }, () => IsFormValid);

        /// <summary>
        /// The tap parameter goes through Convert.ToInt32, so both a boxed int and a numeric string
        /// such as "2" work, and a null parameter becomes 0.
        /// </summary>
        public Command OnSubPageTapped => new Command(async (object index) => { await GoToSubPage(Convert.ToInt32(index)); });
        public Command OnDeleteTapped => new Command(async () => { await DeleteAccount(); });
        public Command OnAddAccountTapped => new Command(() =>
        {
            // Runs both the page-name lookup and the navigation on the main thread.
            MainThread.BeginInvokeOnMainThread(async () =>
            {       
                await this.NavigationService.NavigateAsync(await GetAddAccountPageName());
            });
        });

        #endregion
        #region Private Method
        /// <summary>
        /// Handles every field's OnValidated event by re-announcing form validity and the save
        /// command. This keeps the save button's enabled state in step with the latest validation.
        /// </summary>
        private void OnValidated(EventArgs eventArgs)
        {
            try
            {
                RaisePropertyChanged(() => IsFormValid);
                RaisePropertyChanged(() => OnSaveAccountTapped);
            }
            catch (Exception exe)
            {
                ExceptionHandlingSvc.HandleException(exe,
                    GetExceptionSource(nameof(MyProfileViewModel), nameof(OnValidated)));
            }
        }

        private async Task GoToSubPage(int pageIndex)
        {
            try
            {
                IsBusy = true;
                var pageName = string.Empty;
                // Casts the index to ProfileSubPages and maps it to a page name. An index with no
                // matching case leaves the name empty, so nothing is navigated and only IsBusy
                // toggles.
                switch ((ProfileSubPages)pageIndex)
                {
                    case ProfileSubPages.TenantLogins:
                        pageName = "MyProfileTenantLoginsPage";
                        break;
                    case ProfileSubPages.InterestGroups:
                        pageName = "MyProfileInterestGroupsPage";
                        break;
                    case ProfileSubPages.BillingInformation:
                        pageName = "MyProfileBillingInformationPage";
                        break;
                    case ProfileSubPages.Notifications:
                        pageName = "MyProfileNotificationsPage";
                        break;
                    case ProfileSubPages.ChangePassword:
                        pageName = "MyProfileChangeEmailPasswordPage";
                        break;
                    case ProfileSubPages.CommunicationPreferences:
                        pageName = "CommunicationPreferencesPage";
                        break;
                    case ProfileSubPages.ARCEmailNotifications:
                        pageName = "MyProfileARCEmailNotificationsPage";
                        break;
                    case ProfileSubPages.MembershipPage:
                        pageName = "MyProfileMembershipListOptOutPage";
                        break;
                    case ProfileSubPages.ManageEmailPage:
                        pageName = "MyProfileManageEmailPage";
                        break;
                    case ProfileSubPages.PropertyAddressPage:
                        pageName = "PropertyAddressesPage";
                        break;

                }

                if (!string.IsNullOrEmpty(pageName))
                {
                    // Each sub-page receives the current MyProfile under the key "MyProfile".
                    NavigationParameters parameters = new NavigationParameters
                    {
                        { "MyProfile", MyProfile }
                    };
                    await NavigationService.NavigateAsync(pageName, parameters);
                }
            }
            catch (Exception exe)
            {
                // IsBusy is cleared here and again in finally, with the same outcome either way.
                IsBusy = false;
                ExceptionHandlingSvc.HandleException(exe, GetExceptionSource(nameof(MyProfileViewModel), nameof(GoToSubPage)));
            }
            finally
            {
                IsBusy = false;
            }

        }
        /// <summary>
        /// Asks for confirmation first, and on No nothing changes. On Yes the five field values are
        /// written into MyProfile before UpdateProfile, so the same call also carries any display
        /// flag changes.
        /// </summary>
        private async Task SaveAccount()
        {
            try
            {
                var apiResponse = await DialogService.ShowMessage(StringResources.ConfirmSaveProfile,
                    StringResources.DialogYes, StringResources.DialogNo);
                if (apiResponse)
                {
                    MyProfile.FirstName = FirstName.Value;
                    MyProfile.LastName = LastName.Value;
                    MyProfile.HomePhone = HomePhone.Value;
                    MyProfile.WorkPhone = WorkPhone.Value;
                    MyProfile.MobilePhone = MobilePhone.Value;

                    // The boolean result picks the success or failure notification. MyProfile
                    // keeps the edited values either way, and an exception goes to the handler
                    // with no notification shown.
                    bool profileUpdateResponse = await _profileService.UpdateProfile(MyProfile);
                    if (profileUpdateResponse)
                    {
                        await DialogService.ShowNotification(StringResources.SaveProfileSuccessful, StringResources.DialogOKButton);
                    }
                    else
                    {
                        await DialogService.ShowNotification(StringResources.SaveProfileUnSuccessful, StringResources.DialogOKButton);
                    }
                }
                
            }
            catch (Exception exe)
            {
                ExceptionHandlingSvc.HandleException(exe, GetExceptionSource(nameof(MyProfileViewModel), nameof(SaveAccount)));
            }
        }
        /// <summary>
        /// Confirms with a fixed warning, then calls the account service and branches on the
        /// response: deleted, blocked by a recurring payment, or any other failure.
        /// </summary>
        private async Task DeleteAccount()
        {
            try
            {
                var apiResponse = await DialogService.ShowMessage("Are you sure you would like to delete your account? This action is permanent and cannot be undone. You will be immediately logged out if you choose to proceed. If your account is linked to multiple properties, only the current property will be deleted from your account.",
                    StringResources.DialogYes, StringResources.DialogNo);
                if (apiResponse)
                {
                    AccountDeleteResponse = await _accountService.DeleteCurrentAccount();
                    if (AccountDeleteResponse.UserDeleted)
                    {
                        await DialogService.ShowNotification("Account Deletion","User account has been deleted. ", StringResources.DialogOKButton);
                        // Only a successful deletion signs out, as the menu's Logout does; the
                        // other outcomes keep the user on this page.
                        AppCache.MenuItems = null;
                        // The path begins with "/", which Prism treats as absolute navigation that
                        // resets the navigation stack. The target is the auth page when
                        // AppConfig.IsFranchise is set and the login page otherwise, with
                        // LoggedOutFromApp passed as true.
                        await NavigationService.NavigateAsync($"/../{(AppConfig.IsFranchise ? PageNameConstants.NAMEOF_AUTH_PAGE : PageNameConstants.NAMEOF_LOGIN_PAGE)}",
                            new NavigationParameters { { "LoggedOutFromApp", true } });
                    }
                    else
                    {
                        // The recurring-payment case is checked before the generic message, and
                        // its return ensures only one warning is shown.
                        if (AccountDeleteResponse.RecurringPaymentFound)
                        {
                            await DialogService.ShowNotification("Warning",
                                "Your account cannot be deleted because it has an active recurring payment. Please delete all recurring payments first before deleting your account.", StringResources.DialogOKButton);
                            return;
                        }
                        await DialogService.ShowNotification("Warning",
                            "Something went wrong ", StringResources.DialogOKButton);
                    }
                }
            }
            catch (Exception exe)
            {
                ExceptionHandlingSvc.HandleException(exe, GetExceptionSource(nameof(MyProfileViewModel), nameof(DeleteAccount)));
            }
        }

        #endregion
    }



}
