/*
 * Edits the membership-list opt-in/opt-out choice, together with an email, two address lines, a
 * signature and a date. OnNavigatedTo loads the saved details and the user profile in a background
 * task, and InitializeValues then copies them into the bindable properties. Four ValidatableObject
 * fields hold the text inputs; their OnValidated events refresh IsSubmitEnabled and SaveTapped, so
 * the save command's can-execute follows GetIsFormValid. SaveItems posts a request built from the
 * current values and goes back on success. Back navigation runs Cancel, which asks for
 * confirmation when the fields differ from what was loaded.
 */
using SelviRo.Core;
using SelviRo.Core.Localization;
using SelviRo.Core.Models;
using SelviRo.Core.Utility;
using SelviRo.Core.Validation;
using SelviRo.Core.ViewModels;
using SelviRo.Config.Services;
using SelviRo.Profile.Models;
using SelviRo.Profile.Services;
using Prism.Navigation;
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace SelviRo.Profile.ViewModels
{
    public class MyProfileMembershipListOptOutViewModel : ViewModelBase
    {
        private readonly IProfileService _profileService;

        /// <summary>
        /// These flags form a pair: once either setter turns its own flag on, the other flag is
        /// off.
        /// </summary>
        private bool _optIn;
        private bool _optOut;

        /// <summary>
        /// Loaded profile, used only for the default signature text; it stays null until the
        /// navigation task has fetched it.
        /// </summary>
        private Core.Models.MyProfile _myProfile;
        private MembershipListOptoutModel _membershipListOptDetails;
        private MembershipListOptoutDetailsRequestModel _membershipListOptDetailsRequest;
        private MembershipOptOutDetailsResponseModel _membershipOptOutSaveResponse;
        /// <summary>
        /// The four inputs are created here so that InitializeViewModel, which runs from the
        /// constructor, can attach rules to them before navigation fills in values.
        /// </summary>
        private ValidatableObject<string> _validatableAddress1 = new ValidatableObject<string>();
        private ValidatableObject<string> _validatableAddress2 = new ValidatableObject<string>();
        private ValidatableObject<string> _validatableSignature = new ValidatableObject<string>();
        private ValidatableObject<string> _validatableEmailAddress = new ValidatableObject<string>();
        /// <summary>
        /// Starts true; the pairing branch in the OptIn/OptOut setters switches it off and turns
        /// IsSignatureEditable on.
        /// </summary>
        private bool _isSignatureNonEditablevisible = true;
        private bool _isSignatureEditable;
        private string _membershipOptDate;
        /// <summary>
        /// Holds the signature exactly as loaded, so InitializeValues can choose between the saved
        /// signature and the profile's full name.
        /// </summary>
        private string _tempsignature;

        public MyProfileMembershipListOptOutViewModel(IProfileService profileService, IConfigService configService) : base(configService)
        {
            _profileService = profileService;
            InitializeViewModel();
        }

        public Core.Models.MyProfile MyProfile
        {
            get { return _myProfile; }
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

        public MembershipListOptoutModel MembershipListOptDetails
        {
            get { return _membershipListOptDetails; }
            set
            {
                if (Equals(_membershipListOptDetails, value))
                {
                    return;
                }
                _membershipListOptDetails = value;
                OnPropertyChanged(nameof(MembershipListOptDetails));
            }
        }

        public MembershipListOptoutDetailsRequestModel MembershipListOptDetailsRequest
        {
            get { return _membershipListOptDetailsRequest; }
            set
            {
                if (Equals(_membershipListOptDetailsRequest, value))
                {
                    return;
                }
                _membershipListOptDetailsRequest = value;
                OnPropertyChanged(nameof(MembershipListOptDetailsRequest));
            }
        }

        public MembershipOptOutDetailsResponseModel MembershipOptOutSaveResponse
        {
            get { return _membershipOptOutSaveResponse; }
            set
            {
                if (Equals(_membershipOptOutSaveResponse, value))
                {
                    return;
                }
                _membershipOptOutSaveResponse = value;
                OnPropertyChanged(nameof(MembershipOptOutSaveResponse));
            }
        }

        public ValidatableObject<string> ValidatableAddress1
        {
            get => _validatableAddress1;
            set
            {
                if (Equals(_validatableAddress1, value))
                {
                    return;
                }

                _validatableAddress1 = value;
                // Replacing the whole ValidatableObject notifies IsFormValid, IsSubmitEnabled and
                // SaveTapped so bindings re-evaluate the save command. Edits to the value inside
                // the object reach them through OnEntryValidated instead.
                OnPropertyChanged(nameof(IsFormValid));
                OnPropertyChanged(nameof(IsSubmitEnabled));
                OnPropertyChanged(nameof(SaveTapped));
                OnPropertyChanged(nameof(ValidatableAddress1));
            }
        }

        public ValidatableObject<string> ValidatableAddress2
        {
            get => _validatableAddress2;
            set
            {
                if (Equals(_validatableAddress2, value))
                {
                    return;
                }

                _validatableAddress2 = value;
                OnPropertyChanged(nameof(IsFormValid));
                OnPropertyChanged(nameof(IsSubmitEnabled));
                OnPropertyChanged(nameof(SaveTapped));
                OnPropertyChanged(nameof(ValidatableAddress2));
            }
        }

        public ValidatableObject<string> ValidatableSignature
        {
            get => _validatableSignature;
            set
            {
                if (Equals(_validatableSignature, value))
                {
                    return;
                }

                _validatableSignature = value;

                OnPropertyChanged(nameof(IsFormValid));
                OnPropertyChanged(nameof(IsSubmitEnabled));
                OnPropertyChanged(nameof(SaveTapped));
                OnPropertyChanged(nameof(ValidatableSignature));
            }
        }

        public ValidatableObject<string> ValidatableEmailAddress
        {
            get => _validatableEmailAddress;
            set
            {
                if (Equals(_validatableEmailAddress, value))
                {
                    return;
                }

                _validatableEmailAddress = value;
                OnPropertyChanged(nameof(IsFormValid));
                OnPropertyChanged(nameof(IsSubmitEnabled));
                OnPropertyChanged(nameof(SaveTapped));
                OnPropertyChanged(nameof(ValidatableEmailAddress));
            }
        }

        public bool IsSignatureNonEditablevisible
        {
            get => _isSignatureNonEditablevisible;
            set
            {
                if (_isSignatureNonEditablevisible == value)
                {
                    return;
                }

                _isSignatureNonEditablevisible = value;
                OnPropertyChanged(nameof(IsSignatureNonEditablevisible));
            }
        }

        public bool IsSignatureEditable
        {
            get => _isSignatureEditable;
            set
            {
                if (_isSignatureEditable == value)
                {
                    return;
                }

                _isSignatureEditable = value;
                OnPropertyChanged(nameof(IsSignatureEditable));
            }
        }

        public bool OptIn
        {
            get => _optIn;
            set
            {
                if (_optIn == value)
                {
                    return;
                }

                // OptIn and OptOut act as a pair. Turning one on while the other is on turns the
                // other off. It also stamps today's date in month/day/year format, switches to the
                // editable signature and refills it with the profile's full name once MyProfile
                // is loaded.
                _optIn = value;
                // Notifying OptInTapped hands bindings a fresh Command instance.
                OnPropertyChanged(nameof(OptInTapped));
                if (_optIn && OptOut)
                {
                    // Setting OptOut to false re-enters the OptOut setter. There _optOut is
                    // already false, so its pairing branch is skipped and the recursion stops
                    // after one level.
                    OptOut = false;
                    MembershipOptDate = DateTime.Now.ToString("MM/dd/yyyy"); //UGLY HACK - BOUND PROPERTIES MATTER
                    IsSignatureNonEditablevisible = false;
                    IsSignatureEditable = true;
                    // Without a loaded MyProfile, the signature keeps its current value.
                    if (MyProfile != null)
                        ValidatableSignature.Value = MyProfile.FirstName + " " + MyProfile.LastName;
                    RaisePropertyChanged(nameof(OptOut));
                }
                RaisePropertyChanged(nameof(OptIn));
            }
        }

        public bool OptOut
        {
            get => _optOut;
            set
            {
                if (_optOut == value)
                {
                    return;
                }

                _optOut = value;
                OnPropertyChanged(nameof(OptOutTapped));
                // This mirrors the OptIn setter, with the same pairing steps and the roles
                // swapped.
                if (_optOut && OptIn)
                {
                    OptIn = false;
                    MembershipOptDate = DateTime.Now.ToString("MM/dd/yyyy"); //UGLY HACK - BOUND PROPERTIES MATTER
                    IsSignatureNonEditablevisible = false;
                    IsSignatureEditable = true;
                    if (MyProfile != null)
                        ValidatableSignature.Value = MyProfile.FirstName + " " + MyProfile.LastName;
                    RaisePropertyChanged(nameof(OptIn));
                }
                RaisePropertyChanged(nameof(OptOut));
            }
        }

        /// <summary>
        /// Each tap toggles its flag through the setter. Tapping the unchecked option while the
        /// other is checked moves the choice over; tapping the checked option clears it and leaves
        /// neither on.
        /// </summary>
        public ICommand OptInTapped => new Command(() => OptIn = !OptIn);

        public ICommand OptOutTapped => new Command(() => OptOut = !OptOut);

        public string MembershipOptDate
        {
            get => _membershipOptDate;
            set
            {
                if (string.Equals(_membershipOptDate, value, StringComparison.Ordinal))
                {
                    return;
                }
                _membershipOptDate = value;

                OnPropertyChanged(nameof(MembershipOptDate));
            }
        }

        public string tempsignature
        {
            get => _tempsignature;
            set
            {
                if (string.Equals(_tempsignature, value, StringComparison.Ordinal))
                {
                    return;
                }
                _tempsignature = value;

                OnPropertyChanged(nameof(tempsignature));
            }
        }

        /// <summary>
        /// This is only an alias for IsFormValid, and it is what SaveTapped's can-execute delegate
        /// checks.
        /// </summary>
        public bool IsSubmitEnabled
        {
            get => IsFormValid;
        }

        /// <summary>
        /// Recomputed on every read; no value is cached.
        /// </summary>
        bool IsFormValid
        {
            get => GetIsFormValid();
        }

   

        public ICommand SaveTapped
        {
            get
            {
                // A new Command is built on every read, so raising SaveTapped makes bindings pick
                // up a command whose can-execute reads IsSubmitEnabled at that moment.
                return new Command(async () =>
                {
                    await SaveItems();
                }, () => IsSubmitEnabled);
            }
        }

        void InitializeViewModel()
        {
            // RemoveAll first strips any RequiredStringValidationRule already present, so after
            // the Adds below each field holds exactly one. The email field also gets an
            // EmailValidationRule.
            ValidatableEmailAddress.Validations.RemoveAll(rule => rule is RequiredStringValidationRule);

            ValidatableAddress1.Validations.RemoveAll(rule => rule is RequiredStringValidationRule);

            ValidatableAddress2.Validations.RemoveAll(rule => rule is RequiredStringValidationRule);

            ValidatableSignature.Validations.RemoveAll(rule => rule is RequiredStringValidationRule);

            ValidatableEmailAddress.Validations.Add(new EmailValidationRule());
            ValidatableEmailAddress.Validations.Add(new RequiredStringValidationRule());
            // All four fields share OnEntryValidated, so validating any one of them re-checks the
            // whole form.
            ValidatableEmailAddress.OnValidated += OnEntryValidated;

            ValidatableAddress1.Validations.Add(new RequiredStringValidationRule());
            ValidatableAddress1.OnValidated += OnEntryValidated;

            ValidatableAddress2.Validations.Add(new RequiredStringValidationRule());
            ValidatableAddress2.OnValidated += OnEntryValidated;

            ValidatableSignature.Validations.Add(new RequiredStringValidationRule());
            ValidatableSignature.OnValidated += OnEntryValidated;
        }

        protected virtual void OnEntryValidated(EventArgs eventArgs)
        {
            try
            {
                // SaveTapped is raised together with IsSubmitEnabled so that the command and its
                // can-execute are rebuilt from the new validity.
                RaisePropertyChanged(() => IsSubmitEnabled);
                RaisePropertyChanged(() => SaveTapped);
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(MyProfileMembershipListOptOutViewModel), nameof(OnEntryValidated)));
            }
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            try
            {
                // The details load before the profile, and InitializeValues runs after both,
                // because it reads MyProfile when no signature was saved. The task is not awaited,
                // so base.OnNavigatedTo runs before the data arrives.
                TaskWrapper.Run(async () =>
                {
                    MembershipListOptDetails = await _profileService.GetMembershipOptoutDetails();
                    MyProfile = await _profileService.GetMyProfile();
                    InitializeValues();
                });

                base.OnNavigatedTo(parameters);
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(MyProfileMembershipListOptOutViewModel), nameof(OnNavigatedTo)));
            }
        }

        void InitializeValues()
        {
            // OptOut is assigned before OptIn. If both saved flags are true, OptOut becomes true
            // first; then OptIn=true turns OptOut off and stamps today's date and the full name.
            // The lines below overwrite the signature and date with the loaded values, so only the
            // flag change remains.
            OptOut = MembershipListOptDetails.numMembershipListOptOut;
            OptIn = MembershipListOptDetails.numMembershipListOptIn;
            ValidatableEmailAddress.Value = MembershipListOptDetails.txtMembershipListOptOutEmailAddress;
            ValidatableAddress1.Value = MembershipListOptDetails.txtMembershipListOptOutAddress1;
            ValidatableAddress2.Value = MembershipListOptDetails.txtMembershipListOptOutAddress2;
            tempsignature = MembershipListOptDetails.txtMembershipListOptOutSignature;
            // A saved signature is used as it is. When none is saved, the signature defaults to
            // FirstName, a space and LastName, which needs MyProfile to be loaded.
            if (!String.IsNullOrEmpty(tempsignature))
            {
                ValidatableSignature.Value = MembershipListOptDetails.txtMembershipListOptOutSignature; // change not to append first and last name
            }
            else
            {
                ValidatableSignature.Value = MyProfile.FirstName + " " + MyProfile.LastName;    
            }
            // A date never set on the details comes back as the default DateTime, which this
            // format renders as 01/01/0001; that case is replaced with today's date.
            MembershipOptDate = MembershipListOptDetails.dteMembershipListOptOutDate.ToString("MM/dd/yyyy");
            if (MembershipOptDate == "01/01/0001")
            {
                MembershipOptDate = DateTime.Now.ToString("MM/dd/yyyy");
            }
        }

        
        private bool GetBackButtonValidation()
        {
            // Returns true when the email, OptOut, both addresses and the signature all equal the
            // loaded details. OptIn and the date are not compared, and the strings are compared by
            // value with ==.
            if(
                ValidatableEmailAddress.Value == MembershipListOptDetails.txtMembershipListOptOutEmailAddress
                && OptOut == MembershipListOptDetails.numMembershipListOptOut
                && ValidatableAddress1.Value == MembershipListOptDetails.txtMembershipListOptOutAddress1
                && ValidatableAddress2.Value == MembershipListOptDetails.txtMembershipListOptOutAddress2
                && ValidatableSignature.Value == MembershipListOptDetails.txtMembershipListOptOutSignature
               )
            {
                return true;
            }
            else {
                return false;
            }
        }

        public override async Task<bool> GoBackButtonPressed()
        {
            // Returns Cancel's result, which is false on every path, even after GoBackAsync has
            // run.
            return await this.Cancel();
        }

        public override bool SkipBaseGoBack()
        {
            return true;
        }

        async Task<bool> Cancel()
        {
            try
            {
                // While the details are still null the change check is skipped and the page goes
                // back directly. When there are changes, GoBackAsync runs only if the user answers
                // yes; otherwise the page stays.
                if (MembershipListOptDetails != null && !GetBackButtonValidation())
                {
                    if (await DialogService.ShowMessage(StringResources.TenantAlert, StringResources.ConfirmCancelProfileChanges, StringResources.DialogYes, StringResources.DialogNo, null))
                    {
                        await NavigationService.GoBackAsync();
                    }
                    return false;
                }
                else
                {
                    await NavigationService.GoBackAsync();
                    return false;
                }
               
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(MyProfileMembershipListOptOutViewModel), nameof(Cancel)));
                return false;
            }
        }
          

        async Task SaveItems()
        {
            // A fresh request is built on each save from the bound values. Of the two flags only
            // OptOut is copied, and the date is sent as the MM/dd/yyyy string held in
            // MembershipOptDate.
            MembershipListOptDetailsRequest = new MembershipListOptoutDetailsRequestModel();
            MembershipListOptDetailsRequest.numMembershipListOptOut = OptOut;
            MembershipListOptDetailsRequest.txtMembershipListOptOutAddress1 = ValidatableAddress1.Value;
            MembershipListOptDetailsRequest.txtMembershipListOptOutAddress2 = ValidatableAddress2.Value;
            MembershipListOptDetailsRequest.txtMembershipListOptOutEmailAddress = ValidatableEmailAddress.Value;
            MembershipListOptDetailsRequest.dteMembershipListOptOutDate = MembershipOptDate;
            MembershipListOptDetailsRequest.txtMembershipListOptOutSignature = ValidatableSignature.Value;

            // When the service returns false, a failure notice is shown and the page stays open
            // with the entered values.
            if (await _profileService.PostMembershipOptoutDetails(MembershipListOptDetailsRequest))
            {
                await DialogService.ShowNotification("Information has been saved.", StringResources.DialogOKButton, null);
				
                //go back to account request page after successful save
                await NavigationService.GoBackAsync(new NavigationParameters() { { "GoBackToAccRequestPage", true } });
            }
            else
            {
                await DialogService.ShowNotification("Something went wrong while saving correspondence information.", StringResources.DialogOKButton, null);
            }
        }

        private bool GetIsFormValid()
        {
            // Every field must report IsValid and also have a value that IsIt.NullOrEmpty does not
            // flag; a single failing field disables saving.
            return ValidatableEmailAddress.IsValid && !IsIt.NullOrEmpty(ValidatableEmailAddress.Value) &&
                 ValidatableAddress1.IsValid && !IsIt.NullOrEmpty(ValidatableAddress1.Value) &&
                 ValidatableAddress2.IsValid && !IsIt.NullOrEmpty(ValidatableAddress2.Value) &&
                 ValidatableSignature.IsValid && !IsIt.NullOrEmpty(ValidatableSignature.Value);
        }
    }
}
