/*
 * Runs a registration form. On first navigation it loads server options, association categories
 * and states from the registration service, adjusts field validation to those options, and
 * subscribes to each field's validation event. Every setter that can affect validity raises
 * notifications for IsFormValid and for OnSubmitTapped, whose CanExecute is IsFormValid, so the
 * submit button follows the form state. Choosing tenant or homeowner runs an account lookup that
 * copies the server's record into the fields. Submit maps the fields into a
 * RegistrationFormDetailsModel and opens a confirmation page when the service reports the user
 * registered. Destroy removes the validation subscriptions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using SelviRo.Common.Models.Registration;
using SelviRo.Common.Services.Registration;
using SelviRo.Config.Models;
using SelviRo.Config.Services;
using SelviRo.Core.DTOs;
using SelviRo.Core.Enums;
using SelviRo.Core.Extensions;
using SelviRo.Core.Localization;
using SelviRo.Core.Models;
using SelviRo.Core.Utility;
using SelviRo.Core.Validation;
using SelviRo.Core.ViewModels;
using Prism.Navigation;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SelviRo.Common.ViewModels.Registration
{
    /// <summary>
    /// Holds state shared across its members. The ValidatableObject fields hold user input.
    /// DynamicOptions holds server switches read by validation, by the tenant/homeowner getters and
    /// by GetModel. Three pairs of booleans (tenant/homeowner, opt in/out, mail/email) are kept
    /// mutually exclusive by their setters.
    /// </summary>
    public class RegistrationViewModel : ViewModelBase, IRegistrationNewUIViewModel
    {
        #region Private Properties
        /// <summary>
        /// Supplies options, states, auto-match lookups and the final registration call. It is set
        /// once in the constructor.
        /// </summary>
        private readonly IRegistrationService _service;
        #endregion

        public RegistrationViewModel(IRegistrationService service, IConfigService configService)
           : base(configService)
        {
            _service = service;

        }

        #region Public Methods

        /// <summary>
        /// Loads data only when the page is freshly pushed (NavigationMode.New), so returning to it
        /// from another page keeps what the user already entered. The load is posted through
        /// MainThread.BeginInvokeOnMainThread, so the setters and their change notifications run on
        /// the UI thread. base.OnNavigatedTo does not wait for the service calls to finish.
        /// </summary>
        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            try
            {
                if (parameters.GetNavigationMode() == NavigationMode.New)
                {
                    MainThread.BeginInvokeOnMainThread(async () =>
                    {
                        // The lambda is async void, so this inner try is what routes service
                        // failures to the exception handler. The outer try cannot observe
                        // exceptions raised after the first await.
                        try
                        {
                        // This must come first: the category list, the visibility flag, the
                        // correspondence defaults and InitializeValidatableObjects all read
                        // DynamicOptions.
                        DynamicOptions = await _service.GetDynamicRegistrationOptions();

                        // Projects the option DTOs into AssociationModel items for the picker.
                        // Validation requires SelectedCategory only when
                        // DynamicOptions.WebShowAssociationList is true.
                        Categories = DynamicOptions.LstAssociation.Select(dto => new AssociationModel
                        {
                            AssociationID = dto.AssociationID,
                            Name = dto.Name,
                            Code = dto.Code
                        }).ToList();

                        // Assigning States re-raises SelectedState, because the selection is
                        // stored only as an index into this list.
                        States = await _service.GetStates();
                        // Must be set before InitializeValidatableObjects, which subscribes the
                        // four opt-out fields only when this flag is true and which decides
                        // whether the opt-out date is stamped.
                        IsMembershipOptOutVisible = DynamicOptions.EnableMemberShipDuringRegistration;
                        // Exactly one correspondence channel starts selected: a true option picks
                        // email and a false option picks mail. For example, with false the email
                        // assignment hits its guard and returns, then mail becomes true while
                        // email stays false.
                        ReceiveCorrespondenceByEmail = DynamicOptions.WebDefaultCorrespondenceParameter;
                        ReceiveCorrespondenceByMail = !DynamicOptions.WebDefaultCorrespondenceParameter;

                        // Runs last because it reads DynamicOptions and IsMembershipOptOutVisible,
                        // and because it captures TenantInitialValue, the baseline that GetIsClean
                        // compares against.
                        InitializeValidatableObjects();
                        }
                        catch (Exception ex)
                        {
                            ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(RegistrationViewModel), "OnNavigatedTo"));
                        }
                    });
                }
                // Reached for every navigation mode, so base handling still runs when no reload
                // happens.
                base.OnNavigatedTo(parameters);
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(RegistrationViewModel), "OnNavigatedTo"));
            }
        }
        /// <summary>
        /// Selects the registration help text module for the base view model.
        /// </summary>
        public override HelpTextModule HelpTextModuleName => HelpTextModule.Registration;

        /// <summary>
        /// Starts an account lookup through the AutoMatch command whenever a notification for
        /// IsTenant or IsHomeOwner passes through here, before the base class publishes it.
        /// OnAutoMatch itself does nothing unless exactly one of the two is true and both lookup
        /// fields are filled.
        /// </summary>
        protected override void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            if (args.PropertyName == nameof(IsTenant)
                || args.PropertyName == nameof(IsHomeOwner))
            {
                AutoMatch?.Execute(null);
            }
            base.OnPropertyChanged(args);
        }

        /// <summary>
        /// Undoes the OnValidated subscriptions made in InitializeValidatableObjects, so the field
        /// objects stop calling back into this view model once the page is torn down.
        /// </summary>
        public override void Destroy()
        {
            AccountNumber.OnValidated -= OnEntryValidated;
            LastName.OnValidated -= OnEntryValidated;
            FirstName.OnValidated -= OnEntryValidated;
            Email.OnValidated -= OnEntryValidated;
            StreetNumber.OnValidated -= OnEntryValidated;
            StreetAddress.OnValidated -= OnEntryValidated;
            AdditionalAddress.OnValidated -= OnEntryValidated;
            City.OnValidated -= OnEntryValidated;
            ZipCode.OnValidated -= OnEntryValidated;
            UnitNumber.OnValidated -= OnEntryValidated;
            HomePhone.OnValidated -= OnEntryValidated;
            WorkPhone.OnValidated -= OnEntryValidated;
            MobilePhone.OnValidated -= OnEntryValidated;
            OptOutAddress1.OnValidated -= OnEntryValidated;
            OptOutAddress2.OnValidated -= OnEntryValidated;
            OptOutEmailAddress.OnValidated -= OnEntryValidated;
            OptOutSignature.OnValidated -= OnEntryValidated;
            if (IsMembershipOptOutVisible)
            {
                OptOutAddress1.OnValidated -= OnEntryValidated;
                OptOutAddress2.OnValidated -= OnEntryValidated;
                OptOutEmailAddress.OnValidated -= OnEntryValidated;
                OptOutSignature.OnValidated -= OnEntryValidated;
            }
            base.Destroy();

        }

        #endregion

        #region Commands

        /// <summary>
        /// Each command property builds a new Command on every read, and each one toggles its flag.
        /// The flag setters raise the command's name so bindings fetch a fresh instance.
        /// </summary>
        public ICommand DisplayNameTapped => new Command(() => DisplayName = !DisplayName);
        public ICommand DisplayAddressTapped => new Command(() => DisplayAddress = !DisplayAddress);
        public ICommand DisplayEmailAddressTapped => new Command(() => DisplayEmailAddress = !DisplayEmailAddress);
        public ICommand DisplayPhoneNumbersTapped => new Command(() => DisplayPhoneNumbers = !DisplayPhoneNumbers);
        public ICommand OptInTapped => new Command(() => OptIn = !OptIn);
        public ICommand OptOutTapped => new Command(() => OptOut = !OptOut);
        public ICommand HomeOwnerTapped => new Command(() => IsHomeOwner = !IsHomeOwner);
        public ICommand TenantTapped => new Command(() => IsTenant = !IsTenant);

        /// <summary>
        /// Awaits Cancel and discards its result, which is false on every path.
        /// </summary>
        public ICommand OnBackTapped => new Command(async () => await Cancel());

        /// <summary>
        /// Shows the registration help as a one-button notification, titled from a freshly created
        /// RegistrationConfig.
        /// </summary>
        public override ICommand OnHelpTapped => new Command(() =>
        {
            var registrationConfig = new RegistrationConfig();
            DialogService.ShowNotification(registrationConfig.Title, StringResources.Registration_HelpText, StringResources.DialogOKButton, null);
        });

        /// <summary>
        /// The command's CanExecute is IsFormValid, so a button bound to it is enabled only while
        /// the required fields, the state and (when shown) the category pass validation. IsBusy
        /// brackets the request. Any exception's message is shown in a dialog instead of going to
        /// the exception handler.
        /// </summary>
        public ICommand OnSubmitTapped => new Command(() =>
          MainThread.BeginInvokeOnMainThread(async () =>
          {
              try
              {
                  IsBusy = true;
                  // GetModel reads SelectedState.Name and ZipCode.Value directly, both of which a
                  // valid form has filled in.
                  var response = await _service.AddNewRegistration(GetModel());
                  // Only a response with Registered set leaves the page. Any other response keeps
                  // the user on the form without a message.
                  if (response.Registered) await NavigationService.NavigateAsync("RegistrationConfirmationPage");
              }
              catch (Exception e)
              {
                  await DialogService.ShowNotification(e.Message, StringResources.DialogOKButton, null);
              }
              finally
              {
                  // Cleared in finally so a failed request or navigation does not leave the busy
                  // indicator showing.
                  IsBusy = false;
              }
          }), () => IsFormValid);


        /// <summary>
        /// Re-created on each read and executed by OnPropertyChanged when the tenant/homeowner
        /// choice changes.
        /// </summary>
        public ICommand AutoMatch => new Command(async () => await OnAutoMatch());

        /// <summary>
        /// Looks up the account by number and last name and copies the returned details into the
        /// form. Only non-empty response values overwrite fields, so anything the server leaves
        /// blank keeps what the user typed. A response carrying exception or validation messages is
        /// dropped without feedback. Thrown failures go to the exception handler.
        /// </summary>
        private async Task OnAutoMatch()
        {
            try
            {
                // Proceeds only when exactly one of tenant and homeowner reads true (the two
                // differ) and both lookup keys are non-empty. With the tenant checkbox hidden,
                // IsHomeOwner reads true and IsTenant reads false, so this always passes as a
                // homeowner lookup.
                if (IsTenant != IsHomeOwner && LastName != null && AccountNumber != null
                                                              && !LastName.Value.IsNullOrEmpty()
                                                              && !AccountNumber.Value.IsNullOrEmpty())
                {
                    IsBusy = true;
                    // IsTenant tells the service which kind of record to match against the account
                    // number and last name.
                    var response = await _service.AutoMatchMethodForRegistration(AccountNumber.Value, LastName.Value, IsTenant);
                    if (response.ExceptionMessages.IsNullOrEmpty() && response.ValidationMessages.IsNullOrEmpty())
                    {
                        if (!string.IsNullOrWhiteSpace(response.AdditionalAddress))
                            AdditionalAddress.Value = response.AdditionalAddress;
                        if (!response.City.IsNullOrEmpty())
                            City.Value = response.City;
                        if (!response.EmailAddress.IsNullOrEmpty())
                        {
                            // The same address also seeds the opt-out email, which the stricter
                            // validation branch requires to be filled.
                            Email.Value = response.EmailAddress;
                            OptOutEmailAddress.Value = response.EmailAddress;
                        }
                        if (!response.FirstName.IsNullOrEmpty())
                            FirstName.Value = response.FirstName;
                        // SelectedState resolves by Id: the setter looks for the States entry
                        // whose Id equals the returned value. A value missing from the list clears
                        // the selection to null.
                        if (!response.State.IsNullOrEmpty())
                            SelectedState = new StateModel
                            {
                                Id = response.State,
                                Name = response.State
                            };
                        if (!response.StreetAddress.IsNullOrEmpty())
                            StreetAddress.Value = response.StreetAddress;
                        // Written only when the street number is positive, and converted to text
                        // for the entry field.
                        if (response.StreetNumber > 0)
                            StreetNumber.Value = response.StreetNumber.ToString();
                        if (!response.Zip.IsNullOrEmpty())
                            ZipCode.Value = response.Zip;

                        // Builds the opt-out mailing line from street number, street name and
                        // additional address. Each of the first three branches drops one missing
                        // part so no doubled space appears; for example, number 12, street "Main
                        // St" and no additional address gives "12 Main St". Every other
                        // combination falls through to joining all three with single spaces, so
                        // two missing parts leave extra spaces.
                        if (!response.StreetNumber.IsNullOrEmpty() && response.StreetAddress.IsNullOrEmpty() && !response.AdditionalAddress.IsNullOrEmpty()) OptOutAddress1.Value = response.StreetNumber + " " + response.AdditionalAddress;
                        else if (response.StreetNumber.IsNullOrEmpty() && !response.StreetAddress.IsNullOrEmpty() && !response.AdditionalAddress.IsNullOrEmpty()) OptOutAddress1.Value = response.StreetAddress + " " + response.AdditionalAddress;
                        else if (!response.StreetNumber.IsNullOrEmpty() && !response.StreetAddress.IsNullOrEmpty() && response.AdditionalAddress.IsNullOrEmpty()) OptOutAddress1.Value = response.StreetNumber + " " + response.StreetAddress;
                        else OptOutAddress1.Value = response.StreetNumber + " " + response.StreetAddress + " " + response.AdditionalAddress;

                        // Builds the second opt-out line from city, state and zip. For example,
                        // city "Springfield", state "IL" and an empty zip gives "Springfield IL".
                        // Combinations not caught by the earlier branches join all three with
                        // spaces.
                        if (!response.City.IsNullOrEmpty() && !response.State.IsNullOrEmpty() && response.Zip.IsNullOrEmpty()) OptOutAddress2.Value = response.City + " " + response.State;
                        else if (response.City.IsNullOrEmpty() && !response.State.IsNullOrEmpty() && response.Zip.IsNullOrEmpty()) OptOutAddress2.Value = response.State + " " + response.Zip;
                        else if (!response.City.IsNullOrEmpty() && response.State.IsNullOrEmpty() && !response.Zip.IsNullOrEmpty()) OptOutAddress2.Value = response.City + " " + response.Zip;
                        else OptOutAddress2.Value = response.City + " "+ response.State+ " "+ response.Zip;
                    }
                }
            }
            catch (Exception ex)
            {
                // Reports failures from the lookup call or from writing the returned values into
                // fields.
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(RegistrationViewModel), "OnAutoMatch"));
            }
            finally
            {
                // Runs even when the guard skipped the lookup and IsBusy was never set.
                IsBusy = false;
            }
        }

        #endregion

        #region Public Properties
        /// <summary>
        /// Server-driven switches for this form: which fields are mandatory, whether the tenant
        /// checkbox, association list and membership section apply, and the default correspondence
        /// channel. It is null until OnNavigatedTo loads it.
        /// </summary>
        private DynamicRegistrationOptionsResponseDTO _dynamicOptions;
        public DynamicRegistrationOptionsResponseDTO DynamicOptions
        {
            get => _dynamicOptions;
            private set
            {
                // Replacing the options changes what IsFormValid, IsHomeOwner and IsTenant
                // compute, so all of them, and the commands bound to them, are re-announced.
                if (Equals(_dynamicOptions, value)) return;
                _dynamicOptions = value;
                OnPropertyChanged(nameof(IsFormValid));
                OnPropertyChanged(nameof(OnSubmitTapped));
                OnPropertyChanged(nameof(IsHomeOwner));
                OnPropertyChanged(nameof(HomeOwnerTapped));
                OnPropertyChanged(nameof(IsTenant));
                OnPropertyChanged(nameof(TenantTapped));
                OnPropertyChanged(nameof(DynamicOptions));
            }
        }

        /// <summary>
        /// Nothing caches this value, so every raised IsFormValid or OnSubmitTapped notification
        /// makes bindings rerun ValidateProperties in full.
        /// </summary>
        public bool IsFormValid => ValidateProperties();
        

        /// <summary>
        /// Applies one of two rule sets. When the membership opt-out section is visible or
        /// WebProfileCorrespondenceParameter is true, the base checks are extended with a non-empty
        /// signature, both opt-out address lines, a tenant/homeowner choice, an opt in/out choice,
        /// a filled opt-out email and at least one correspondence channel. Short-circuit order
        /// matters here: the DynamicOptions null check comes before the reads of its flags, so the
        /// form simply reads invalid until the options arrive.
        /// </summary>
        private bool ValidateProperties()
        {
            if (IsMembershipOptOutVisible || WebProfileCorrespondenceParameter)
            {
                // Account number must be non-empty only when the options mark it mandatory.
                // Otherwise only AccountNumber.IsValid applies, and InitializeValidatableObjects
                // has already removed its required rule.
                return AccountNumber.IsValid
                && !DynamicOptions.IsNull()
                && (!DynamicOptions.IsAccountNumberIsMandatoryDuringRegistration || !AccountNumber.Value.IsNullOrEmpty())
                && LastName.IsValid
                && FirstName.IsValid
                && Email.IsValid
                && StreetNumber.IsValid
                && StreetAddress.IsValid
                && OptOutSignature.IsValid
                && !OptOutSignature.Value.IsNullOrEmpty()
                && City.IsValid
                && !DynamicOptions.IsNull()
                && (!DynamicOptions.WebShowAssociationList || !SelectedCategory.IsNull())
                && !SelectedState.IsNull()
                && ZipCode.IsValid
                && HomePhone.IsValid
                && WorkPhone.IsValid
                && MobilePhone.IsValid
                 && !String.IsNullOrEmpty(OptOutAddress1.Value)
                 && !String.IsNullOrEmpty(OptOutAddress2.Value)
                && (IsTenant || IsHomeOwner)
                && (OptIn || OptOut)
                && OptOutEmailAddress.IsValid
                && !OptOutEmailAddress.Value.IsNullOrEmpty()
                && (ReceiveCorrespondenceByMail || ReceiveCorrespondenceByEmail);
            }
            else
                return AccountNumber.IsValid
                && !DynamicOptions.IsNull()
                && (!DynamicOptions.IsAccountNumberIsMandatoryDuringRegistration || !AccountNumber.Value.IsNullOrEmpty())
                && LastName.IsValid
                && FirstName.IsValid
                && Email.IsValid
                && StreetNumber.IsValid
                && StreetAddress.IsValid
                && City.IsValid
                && !DynamicOptions.IsNull()
                && (!DynamicOptions.WebShowAssociationList || !SelectedCategory.IsNull())
                && !SelectedState.IsNull()
                && ZipCode.IsValid
                && HomePhone.IsValid
                && WorkPhone.IsValid
                && MobilePhone.IsValid;
        }

        /// <summary>
        /// Date stamped on the opt-out, stored as MM/dd/yyyy text. GetModel parses it back with the
        /// invariant culture, whose short date pattern has that same month/day/year order.
        /// </summary>
        private string _displayCurrentDate;
        public string DisplayCurrentDate
        {
            get => _displayCurrentDate;
            set
            {
                if (string.Equals(_displayCurrentDate, value, StringComparison.Ordinal)) return;
                _displayCurrentDate = value;
                OnPropertyChanged(nameof(DisplayCurrentDate));
            }
        }
        private List<StateModel> _states;

        /// <summary>
        /// Replacing the list changes which entry the stored index names, which is why
        /// SelectedState is re-announced along with validity.
        /// </summary>
        public List<StateModel> States
        {
            get => _states;
            set
            {
                if (Equals(_states, value)) return;
                _states = value;
                OnPropertyChanged(nameof(SelectedState));
                OnPropertyChanged(nameof(IsFormValid));
                OnPropertyChanged(nameof(OnSubmitTapped));
                OnPropertyChanged(nameof(States));
            }
        }

        /// <summary>
        /// A value of -1 means no state is selected; the SelectedState getter maps it to null.
        /// </summary>
        private int _selectedState = -1;
        public int SelectedStateIndex
        {
            get => _selectedState;
            private set
            {
                if (_selectedState == value) return;
                _selectedState = value;
                OnPropertyChanged((nameof(SelectedState)));
                OnPropertyChanged(nameof(IsFormValid));
                OnPropertyChanged(nameof(OnSubmitTapped));
                OnPropertyChanged(nameof(SelectedStateIndex));
            }
        }
        /// <summary>
        /// Exposes the selection as a StateModel from States while storing only its index. For
        /// example, with States = [A, B, C] and a value whose Id equals B's Id, the setter stores
        /// index 1, and the getter then returns the list's own B object rather than the object
        /// passed in.
        /// </summary>
        public StateModel SelectedState
        {
            get => SelectedStateIndex < 0 || States.IsNullOrEmpty() ? null : States[SelectedStateIndex];
            set
            {
                if (Equals(SelectedState, value)) return;
                // An empty list, a null value or an Id absent from the list all store -1, so the
                // selection reads back as null and the form reads invalid.
                SelectedStateIndex = States.IsNullOrEmpty() ? -1 : States.FindIndex(model => model.Id == value?.Id);
                RaisePropertyChanged(nameof(SelectedStateIndex));
                OnPropertyChanged(nameof(IsFormValid));
                OnPropertyChanged(nameof(OnSubmitTapped));
                OnPropertyChanged(nameof(SelectedState));
            }
        }

        /// <summary>
        /// Association choices built from DynamicOptions in OnNavigatedTo.
        /// </summary>
        private List<AssociationModel> _categories;
        public List<AssociationModel> Categories
        {
            get => _categories;
            set
            {
                if (Equals(_categories, value)) return;
                _categories = value;
                OnPropertyChanged(nameof(Categories));
            }
        }

        /// <summary>
        /// Null until the user picks one. It is required only when WebShowAssociationList is true,
        /// and GetModel sends AssociationID 0 when it is null.
        /// </summary>
        private AssociationModel _selectedCategory;

        public AssociationModel SelectedCategory
        {
            get => _selectedCategory;
            set
            {
                if (Equals(_selectedCategory, value)) return;
                _selectedCategory = value;
                OnPropertyChanged(nameof(IsFormValid));
                OnPropertyChanged(nameof(OnSubmitTapped));
                OnPropertyChanged(nameof(SelectedCategory));
            }
        }
        /// <summary>
        /// Each field object is created at construction, so its Value starts null and the validity
        /// checks and GetIsClean can read it before any input.
        /// </summary>
        private ValidatableObject<string> _accountNumber = new ValidatableObject<string>();
        public ValidatableObject<string> AccountNumber
        {
            get => _accountNumber;
            set
            {
                if (Equals(_accountNumber, value)) return;
                _accountNumber = value;
                OnPropertyChanged(nameof(IsFormValid));
                OnPropertyChanged(nameof(OnSubmitTapped));
                OnPropertyChanged(nameof(AccountNumber));
            }
        }

        private ValidatableObject<string> _lastName = new ValidatableObject<string>();
        public ValidatableObject<string> LastName
        {
            get => _lastName;
            set
            {
                if (Equals(_lastName, value)) return;
                _lastName = value;
                OnPropertyChanged(nameof(IsFormValid));
                OnPropertyChanged(nameof(OnSubmitTapped));
                OnPropertyChanged(nameof(LastName));
            }
        }

        private ValidatableObject<string> _firstName = new ValidatableObject<string>();
        public ValidatableObject<string> FirstName
        {
            get => _firstName;
            set
            {
                if (Equals(_firstName, value)) return;
                _firstName = value;
                OnPropertyChanged(nameof(IsFormValid));
                OnPropertyChanged(nameof(OnSubmitTapped));
                OnPropertyChanged(nameof(FirstName));
            }
        }

        private ValidatableObject<string> _email = new ValidatableObject<string>();
        public ValidatableObject<string> Email
        {
            get => _email;
            set
            {
                if (Equals(_email, value)) return;
                _email = value;
                OnPropertyChanged(nameof(IsFormValid));
                OnPropertyChanged(nameof(OnSubmitTapped));
                OnPropertyChanged(nameof(Email));
            }
        }

        private ValidatableObject<string> _streetNumber = new ValidatableObject<string>();
        public ValidatableObject<string> StreetNumber
        {
            get => _streetNumber;
            set
            {
                if (Equals(_streetNumber, value)) return;
                _streetNumber = value;
                OnPropertyChanged(nameof(IsFormValid));
                OnPropertyChanged(nameof(OnSubmitTapped));
                OnPropertyChanged(nameof(StreetNumber));
            }
        }

        private ValidatableObject<string> _streetAddress = new ValidatableObject<string>();
        public ValidatableObject<string> StreetAddress
        {
            get => _streetAddress;
            set
            {
                if (Equals(_streetAddress, value)) return;
                _streetAddress = value;
                OnPropertyChanged(nameof(IsFormValid));
                OnPropertyChanged(nameof(OnSubmitTapped));
                OnPropertyChanged(nameof(StreetAddress));
            }
        }

        /// <summary>
        /// Optional field: its setter does not re-announce IsFormValid, and ValidateProperties
        /// never checks it.
        /// </summary>
        private ValidatableObject<string> _additionalAddress = new ValidatableObject<string>();
        public ValidatableObject<string> AdditionalAddress
        {
            get => _additionalAddress;
            set
            {
                if (Equals(_additionalAddress, value)) return;
                _additionalAddress = value;
                OnPropertyChanged(nameof(AdditionalAddress));
            }
        }

        private ValidatableObject<string> _city = new ValidatableObject<string>();
        public ValidatableObject<string> City
        {
            get => _city;
            set
            {
                if (Equals(_city, value)) return;
                _city = value;
                OnPropertyChanged(nameof(IsFormValid));
                OnPropertyChanged(nameof(OnSubmitTapped));
                OnPropertyChanged(nameof(City));
            }
        }

        private ValidatableObject<string> _zipCode = new ValidatableObject<string>();
        public ValidatableObject<string> ZipCode
        {
            get => _zipCode;
            set
            {
                if (Equals(_zipCode, value)) return;
                _zipCode = value;
                OnPropertyChanged(nameof(IsFormValid));
                OnPropertyChanged(nameof(OnSubmitTapped));
                OnPropertyChanged(nameof(ZipCode));
            }
        }

        /// <summary>
        /// Optional field like AdditionalAddress. It is sent as-is and only affects GetIsClean.
        /// </summary>
        private ValidatableObject<string> _unitNumber = new ValidatableObject<string>();
        public ValidatableObject<string> UnitNumber
        {
            get => _unitNumber;
            set
            {
                if (Equals(_unitNumber, value)) return;
                _unitNumber = value;
                OnPropertyChanged(nameof(UnitNumber));
            }
        }

        private ValidatableObject<string> _homePhone = new ValidatableObject<string>();
        public ValidatableObject<string> HomePhone
        {
            get => _homePhone;
            set
            {
                if (Equals(_homePhone, value)) return;
                _homePhone = value;
                OnPropertyChanged(nameof(IsFormValid));
                OnPropertyChanged(nameof(OnSubmitTapped));
                OnPropertyChanged(nameof(HomePhone));
            }
        }

        private ValidatableObject<string> _workPhone = new ValidatableObject<string>();
        public ValidatableObject<string> WorkPhone
        {
            get => _workPhone;
            set
            {
                if (Equals(_workPhone, value)) return;
                _workPhone = value;
                OnPropertyChanged(nameof(IsFormValid));
                OnPropertyChanged(nameof(OnSubmitTapped));
                OnPropertyChanged(nameof(WorkPhone));
            }
        }

        private ValidatableObject<string> _mobilePhone = new ValidatableObject<string>();
        public ValidatableObject<string> MobilePhone
        {
            get => _mobilePhone;
            set
            {
                if (Equals(_mobilePhone, value)) return;
                _mobilePhone = value;
                OnPropertyChanged(nameof(IsFormValid));
                OnPropertyChanged(nameof(OnSubmitTapped));
                OnPropertyChanged(nameof(MobilePhone));
            }
        }

        /// <summary>
        /// Filled by the user or composed by OnAutoMatch from the matched address. It must be
        /// non-empty under the stricter validation branch.
        /// </summary>
        private ValidatableObject<string> _optOutAddress1 = new ValidatableObject<string>();
        public ValidatableObject<string> OptOutAddress1
        {
            get => _optOutAddress1;
            set
            {
                if (Equals(_optOutAddress1, value)) return;
                _optOutAddress1 = value;
                OnPropertyChanged(nameof(IsFormValid));
                OnPropertyChanged(nameof(OnSubmitTapped));
                OnPropertyChanged(nameof(OptOutAddress1));
            }
        }

        /// <summary>
        /// Second opt-out address line, filled by the user or by OnAutoMatch. It must be non-empty
        /// under the stricter validation branch.
        /// </summary>
        private ValidatableObject<string> _optOutAddress2 = new ValidatableObject<string>();
        public ValidatableObject<string> OptOutAddress2
        {
            get => _optOutAddress2;
            set
            {
                if (Equals(_optOutAddress2, value)) return;
                _optOutAddress2 = value;
                OnPropertyChanged(nameof(IsFormValid));
                OnPropertyChanged(nameof(OnSubmitTapped));
                OnPropertyChanged(nameof(OptOutAddress2));
            }
        }

        private ValidatableObject<string> _optOutEmailAddress = new ValidatableObject<string>();
        public ValidatableObject<string> OptOutEmailAddress
        {
            get => _optOutEmailAddress;
            set
            {
                if (Equals(_optOutEmailAddress, value)) return;
                _optOutEmailAddress = value;
                OnPropertyChanged(nameof(IsFormValid));
                OnPropertyChanged(nameof(OnSubmitTapped));
                OnPropertyChanged(nameof(OptOutEmailAddress));
            }
        }

        /// <summary>
        /// Must be valid and non-empty only under the stricter validation branch.
        /// </summary>
        private ValidatableObject<string> _optOutSignature = new ValidatableObject<string>();
        public ValidatableObject<string> OptOutSignature
        {
            get => _optOutSignature;
            set
            {
                if (Equals(_optOutSignature, value)) return;
                _optOutSignature = value;
                OnPropertyChanged(nameof(IsFormValid));
                OnPropertyChanged(nameof(OnSubmitTapped));
                OnPropertyChanged(nameof(OptOutSignature));
            }
        }

        /// <summary>
        /// Tenant choice as it stood when InitializeValidatableObjects ran. GetIsClean treats a
        /// different current IsTenant as an unsaved edit.
        /// </summary>
        private bool  _tenantInitialValue;
        private bool TenantInitialValue
        {
            get => _tenantInitialValue;
            set
            {
                if (_tenantInitialValue == value) return;
                _tenantInitialValue = value;
                OnPropertyChanged(nameof(TenantInitialValue));
            }
        }

        public bool IsMembershipOptOutvisible 
        { get; }

        private bool _isMembershipOptOutVisible;

        /// <summary>
        /// Copied from EnableMemberShipDuringRegistration on load. When true, the opt-out fields
        /// are subscribed and validation switches to the stricter rule set.
        /// </summary>
        public bool IsMembershipOptOutVisible
        {
            get => _isMembershipOptOutVisible;
            set
            {
                if (_isMembershipOptOutVisible == value) return;
                _isMembershipOptOutVisible = value;
                OnPropertyChanged(nameof(IsFormValid));
                OnPropertyChanged(nameof(OnSubmitTapped));
                OnPropertyChanged(nameof(IsMembershipOptOutVisible));
            }
        }

        #endregion

        #region Private Methods

        private bool _webProfileCorrespondenceParameter;

        /// <summary>
        /// A second switch, alongside IsMembershipOptOutVisible, that selects the stricter
        /// validation branch when true.
        /// </summary>
        public bool WebProfileCorrespondenceParameter
        {
            get => _webProfileCorrespondenceParameter;
            set
            {
                if (_webProfileCorrespondenceParameter == value) return;
                _webProfileCorrespondenceParameter = value;
                OnPropertyChanged(nameof(IsFormValid));
                OnPropertyChanged(nameof(OnSubmitTapped));
                OnPropertyChanged(nameof(WebProfileCorrespondenceParameter));
            }
        }

        /// <summary>
        /// Toggles for the two correspondence checkboxes. The setters below keep at most one of
        /// them true.
        /// </summary>
        public ICommand OptMailTapped => new Command(() => ReceiveCorrespondenceByMail = !ReceiveCorrespondenceByMail);
        public ICommand OptEmailTapped => new Command(() => ReceiveCorrespondenceByEmail = !ReceiveCorrespondenceByEmail);

        private bool _optMail;

        /// <summary>
        /// Turning mail on clears email, so the two never both read true. Turning mail off leaves
        /// email unchanged, which can leave both false and fail the stricter validation. For
        /// example, mail true followed by an email tap gives email true and mail false.
        /// </summary>
        public bool ReceiveCorrespondenceByMail
        {
            get => _optMail;
            set
            {
                if (_optMail == value) return;
                _optMail = value;
                OnPropertyChanged(nameof(IsFormValid));
                OnPropertyChanged(nameof(OnSubmitTapped));
                OnPropertyChanged(nameof(OptMailTapped));
                ReceiveCorrespondenceByMail = value;

                // Clearing the other flag runs its setter with false, which cannot clear anything
                // back, so the exchange stops after one step.
                if (_optMail && ReceiveCorrespondenceByEmail)
                {
                    ReceiveCorrespondenceByEmail = false;
                    RaisePropertyChanged(nameof(ReceiveCorrespondenceByEmail));
                }
                RaisePropertyChanged(nameof(ReceiveCorrespondenceByMail));

            }
        }

        private bool _optEmail;

        /// <summary>
        /// Same exclusion as ReceiveCorrespondenceByMail, seen from the email side.
        /// </summary>
        public bool ReceiveCorrespondenceByEmail
        {
            get => _optEmail;
            set
            {
                if (_optEmail == value) return;
                _optEmail = value;
                OnPropertyChanged(nameof(IsFormValid));
                OnPropertyChanged(nameof(OnSubmitTapped));
                OnPropertyChanged(nameof(OptEmailTapped));
                ReceiveCorrespondenceByEmail = value;
                if (_optEmail && ReceiveCorrespondenceByMail)
                {
                    ReceiveCorrespondenceByMail = false;
                    RaisePropertyChanged(nameof(ReceiveCorrespondenceByMail));
                }
                RaisePropertyChanged(nameof(ReceiveCorrespondenceByEmail));
            }
        }

        private bool _isHomeOwner;

        public bool IsHomeOwner
        {
            // When the options hide the tenant checkbox (or have not arrived yet), every user counts as a homeowner,
            // whatever was stored.
            get => DynamicOptions?.ShowTenantCheckBox != true || _isHomeOwner;
            set
            {
                if (_isHomeOwner == value) return;
                _isHomeOwner = value;
                OnPropertyChanged(nameof(HomeOwnerTapped));
                OnPropertyChanged(nameof(IsFormValid));
                OnPropertyChanged(nameof(OnSubmitTapped));
                OnPropertyChanged(nameof(IsHomeOwner));
                if (_isHomeOwner && IsTenant) IsTenant = false;
            }
        }

        private bool _isTenant;

        /// <summary>
        /// Reads false whenever the options hide the tenant checkbox or have not loaded, whatever
        /// _isTenant holds. With IsHomeOwner reading true in that case, the pair still differs and
        /// the tenant-or-homeowner check passes.
        /// </summary>
        public bool IsTenant
        {
            get => DynamicOptions?.ShowTenantCheckBox == true && _isTenant;
            set
            {
                if (_isTenant == value) return;
                _isTenant = value;
                OnPropertyChanged(nameof(TenantTapped));
                OnPropertyChanged(nameof(IsFormValid));
                OnPropertyChanged(nameof(OnSubmitTapped));
                OnPropertyChanged(nameof(IsTenant));
                // Mirrors the homeowner rule: choosing tenant clears homeowner, so at most one of
                // them is true while the checkbox is shown.
                if (_isTenant && IsHomeOwner) IsHomeOwner = false;
            }
        }

        private bool _displayName;

        /// <summary>
        /// The Display flags are privacy choices sent as-is in GetModel. They do not affect
        /// validation or GetIsClean.
        /// </summary>
        public bool DisplayName
        {
            get => _displayName;
            set
            {
                if (_displayName == value) return;
                _displayName = value;
                OnPropertyChanged(nameof(DisplayNameTapped));
                OnPropertyChanged(nameof(DisplayName));
            }
        }

        private bool _displayAddress;

        public bool DisplayAddress
        {
            get => _displayAddress;
            set
            {
                if (_displayAddress == value) return;
                _displayAddress = value;
                OnPropertyChanged(nameof(DisplayAddressTapped));
                OnPropertyChanged(nameof(DisplayAddress));
            }
        }

        private bool _displayEmailAddress;

        public bool DisplayEmailAddress
        {
            get => _displayEmailAddress;
            set
            {
                if (_displayEmailAddress == value) return;
                _displayEmailAddress = value;
                OnPropertyChanged(nameof(DisplayEmailAddressTapped));
                OnPropertyChanged(nameof(DisplayEmailAddress));
            }
        }

        private bool _displayPhoneNumbers;

        public bool DisplayPhoneNumbers
        {
            get => _displayPhoneNumbers;
            set
            {
                if (_displayPhoneNumbers == value) return;
                _displayPhoneNumbers = value;
                OnPropertyChanged(nameof(DisplayPhoneNumbersTapped));
                OnPropertyChanged(nameof(DisplayPhoneNumbers));
            }
        }

        private bool _optIn;

        /// <summary>
        /// Opt in and opt out exclude each other in the same way as the correspondence pair, and
        /// the stricter validation branch needs one of them.
        /// </summary>
        public bool OptIn
        {
            get => _optIn;
            set
            {
                if (_optIn == value) return;
                _optIn = value;
                OnPropertyChanged(nameof(OptInTapped));
                OnPropertyChanged(nameof(IsFormValid));
                OnPropertyChanged(nameof(OnSubmitTapped));

                // Clearing OptOut through its setter keeps the exclusion one step deep, because
                // that setter only clears OptIn when it is set to true.
                if (_optIn && OptOut)
                {
                    OptOut = false;
                    RaisePropertyChanged(nameof(OptOut));
                }
                RaisePropertyChanged(nameof(OptIn));
            }
        }

        private bool _optOut;

        public bool OptOut
        {
            get => _optOut;
            set
            {
                if (_optOut == value) return;
                _optOut = value;
                OnPropertyChanged(nameof(OptOutTapped));
                OnPropertyChanged(nameof(IsFormValid));
                OnPropertyChanged(nameof(OnSubmitTapped));

                if (_optOut && OptIn)
                {
                    OptIn = false;
                    RaisePropertyChanged(nameof(OptIn));
                }
                RaisePropertyChanged(nameof(OptOut));
            }
        }




        /// <summary>
        /// Handler for each subscribed field's OnValidated event. It re-announces IsFormValid and
        /// OnSubmitTapped so the submit button re-reads validity after every field validation.
        /// </summary>
        protected void OnEntryValidated(EventArgs eventArgs)
        {
            try
            {
                RaisePropertyChanged(() => IsFormValid);
                RaisePropertyChanged(() => OnSubmitTapped);

            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(RegistrationViewModel), "OnEntryValidated"));
            }
        }

        /// <summary>
        /// Maps form state to the request. IsTenant becomes NumTenant 1 or 0, and a missing
        /// category becomes AssociationID 0. Hyphens are stripped from the zip, so "12345-6789"
        /// becomes "123456789". Phone numbers go through ToAPIPhoneNumberFormat only when present.
        /// DisplayCurrentDate is parsed back into a DateTime; Convert.ToDateTime returns
        /// DateTime.MinValue for a null string, which is what gets sent when the date was never
        /// stamped.
        /// </summary>
        private RegistrationFormDetailsModel GetModel()
        {
            var regModel = new RegistrationFormDetailsModel
            {
                NumTenant = IsTenant ? 1 : 0,
                AccountNumber = AccountNumber.Value,
                FirstName = FirstName.Value,
                LastName = LastName.Value,
                StreetNumber = StreetNumber.Value,
                StreetAddress = StreetAddress.Value,
                AdditionalAddress = AdditionalAddress.Value,
                City = City.Value,
                State = SelectedState.Name,
                AssociationID = SelectedCategory?.AssociationID ?? 0,
                Zip = ZipCode.Value.Replace("-", ""),
                UnitNumber = UnitNumber.Value,
                HomePhone = HomePhone.Value?.ToAPIPhoneNumberFormat(),
                WorkPhone = WorkPhone.Value?.ToAPIPhoneNumberFormat(),
                MobilePhone = MobilePhone.Value?.ToAPIPhoneNumberFormat(),
                DisplayName = DisplayName,
                DisplayAddress = DisplayAddress,
                DisplayEmailAddress = DisplayEmailAddress,
                DisplayPhoneNumbers = DisplayPhoneNumbers,
                EmailAddress = Email.Value,
                txtMembershipListOptOutAddress1 = OptOutAddress1.Value,
                txtMembershipListOptOutAddress2 = OptOutAddress2.Value,
                txtMembershipListOptOutEmailAddress = OptOutEmailAddress.Value,
                txtMembershipListOptOutSignature = OptOutSignature.Value,
                numMembershipListOptOut = OptOut,
                ReceiveCorrespondenceByEmail = ReceiveCorrespondenceByEmail,
                ReceiveCorrespondenceByMail = ReceiveCorrespondenceByMail,
                dteMembershipListOptOutDate = Convert.ToDateTime(DisplayCurrentDate, CultureInfo.InvariantCulture),
                numMembershipOptIn = OptIn,
                IsMembershipEnabled = DynamicOptions.EnableMemberShipDuringRegistration
            };
            return regModel;
        }

        /// <summary>
        /// Adapts field rules to the loaded options and wires up change tracking. It must run after
        /// DynamicOptions is set, since it reads it without a null check. When the account number
        /// or street number is optional, every RequiredStringValidationRule is removed from that
        /// field. Email always gains an email-format rule and a required rule here.
        /// </summary>
        private void InitializeValidatableObjects()
        {
            if (!DynamicOptions.IsAccountNumberIsMandatoryDuringRegistration)
            {
                if (AccountNumber.Validations.Any(rule => rule is RequiredStringValidationRule))
                {
                    AccountNumber.Validations.RemoveAll(rule => rule is RequiredStringValidationRule);
                }
            }

            if (!DynamicOptions.IsStreetNumberIsMandatoryDuringRegistration)
            {
                if (StreetNumber.Validations.Any(rule => rule is RequiredStringValidationRule))
                {
                    StreetNumber.Validations.RemoveAll(rule => rule is RequiredStringValidationRule);
                }
            }

            // Baseline for GetIsClean. With the checkbox hidden, IsTenant reads false at this
            // point.
            TenantInitialValue = IsTenant;
            AccountNumber.OnValidated += OnEntryValidated;
            LastName.OnValidated += OnEntryValidated;
            FirstName.OnValidated += OnEntryValidated;
            Email.Validations.Add(new EmailValidationRule());
            Email.Validations.Add(new RequiredStringValidationRule());
            Email.OnValidated += OnEntryValidated;
            StreetNumber.OnValidated += OnEntryValidated;
            StreetAddress.OnValidated += OnEntryValidated;
            AdditionalAddress.OnValidated += OnEntryValidated;
            City.OnValidated += OnEntryValidated;
            ZipCode.OnValidated += OnEntryValidated;
            UnitNumber.OnValidated += OnEntryValidated;
            HomePhone.OnValidated += OnEntryValidated;
            WorkPhone.OnValidated += OnEntryValidated;
            MobilePhone.OnValidated += OnEntryValidated;


            // The opt-out fields join the revalidation events only when the section is shown.
            // Otherwise their edits do not refresh the submit state through this handler.
            if (IsMembershipOptOutVisible)
            {
                OptOutAddress1.OnValidated += OnEntryValidated;
                OptOutAddress2.OnValidated += OnEntryValidated;
                OptOutEmailAddress.OnValidated += OnEntryValidated;
                OptOutSignature.OnValidated += OnEntryValidated;
                // When called from OnNavigatedTo, this flag matches the outer one, which was just
                // copied from the same option. The date is stamped once, when the form opens, not
                // when it is submitted.
                if (DynamicOptions.EnableMemberShipDuringRegistration)
                {
                    var currentDate = DateTime.Now;
                    // Formatted with the invariant culture so the month/day order and separator
                    // stay fixed whatever the device locale, which lets GetModel parse it back.
                    DisplayCurrentDate = currentDate.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
                }
            }
        }

        /// <summary>
        /// Leaves the page, asking for confirmation first only when GetIsClean finds an entered
        /// value. A declined confirmation keeps the user on the form. The result is false on every
        /// path, including errors.
        /// </summary>
        public async Task<bool> Cancel()
        {
            try
            {
                if (!GetIsClean())
                {
                    if (await DialogService.ShowMessage(StringResources.WorkOrderConfirmCancelHeader, StringResources.WorkOrderConfirmCancelMessage, StringResources.DialogYes, StringResources.DialogNo))
                        await NavigationService.GoBackAsync();
                    return false;
                }
                await NavigationService.GoBackAsync();
                return false;
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(RegistrationViewModel), "Cancel"));
                return false;
            }
        }

        /// <summary>
        /// The form counts as clean only when every text field is null or empty, no state or
        /// category is selected, and the tenant choice still equals its initial value. The Display
        /// flags, OptIn/OptOut and the correspondence flags are not compared, so changing only
        /// those leaves without a prompt. Because OnAutoMatch writes into several of these fields,
        /// a successful lookup makes the form dirty.
        /// </summary>
        private bool GetIsClean()
        {
            return string.IsNullOrEmpty(AccountNumber.Value)
                   && TenantInitialValue == IsTenant
                   && SelectedCategory.IsNull()
                   && string.IsNullOrEmpty(LastName.Value)
                   && string.IsNullOrEmpty(FirstName.Value)
                   && string.IsNullOrEmpty(Email.Value)
                   && string.IsNullOrEmpty(HomePhone.Value)
                   && string.IsNullOrEmpty(MobilePhone.Value)
                   && string.IsNullOrEmpty(WorkPhone.Value)
                   && string.IsNullOrEmpty(StreetNumber.Value)
                   && string.IsNullOrEmpty(StreetAddress.Value)
                   && string.IsNullOrEmpty(AdditionalAddress.Value)
                   && string.IsNullOrEmpty(City.Value)
                   && string.IsNullOrEmpty(ZipCode.Value)
                   && string.IsNullOrEmpty(UnitNumber.Value)
                   && SelectedState.IsNull() 
                   && string.IsNullOrEmpty(OptOutAddress1.Value)
                   && string.IsNullOrEmpty(OptOutAddress2.Value)
                   && string.IsNullOrEmpty(OptOutEmailAddress.Value)
                   && string.IsNullOrEmpty(OptOutSignature.Value);
        }
        #endregion
    }

}
