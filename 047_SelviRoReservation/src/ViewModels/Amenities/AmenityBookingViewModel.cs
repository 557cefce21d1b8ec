/*
 * Drives a multi-panel amenity booking screen. It loads a BookingModel passed in by navigation,
 * fills the pickers and contact fields, checks choices against the booking service, and submits
 * the reservation with no payment, with a pay-later flag, or with card details. The Show* flags
 * pick the visible panel, and each Go* method turns on exactly one of them. Card payment runs
 * through a WebView form whose callbacks (ScriptCallback or OnCallBackSuccess) compute fees and
 * move to a confirmation panel before Done submits. The shared Model is changed throughout and
 * must be set by OnNavigatedTo before any command runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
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
using SelviRo.Payments;
using SelviRo.Payments.Models;
using SelviRo.Payments.Models.Payabli;
using SelviRo.Payments.Services;
using SelviRo.Payments.ViewModels;
using SelviRo.Payments.ViewModels.Core;
using SelviRo.Payments.ViewModels.Core.Messages;
using SelviRo.Payments.ViewModels.Enums;
using SelviRo.Payments.ViewModels.Messages;
using SelviRo.Reservation.Enums;
using SelviRo.Reservation.Models;
using SelviRo.Reservation.Services.Amenities;
using Newtonsoft.Json;
using Prism.Navigation;
using Xamarin.CommunityToolkit.Behaviors;
using Xamarin.Essentials;
using Xamarin.Forms;
using DataResponse = SelviRo.Payments.ViewModels.Messages.DataResponse;
using AddressModel = SelviRo.Reservation.Models.AddressModel;

namespace SelviRo.Reservation.ViewModels.Amenities
{
    /// <summary>
    /// Besides the booking view-model contract it implements IPayabliViewModel. The public
    /// ScriptCallback, OnCallBackSuccess and OnCallBackError methods receive card-form results as
    /// strings, and the rest of the flow is driven by bound properties and commands.
    /// </summary>
    public class AmenityBookingViewModel : ViewModelBase, IAmenityBookingViewModel, IPayabliViewModel
    {
        /// <summary>
        /// True only while InitializeViewModel fills the pickers. OnPropertyChanged checks it so
        /// that setting SelectedGuest, SelectedSpace and EndTime during setup does not start one
        /// server validation per property.
        /// </summary>
        public bool IsLoading
        {
            get => _isLoading;
            set
            {
                if (_isLoading == value)
                    return;

                _isLoading = value;
                OnPropertyChanged(AmenityBookingChangedArgs.IsLoading);
            }
        }

        /// <summary>
        /// Booking back end: validation, update, delete and payment initiation all go through this
        /// service.
        /// </summary>
        private readonly IAmenityBookingService _service;
        private readonly IPaymentService _paymentService;
        private readonly IPayabliService _payabliService;
        private bool _isLoading;
        /// <summary>
        /// Step one is the starting panel, and every Go* method later clears it or sets it again.
        /// </summary>
        private bool _showStepOne = true;
        private bool _showStepTwo;
        private bool _showStepThree;
        private bool _showStepFour;
        private bool _showCreditCardPayment;
        private bool _showCreditCardConfirmation;
        private bool _showTransactionCompleted;
        /// <summary>
        /// Starts true so the hold countdown runs from the first display. It is cleared when the
        /// reservation is submitted, fails, is cancelled or expires.
        /// </summary>
        private bool _timerEnabled = true;
        private bool _isConfirmEnabled;
        /// <summary>
        /// Both disclosure flags gate PayNowCommand, PayLaterCommand and NoPayCommand. Acceptance
        /// can only stick once the scrolled flag is true.
        /// </summary>
        private bool _disclosureScrolledToBottom = false;
        private bool _disclosureAccepted = false;
        private decimal _securityDeposit;
        private PickerItem _endTime;
        private List<PickerItem> _endingTimes;
        private PickerItem<AmenityVisibility> _visibility;
        private bool _isVisibilityEnabled;
        private int _selectedVisibilityIndex;
        private bool _billingSameAsProperty;
        private IAddress _address;
        /// <summary>
        /// Booking state shared by every step. Slots, fees, totals and the confirmation number are
        /// written back into this same instance as the flow advances.
        /// </summary>
        private BookingModel _model;
        private PickerItem _selectedGuest;
        private int _selectedIndex;
        private List<PickerItem> _guests;
        private Space _selectedSpace;
        private List<Space> _spaces;
        private TimeSlot _selectedTimeSlot;
        private int _amenityId;
        private DateTime _selectedDate;
        private ValidatableObject<string> _firstName = new ValidatableObject<string>();
        private ValidatableObject<string> _lastName = new ValidatableObject<string>();
        private ValidatableObject<string> _email = new ValidatableObject<string>();
        private ValidatablePhoneNumber _phone = new ValidatablePhoneNumber();
        private string _billingAddressAddress1;
        private string _billingAddressCity;
        private string _billingAddressState;
        private string _billingAddressZip;
        private string _notes;
        private string _notesText;
        private bool _isPayNowEnabled;
        private bool _isPayLaterEnabled;
        private User _user;
        private bool _freeAmenity;
        private double _paymentAmount;
        private WebViewSource _webViewSource;
        /// <summary>
        /// Built by InitializePayload and serialized into the tokenize page; it holds the token and
        /// the tokenize request.
        /// </summary>
        private Dictionary<string, object> _payload;
        /// <summary>
        /// Fetched by LoadCreditCardForm. Its token and company id feed the payload, payment
        /// initiation, the fee request and the ManagementCode of the update request.
        /// </summary>
        private IRevoPayTokenModel _token;
        private IDataResponse _dataResponse;
        /// <summary>
        /// Taken from the InitiatePayment result and sent back in the update request. It stays zero
        /// when no card was processed.
        /// </summary>
        private int _velberelPaymentToken;
        private int _confirmationNumber;
        private DateTime? _depositDate;
        private string _lastFour;
        private string _expirationMmyy;
        /// <summary>
        /// Card token id from the form response. SubmitReservation sends it as a string, so a
        /// booking without a card sends "0".
        /// </summary>
        private int _tokenId;
        private PaymentOptionsModel _paymentOptions;
        private bool _isPayabliEnabled;
        private bool _requireHomeownerNote;
        private string _noteInstructions;
        private bool _noteInstructionsVisible;

        /// <summary>
        /// Each name and contact field gets a rule and an OnValidated handler, so IsValid is
        /// re-raised on every validation. Destroy removes the same four handlers.
        /// </summary>
        public AmenityBookingViewModel(
            IAmenityBookingService service, 
            IConfigService configService,
            IPaymentService paymentService,
            IPayabliService payabliService) : base(configService)
        {
            _service = service;
            _paymentService = paymentService;
            _payabliService = payabliService;
            // InitializeViewModel replaces this once the amenity name is known from the model.
            Title = "Booking -";
            FirstName.Validations.Add(new RequiredStringValidationRule());
            FirstName.OnValidated += OnValidated;
            LastName.Validations.Add(new RequiredStringValidationRule());
            LastName.OnValidated += OnValidated;
            Phone.Validations.Add(new PhoneNumberValidationRule());
            Phone.OnValidated += OnValidated;
            Email.Validations.Add(new EmailValidationRule());
            Email.OnValidated += OnValidated;
        }

        public override HelpTextModule HelpTextModuleName => HelpTextModule.AmenityBooking;

        /// <summary>
        /// Returns the circle-info icon after setting its color to a fixed hex value on every read.
        /// </summary>
        public ImageSource InfoImageSource
        {
            get
            {
                var source = SelviRo.Core.Icons.ImageSources.CircleInfo;
                source.Color = Color.FromHex("#016297");
                return source;
            }
        }

        /// <summary>
        /// Only a navigation that carries a BookingModel initializes the screen. Without one, the
        /// current state is left as it is and only the base handler runs.
        /// </summary>
        public override void OnNavigatedTo(INavigationParameters parameters)
        {            
            var model = parameters?.GetData<BookingModel>();
            if (model != null)
            {
                // IsBusy covers the whole setup. Any exception from InitializeViewModel is shown
                // to the user, and IsBusy is still cleared in finally.
                try
                {
                    IsBusy = true;
                    Model = model;
                    InitializeViewModel();
                }
                catch (Exception ex)
                {
                    ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(AmenityBookingViewModel), nameof(OnNavigatedTo)), true);
                }
                finally
                {
                    IsBusy = false;
                }
            }

            base.OnNavigatedTo(parameters);
        }


        /// <summary>
        /// Reacts to picker changes. Guest and space choices are copied into Model, and a new
        /// guest, space or end time triggers Validate2 against the service.
        /// </summary>
        protected override void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            if (args.PropertyName == nameof(SelectedGuest) || args.PropertyName == nameof(SelectedSpace))
            {
                // Nothing is copied while no guest is selected, so a space change before the guest
                // picker is filled is ignored. Example: the user picks 3 guests and space 7, so
                // Model.Guests becomes 3 and Model.SpaceId becomes 7; with no space selected
                // SpaceId becomes 0.
                if (SelectedGuest != null)
                {
                    Model.Guests = SelectedGuest?.Id ?? 1;
                    Model.SpaceId = SelectedSpace?.Id ?? 0;
                    // Skipped while IsLoading so that setup does not start validations. The call
                    // is queued on the main thread, runs after this notification finishes, and is
                    // not awaited here.
                    if (!IsLoading)
                        Device.BeginInvokeOnMainThread(async () => await Validate2());
                }
            }
            if (args.PropertyName == nameof(EndTime))
            {
                if (EndTime != null && !IsLoading)
                    Device.BeginInvokeOnMainThread(async () => await Validate2());
            }
            // Base runs last, so bindings are notified after Model has been updated.
            base.OnPropertyChanged(args);
        }

        /// <summary>
        /// Undoes the constructor subscriptions, then broadcasts the exit message with this view
        /// model as sender before the base teardown. Failures are reported instead of thrown.
        /// </summary>
        public override void Destroy()
        {
            try
            {
                if (FirstName != null)
                    FirstName.OnValidated -= OnValidated;
                if (LastName != null)
                    LastName.OnValidated -= OnValidated;
                if (Phone != null)
                    Phone.OnValidated -= OnValidated;
                if (Email != null)
                    Email.OnValidated -= OnValidated;
                
                // Every MessagingCenter subscriber to this message for this sender type is told
                // that the booking page is closing.
                MessagingCenter.Send(this, "EXIT_RESERVATION_PAGE");

                base.Destroy();
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(AmenityBookingViewModel), nameof(Destroy)), showMessage: true);
            }
        }

        /// <summary>
        /// The seven Show* flags have private setters, and only the Go* methods change them, each
        /// leaving one panel flag true.
        /// </summary>
        public bool ShowStepOne
        {
            get => _showStepOne;
            private set
            {
                if (_showStepOne == value)
                    return;

                _showStepOne = value;
                OnPropertyChanged(AmenityBookingChangedArgs.ShowStepOne);
            }
        }

        public bool ShowStepTwo
        {
            get => _showStepTwo;
            private set
            {
                if (_showStepTwo == value)
                    return;

                _showStepTwo = value;
                OnPropertyChanged(AmenityBookingChangedArgs.ShowStepTwo);
            }
        }

        public bool ShowStepThree
        {
            get => _showStepThree;
            private set
            {
                if (_showStepThree == value)
                    return;

                _showStepThree = value;
                OnPropertyChanged(AmenityBookingChangedArgs.ShowStepThree);
            }
        }

        public bool ShowStepFour
        {
            get => _showStepFour;
            private set
            {
                if (_showStepFour == value)
                    return;

                _showStepFour = value;
                OnPropertyChanged(AmenityBookingChangedArgs.ShowStepFour);
            }
        }

        public bool ShowCreditCardPayment
        {
            get => _showCreditCardPayment;
            private set
            {
                if (_showCreditCardPayment == value)
                    return;

                _showCreditCardPayment = value;
                OnPropertyChanged(AmenityBookingChangedArgs.ShowCreditCardPayment);
            }
        }

        public bool ShowCreditCardConfirmation
        {
            get => _showCreditCardConfirmation;
            private set
            {
                if (_showCreditCardConfirmation == value)
                    return;

                _showCreditCardConfirmation = value;
                OnPropertyChanged(AmenityBookingChangedArgs.ShowCreditCardConfirmation);
            }
        }

        public bool ShowTransactionCompleted
        {
            get => _showTransactionCompleted;
            private set
            {
                if (_showTransactionCompleted == value)
                    return;

                _showTransactionCompleted = value;
                OnPropertyChanged(AmenityBookingChangedArgs.ShowTransactionCompleted);
            }
        }

        /// <summary>
        /// Bound to the hold countdown. SubmitReservation, Cancel and TimerExpired set it to false.
        /// </summary>
        public bool TimerEnabled
        {
            get => _timerEnabled;
            set
            {
                if (_timerEnabled == value)
                    return;

                _timerEnabled = value;
                OnPropertyChanged(AmenityBookingChangedArgs.TimerEnabled);
            }
        }

        public bool IsConfirmEnabled
        {
            get => _isConfirmEnabled;
            set
            {
                if (_isConfirmEnabled == value)
                    return;

                _isConfirmEnabled = value;
                OnPropertyChanged(AmenityBookingChangedArgs.IsConfirmEnabled);
            }
        }

        /// <summary>
        /// Acceptance is refused until DisclosureScrolledToBottom is true. Once accepted, it also
        /// drives the three button-enabled flags.
        /// </summary>
        public bool DisclosureAccepted
        {
            get => _disclosureAccepted;
            set
            {
                   
                if (_disclosureAccepted == value)
                    return;

                // Not scrolled yet: the field is forced to false and change notifications are
                // raised so a bound check box reverts to unchecked. The alert task is not awaited.
                if (!_disclosureScrolledToBottom)
                {
                    _disclosureAccepted = false;
                    // Each command getter builds a new Command, so raising its name makes bound
                    // buttons fetch a fresh instance and re-evaluate CanExecute.
                    OnPropertyChanged(AmenityBookingChangedArgs.PayNowCommand);
                    OnPropertyChanged(AmenityBookingChangedArgs.PayLaterCommand);
                    OnPropertyChanged(AmenityBookingChangedArgs.NoPayCommand);
                    RaisePropertyChanged(nameof(DisclosureAccepted));
                    
                    Application.Current.MainPage.DisplayAlert("Alert", "Please scroll to the bottom of the disclosure to proceed.", "OK");
                }
                else
                {
                    // SetProperty returns true only when the value actually changed, and only then
                    // are the commands and flags refreshed.
                    if (SetProperty<bool>(ref _disclosureAccepted, value, nameof(DisclosureAccepted)))
                    {
                        NoPayCommand.ChangeCanExecute();
                        OnPropertyChanged(AmenityBookingChangedArgs.PayNowCommand);
                        OnPropertyChanged(AmenityBookingChangedArgs.PayLaterCommand);
                        OnPropertyChanged(AmenityBookingChangedArgs.NoPayCommand);

                        // Accepting enables Confirm, Pay Later and Pay Now together, and
                        // un-accepting disables all three, whatever SetButtonEnabledState chose
                        // earlier from the payment options.
                        IsConfirmEnabled = value;
                        RaisePropertyChanged(nameof(IsConfirmEnabled));
                        IsPayLaterEnabled = value;
                        RaisePropertyChanged(nameof(IsPayLaterEnabled));
                        IsPayNowEnabled = value;
                        RaisePropertyChanged(nameof(IsPayNowEnabled));
                    }
                }
            }
        }

        /// <summary>
        /// Becoming true lets DisclosureAccepted keep a true value, and the flag forms half of each
        /// pay command's CanExecute.
        /// </summary>
        public bool DisclosureScrolledToBottom
        {
            get => _disclosureScrolledToBottom;
            set
            {
                if (_disclosureScrolledToBottom == value) return;
                if (SetProperty<bool>(ref _disclosureScrolledToBottom, value, nameof(DisclosureScrolledToBottom)))
                {
                    NoPayCommand.ChangeCanExecute();
                    PayNowCommand.ChangeCanExecute();
                    PayLaterCommand.ChangeCanExecute();
                }
                // Raised after the refresh so bound buttons fetch new Command instances whose
                // CanExecute sees the new flag.
                OnPropertyChanged(AmenityBookingChangedArgs.PayNowCommand);
                OnPropertyChanged(AmenityBookingChangedArgs.PayLaterCommand);
                OnPropertyChanged(AmenityBookingChangedArgs.NoPayCommand);
            }
        }
        
        /// <summary>
        /// Email and phone must be non-blank and pass their rules, and both names must pass theirs.
        /// The four billing fields are required only when BillingSameAsProperty is false. Example:
        /// BillingSameAsProperty true with an empty zip is still valid.
        /// </summary>
        public bool IsValid => !string.IsNullOrWhiteSpace(Email.Value) && Email.IsValid &&
                               Phone.IsValid &&
                               !string.IsNullOrWhiteSpace(Phone.Value) && FirstName.IsValid && LastName.IsValid &&
                               (BillingSameAsProperty
                                   ? true
                                   : !string.IsNullOrWhiteSpace(BillingAddressAddress1) &&
                                     !string.IsNullOrWhiteSpace(BillingAddressCity) &&
                                     !string.IsNullOrWhiteSpace(BillingAddressState) &&
                                     !string.IsNullOrWhiteSpace(BillingAddressZip));

        public decimal SecurityDeposit
        {
            get => _securityDeposit;
            set
            {
                if (decimal.Equals(_securityDeposit, value))
                    return;

                _securityDeposit = value;
                OnPropertyChanged(AmenityBookingChangedArgs.SecurityDeposit);
            }
        }

        /// <summary>
        /// A change here makes OnPropertyChanged revalidate. Its Name text is parsed by
        /// GetNumberOfSlots to count slots.
        /// </summary>
        public PickerItem EndTime
        {
            get => _endTime;
            set
            {
                if (Equals(_endTime, value))
                    return;

                _endTime = value;
                OnPropertyChanged(AmenityBookingChangedArgs.EndTime);
            }
        }

        public List<PickerItem> EndingTimes
        {
            get => _endingTimes;
            set
            {
                if (Equals(_endingTimes, value))
                    return;

                _endingTimes = value;
                OnPropertyChanged(AmenityBookingChangedArgs.EndingTimes);
            }
        }

        public PickerItem<AmenityVisibility> Visibility
        {
            get => _visibility;
            set
            {
                if (Equals(_visibility, value))
                    return;

                _visibility = value;
                OnPropertyChanged(AmenityBookingChangedArgs.Visibility);
            }
        }

        /// <summary>
        /// True only for an Optional amenity, which lets the user change the Public or Private
        /// choice.
        /// </summary>
        public bool IsVisibilityEnabled
        {
            get => _isVisibilityEnabled;
            set
            {
                if (_isVisibilityEnabled == value)
                    return;
                
                _isVisibilityEnabled = value;
                OnPropertyChanged(AmenityBookingChangedArgs.IsVisibilityEnabled);
            }
        }

        public int SelectedVisibilityIndex
        {
            get => _selectedVisibilityIndex;
            set
            {
                if (_selectedVisibilityIndex == value)
                    return;

                _selectedVisibilityIndex = value;
                OnPropertyChanged(AmenityBookingChangedArgs.SelectedVisibilityIndex);
            }
        }

        /// <summary>
        /// Builds a new two-item list on each read. Index 0 is Public and index 1 is Private,
        /// matching the SelectedVisibilityIndex values set in InitializeViewModel.
        /// </summary>
        public List<PickerItem<AmenityVisibility>> Visibilities => new List<PickerItem<AmenityVisibility>>
        {
            new PickerItem<AmenityVisibility>
            {
                Id = AmenityVisibility.Public,
                Name = nameof(AmenityVisibility.Public)
            },
            new PickerItem<AmenityVisibility>
            {
                Id = AmenityVisibility.Private,
                Name = nameof(AmenityVisibility.Private)
            }
        };

        /// <summary>
        /// Toggling changes which address BillingAddress returns and whether the typed billing
        /// fields count in IsValid, so both are re-raised.
        /// </summary>
        public bool BillingSameAsProperty
        {
            get => _billingSameAsProperty;
            set
            {
                if (_billingSameAsProperty == value)
                    return;

                _billingSameAsProperty = value;
                OnPropertyChanged(AmenityBookingChangedArgs.IsValid);
                OnPropertyChanged(AmenityBookingChangedArgs.BillingAddress);
                OnPropertyChanged(AmenityBookingChangedArgs.BillingSameAsProperty);
            }
        }

        /// <summary>
        /// With the box cleared, a new Address is built from the four typed fields on each read,
        /// leaving Address2, StreetNumber and Unit empty. With it checked, the property address is
        /// returned.
        /// </summary>
        public IAddress BillingAddress
        {
            get
            {
                if (!BillingSameAsProperty)
                {
                    IAddress billingAddress = new Address
                    {
                        Address1 = BillingAddressAddress1,
                        City = BillingAddressCity,
                        State = BillingAddressState,
                        Zip = BillingAddressZip
                    };

                    return billingAddress;
                }
                else
                {
                    return PropertyAddress;
                }
            }
        }

        /// <summary>
        /// Set once in InitializeViewModel from the user profile. BillingAddress can return it, so
        /// that change is raised too.
        /// </summary>
        public IAddress PropertyAddress
        {
            get => _address;
            set
            {
                if (Equals(_address, value))
                    return;

                _address = value;
                OnPropertyChanged(AmenityBookingChangedArgs.BillingAddress);
                OnPropertyChanged(AmenityBookingChangedArgs.PropertyAddress);
            }
        }

        /// <summary>
        /// IsConfirmVisible is computed from Model.PayNow and Model.PayLater, so replacing the
        /// model re-raises it.
        /// </summary>
        public BookingModel Model
        {
            get => _model;
            set
            {
                if (Equals(_model, value))
                    return;

                _model = value;
                OnPropertyChanged(AmenityBookingChangedArgs.IsConfirmVisible);
                OnPropertyChanged(AmenityBookingChangedArgs.Model);
            }
        }

        public PickerItem SelectedGuest
        {
            get => _selectedGuest;
            set
            {
                if (Equals(_selectedGuest, value))
                    return;

                _selectedGuest = value;
                OnPropertyChanged(AmenityBookingChangedArgs.SelectedGuest);
            }
        }

        public int SelectedIndex
        {
            get => _selectedIndex;
            set
            {
                if (_selectedIndex == value)
                    return;

                _selectedIndex = value;
                OnPropertyChanged(AmenityBookingChangedArgs.SelectedIndex);
            }
        }

        public List<PickerItem> Guests
        {
            get => _guests;
            set
            {
                if (Equals(_guests, value))
                    return;

                _guests = value;
                OnPropertyChanged(AmenityBookingChangedArgs.Guests);
            }
        }

        public Space SelectedSpace
        {
            get => _selectedSpace;
            set
            {
                if (Equals(_selectedSpace, value))
                    return;

                _selectedSpace = value;
                OnPropertyChanged(AmenityBookingChangedArgs.SelectedSpace);
            }
        }

        public List<Space> Spaces
        {
            get => _spaces;
            set
            {
                if (Equals(_spaces, value))
                    return;

                _spaces = value;
                OnPropertyChanged(AmenityBookingChangedArgs.Spaces);
            }
        }

        public TimeSlot SelectedTimeSlot
        {
            get => _selectedTimeSlot;
            set
            {
                if (Equals(_selectedTimeSlot, value))
                    return;

                _selectedTimeSlot = value;
                OnPropertyChanged(AmenityBookingChangedArgs.SelectedTimeSlot);
            }
        }

        public int AmenityId
        {
            get => _amenityId;
            set
            {
                if (_amenityId == value)
                    return;

                _amenityId = value;
                OnPropertyChanged(AmenityBookingChangedArgs.AmenityId);
            }
        }

        public DateTime SelectedDate
        {
            get => _selectedDate;
            set
            {
                if (DateTime.Equals(_selectedDate, value))
                    return;

                _selectedDate = value;
                OnPropertyChanged(AmenityBookingChangedArgs.SelectedDate);
            }
        }

        /// <summary>
        /// Replacing a validatable wrapper re-raises IsValid, which reads the wrapper's value and
        /// state.
        /// </summary>
        public ValidatableObject<string> FirstName
        {
            get => _firstName;
            set
            {
                if (Equals(_firstName, value))
                    return;

                _firstName = value;
                OnPropertyChanged(AmenityBookingChangedArgs.IsValid);
                OnPropertyChanged(AmenityBookingChangedArgs.FirstName);
            }
        }

        public ValidatableObject<string> LastName
        {
            get => _lastName;
            set
            {
                if (Equals(_lastName, value))
                    return;

                _lastName = value;
                OnPropertyChanged(AmenityBookingChangedArgs.IsValid);
                OnPropertyChanged(AmenityBookingChangedArgs.LastName);
            }
        }

        public ValidatableObject<string> Email
        {
            get => _email;
            set
            {
                if (Equals(_email, value))
                    return;

                _email = value;
                OnPropertyChanged(AmenityBookingChangedArgs.IsValid);
                OnPropertyChanged(AmenityBookingChangedArgs.Email);
            }
        }

        public ValidatablePhoneNumber Phone
        {
            get => _phone;
            set
            {
                if (Equals(_phone, value))
                    return;

                _phone = value;
                OnPropertyChanged(AmenityBookingChangedArgs.IsValid);
                OnPropertyChanged(AmenityBookingChangedArgs.Phone);
            }
        }

        /// <summary>
        /// Each of the four billing fields re-raises IsValid and BillingAddress, because both read
        /// it.
        /// </summary>
        public string BillingAddressAddress1
        {
            get => _billingAddressAddress1;
            set
            {
                if (string.Equals(_billingAddressAddress1, value, StringComparison.Ordinal))
                    return;

                _billingAddressAddress1 = value;
                OnPropertyChanged(AmenityBookingChangedArgs.IsValid);
                OnPropertyChanged(AmenityBookingChangedArgs.BillingAddress);
                OnPropertyChanged(AmenityBookingChangedArgs.BillingAddressAddress1);
            }
        }

        public string BillingAddressCity
        {
            get => _billingAddressCity;
            set
            {
                if (string.Equals(_billingAddressCity, value, StringComparison.Ordinal))
                    return;

                _billingAddressCity = value;
                OnPropertyChanged(AmenityBookingChangedArgs.IsValid);
                OnPropertyChanged(AmenityBookingChangedArgs.BillingAddress);
                OnPropertyChanged(AmenityBookingChangedArgs.BillingAddressCity);
            }
        }

        public string BillingAddressState
        {
            get => _billingAddressState;
            set
            {
                if (string.Equals(_billingAddressState, value, StringComparison.Ordinal))
                    return;

                _billingAddressState = value;
                OnPropertyChanged(AmenityBookingChangedArgs.IsValid);
                OnPropertyChanged(AmenityBookingChangedArgs.BillingAddress);
                OnPropertyChanged(AmenityBookingChangedArgs.BillingAddressState);
            }
        }

        public string BillingAddressZip
        {
            get => _billingAddressZip;
            set
            {
                if (string.Equals(_billingAddressZip, value, StringComparison.Ordinal))
                    return;

                _billingAddressZip = value;
                OnPropertyChanged(AmenityBookingChangedArgs.IsValid);
                OnPropertyChanged(AmenityBookingChangedArgs.BillingAddress);
                OnPropertyChanged(AmenityBookingChangedArgs.BillingAddressZip);
            }
        }

        /// <summary>
        /// ValidateRequiredNotes checks this when the amenity requires a homeowner note, and
        /// SubmitReservation sends it as the reservation note.
        /// </summary>
        public string Notes
        {
            get => _notes;
            set
            {
                if (string.Equals(_notes, value, StringComparison.Ordinal))
                    return;

                _notes = value;
                OnPropertyChanged(AmenityBookingChangedArgs.Notes);
            }
        }
        
        /// <summary>
        /// Label for the notes field, marked as required when Model.RequireHomeownerNote is set.
        /// </summary>
        public string NotesText
        {
            get => _notesText;
            set
            {
                if (string.Equals(_notesText, value, StringComparison.Ordinal))
                    return;

                _notesText = value;
                OnPropertyChanged(AmenityBookingChangedArgs.NotesText);
            }
        }

        /// <summary>
        /// True only for a loaded model that offers neither pay-now nor pay-later. Example: PayNow
        /// false and PayLater false gives true; if either is true it gives false.
        /// </summary>
        public bool IsConfirmVisible => Model is not null && !Model.PayNow && !Model.PayLater;

        public bool IsPayNowEnabled
        {
            get => _isPayNowEnabled;
            set
            {
                if (_isPayNowEnabled == value)
                    return;

                _isPayNowEnabled = value;
                OnPropertyChanged(AmenityBookingChangedArgs.IsPayNowEnabled);
            }
        }

        public bool IsPayLaterEnabled
        {
            get => _isPayLaterEnabled;
            set
            {
                if (_isPayLaterEnabled == value)
                    return;

                _isPayLaterEnabled = value;
                OnPropertyChanged(AmenityBookingChangedArgs.IsPayLaterEnabled);
            }
        }

        public User User
        {
            get => _user;
            set
            {
                if (Equals(_user, value))
                    return;

                _user = value;
                OnPropertyChanged(AmenityBookingChangedArgs.User);
            }
        }

        public bool FreeAmenity
        {
            get => _freeAmenity;
            set
            {
                if (_freeAmenity == value)
                    return;

                _freeAmenity = value;
                OnPropertyChanged(AmenityBookingChangedArgs.FreeAmenity);
            }
        }

        /// <summary>
        /// Grand total shown after fee calculation: total cost plus total security deposit,
        /// converted to double.
        /// </summary>
        public double PaymentAmount
        {
            get => _paymentAmount;
            set
            {
                if (_paymentAmount == value)
                    return;

                _paymentAmount = value;
                OnPropertyChanged(AmenityBookingChangedArgs.PaymentAmount);
            }
        }

        public WebViewSource WebViewSource
        {
            get => _webViewSource;
            set
            {
                if (Equals(_webViewSource, value))
                    return;

                _webViewSource = value;
                OnPropertyChanged(AmenityBookingChangedArgs.WebViewSource);
            }
        }

        private Dictionary<string, object> Payload
        {
            get => _payload;
            set
            {
                if (Equals(_payload, value))
                    return;

                _payload = value;
                OnPropertyChanged(AmenityBookingChangedArgs.Payload);
            }
        }

        private IRevoPayTokenModel Token
        {
            get => _token;
            set
            {
                if (Equals(_token, value))
                    return;

                _token = value;
                OnPropertyChanged(AmenityBookingChangedArgs.Token);
            }
        }

        private IDataResponse DataResponse
        {
            get => _dataResponse;
            set
            {
                if (Equals(_dataResponse, value))
                    return;

                _dataResponse = value;
                OnPropertyChanged(AmenityBookingChangedArgs.DataResponse);
            }
        }

        public int VelberelPaymentToken
        {
            get => _velberelPaymentToken;
            set
            {
                if (_velberelPaymentToken == value)
                    return;

                _velberelPaymentToken = value;
                OnPropertyChanged(AmenityBookingChangedArgs.VelberelPaymentToken);
            }
        }

        public int ConfirmationNumber
        {
            get => _confirmationNumber;
            set
            {
                if (_confirmationNumber == value)
                    return;

                _confirmationNumber = value;
                OnPropertyChanged(AmenityBookingChangedArgs.ConfirmationNumber);
            }
        }

        /// <summary>
        /// Stays null unless InitiatePayment returns a deposit date. The pay-later and no-pay paths
        /// reset it to null.
        /// </summary>
        public DateTime? DepositDate
        {
            get => _depositDate;
            set
            {
                if (Nullable.Equals(_depositDate, value))
                    return;

                _depositDate = value;
                OnPropertyChanged(AmenityBookingChangedArgs.DepositDate);
            }
        }

        public string LastFour
        {
            get => _lastFour;
            set
            {
                if (string.Equals(_lastFour, value, StringComparison.Ordinal))
                    return;

                _lastFour = value;
                OnPropertyChanged(AmenityBookingChangedArgs.LastFour);
            }
        }

        public string ExpirationMMYY
        {
            get => _expirationMmyy;
            set
            {
                if (string.Equals(_expirationMmyy, value, StringComparison.Ordinal))
                    return;

                _expirationMmyy = value;
                OnPropertyChanged(AmenityBookingChangedArgs.ExpirationMMYY);
            }
        }

        public int TokenId
        {
            get => _tokenId;
            set
            {
                if (_tokenId == value)
                    return;

                _tokenId = value;
                OnPropertyChanged(AmenityBookingChangedArgs.TokenId);
            }
        }

        /// <summary>
        /// Every command getter returns a new Command on each read. This one passes its parameter
        /// on to ViewDocument.
        /// </summary>
        public Command ViewDocumentCommand
        {
            get
            {
                return new Command(async fileInfo => await ViewDocument(fileInfo));
            }
        }
        /// <summary>
        /// Marshals TimerExpired onto the main thread, where it deletes the hold and shows a
        /// dialog.
        /// </summary>
        public Command TimerExpiredCommand
        {
            get { return new Command(() => { MainThread.BeginInvokeOnMainThread(async () => await TimerExpired()); }); }
        }

        /// <summary>
        /// The three payment commands share one CanExecute: the disclosure must be scrolled to the
        /// end and also accepted.
        /// </summary>
        public Command PayNowCommand
        {
            get { return new Command(async () => await PayNow(), () => DisclosureScrolledToBottom && DisclosureAccepted); }
        }

        public Command PayLaterCommand
        {
            get { return new Command(async () => await PayLater(), () => DisclosureScrolledToBottom && DisclosureAccepted); }
        }

        public Command NoPayCommand
        {
            get { return new Command(async () => await DoneNoPay(), () => DisclosureScrolledToBottom && DisclosureAccepted); }
        }

        public Command StepOneCommand
        {
            get { return new Command(async () => await GoToStepOne()); }
        }

        public Command StepFourCommand
        {
            get { return new Command(async () => await GoToStepFour()); }
        }

        /// <summary>
        /// SubmitCommand and DoneCommand both call Done(true), so an auto-approved booking moves to
        /// the transaction-completed panel.
        /// </summary>
        public Command SubmitCommand 
        {
            get { return new Command(async () => await Done(true)); }
        }

        /// <summary>
        /// Asks for confirmation before deleting the booking and leaving the page.
        /// </summary>
        public Command CancelCommand
        {
            get { return new Command(async () => await CancelReservation()); }
        }

        public Command DoneCommand
        {
            get { return new Command(async () => await Done(true)); }
        }

        public Command CloseCommand
        {
            get { return new Command(async () => await Close()); }
        }

        /// <summary>
        /// Shows the model's note instructions, copied into NoteInstructions during setup.
        /// </summary>
        public Command OnInfoTapCommand
        {
            get
            {
                return new Command(async () =>
                {
                    await DialogService.ShowNotification("Note Instructions", NoteInstructions,
                        StringResources.DialogOKButton);
                });
            }
        }

        #region Credit Card Payment         
        /// <summary>
        /// Receives the JSON result of the embedded tokenize form and turns it into a payment
        /// request. Once the service reports no errors, it stores fees and totals in Model and
        /// shows the confirmation panel.
        /// </summary>
        public void ScriptCallback(string data)
        {
            // Blank input throws to the caller before any main-thread work is queued.
            if (data.IsNullOrEmpty()) throw new ArgumentException("data cannot be null or empty");

            DataResponse = JsonConvert.DeserializeObject<Payments.ViewModels.Messages.DataResponse>(data);

            // An empty response is dropped without notice, leaving the card panel on screen.
            if (DataResponse.IsNullOrEmpty())
                return;

            // The rest runs on the main thread. Its exceptions go to the exception handler, not to
            // the caller.
            MainThread.BeginInvokeOnMainThread((async () =>
            {
                try
                {
                    IsBusy = true;

                    if (DataResponse == null)
                        return;

                    LastFour = DataResponse.CardLastFour;
                    ExpirationMMYY = DataResponse.Expire;
                    // TokenId text must be numeric; otherwise Convert throws and the handler
                    // reports it.
                    TokenId = Convert.ToInt32(DataResponse.TokenId);

                    // Needs Token from LoadCreditCardForm. The property id is decrypted before
                    // sending, and the address comes from BillingAddress, so it follows the
                    // BillingSameAsProperty choice.
                    var reservationPaymentModel = new ReservationPaymentModel
                    {
                        PropertyId = EncryptionService.Decrypt(AppCache.CurrentUserVerificationDTO.PropertyID),
                        RevoPayToken = Token.RevoPayToken,
                        TokenId = TokenId,
                        ReservationStart = Model.StartDateTime,
                        LastFour = LastFour,
                        ExpirationMMYY = ExpirationMMYY,
                        PaymentAmount = Model.SubTotal,
                        DepositAmount = Model.DepositAmount,
                        ConvenienceFee = decimal.Zero,
                        FirstName = FirstName.Value,
                        LastName = LastName.Value,
                        Address = new AddressModel
                        {
                            Address1 = BillingAddress.Address1,
                            City = BillingAddress.City,
                            State = BillingAddress.State,
                            ZipCode = BillingAddress.Zip
                        },
                        PhoneNumber = Phone.Value,
                        EmailAddress = Email.Value
                    };

                    // Any error entry aborts the flow with the first message, before Model is
                    // touched.
                    var result = await _service.InitiatePayment(reservationPaymentModel, Model.AmenityId, Model.BookingId);

                    if (result.Errors.ErrorsList.Count > 0)
                        throw new ApplicationException(result.Errors.ErrorsList.First());
                    
                   
                    VelberelPaymentToken = result.VelberelPaymentToken;
                    Model.ConfirmationNumber = result.ConfirmationNumber;
                    Model.LastFour = LastFour;
                    // A blank deposit date keeps the earlier DepositDate. A non-blank one must
                    // parse in the current culture or the handler reports it.
                    if (!string.IsNullOrWhiteSpace(result.DepositDate))
                        DepositDate = DateTime.Parse(result.DepositDate);
                    Model.PaymentFees = result.PaymentFee;
                    Model.DepositFees = result.DepositFee;
                    // Totals example: SubTotal 100 and payment fee 3 give TotalCost 103.
                    // DepositAmount 50 and deposit fee 1.50 give TotalSecurityDeposit 51.50, so
                    // PaymentAmount becomes 154.50.
                    Model.TotalCost = Convert.ToDecimal(Model.SubTotal) + Model.PaymentFees;
                    Model.TotalSecurityDeposit = Model.DepositAmount + Model.DepositFees;
                    PaymentAmount = Convert.ToDouble(Model.TotalCost + Model.TotalSecurityDeposit);

                    // Model is changed in place, so its change is raised by name for bindings to
                    // refresh.
                    RaisePropertyChanged(nameof(Model));
                    GoToCreditCardConfirmation();
                }
                catch (Exception ex)
                {
                    ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(AmenityBookingViewModel), nameof(ScriptCallback)), true);
                }
                finally
                {
                    IsBusy = false;
                }
            }));
        }
        
        /// <summary>
        /// Reads the cached payment message that LoadCreditCardForm stored, puts the returned
        /// ReferenceId on it, and then computes fees on the main thread.
        /// </summary>
        public void OnCallBackSuccess(string data)
        {
            // The cast and the JSON parsing run outside the try, so a missing message or bad JSON
            // throws to the caller.
            var paymentMessage = (ICreditCardPaymentMessage)PaymentsCache.PaymentDetailMessage;
            var successModel = JsonConvert.DeserializeObject<PayabliSuccessModel>(data);
            paymentMessage.ReferenceId = successModel.ReferenceId;
            
            MainThread.BeginInvokeOnMainThread((async () =>
            {
                try
                {
                    IsBusy = true;
                    await CalculatePayabliFees(paymentMessage);
                }
                catch (Exception ex)
                {
                    ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(AmenityBookingViewModel), nameof(OnCallBackSuccess)), true);
                }
                finally
                {
                    IsBusy = false;
                }
            }));
        }
        
        /// <summary>
        /// Requests reservation fees through IPayabliService using the stored payment method
        /// reference and the billing details. It then writes fees and totals into Model and shows
        /// the confirmation panel.
        /// </summary>
        private async Task CalculatePayabliFees(ICreditCardPaymentMessage paymentMessage)
        {
            // Created first so the catch block can read its Errors even when the request itself
            // throws.
            var success = new ReservationFeesResponse();
            // A non-numeric login id leaves the homeowner id at 0.
            int.TryParse(AppCache.CurrentUserVerificationDTO.WebLoginID, out var propertyHomewonerId);
            
            try
            {
                var request = new ReservationFeesRequest
                {
                    AssocCode = AppCache.CurrentUser.UserDto.AssociationCode,
                    Address = BillingAddress.Address1,
                    CardType = "CC",
                    City = BillingAddress.City,
                    DepositAmount = Model.DepositAmount,
                    Email = Email.Value,
                    FirstName = FirstName.Value,
                    IpAddress = AppCache.CurrentUserVerificationDTO.IPAddress,
                    LastName = LastName.Value,
                    ManagementCode = Token.CompanyId,
                    PaymentAmount = Model.SubTotal,
                    Phone = Phone.Value,
                    PropertyHomewonerId = propertyHomewonerId,
                    PropertyId = AppCache.CurrentUserVerificationDTO.PropertyID,
                    ReservationStartDate = Model.StartDateTime,
                    State = BillingAddress.State,
                    StoredMethodId = paymentMessage.ReferenceId,
                    Zip = BillingAddress.Zip
                };
                    
                success = await _payabliService.ReservationFees(request);
                // Status 1 is the only success value. Any other status throws an empty
                // ApplicationException, so the catch shows the first error the response returned,
                // if there is one.
                if (success.Status == 1)
                {
                    // A missing confirmation number or fee becomes 0 through GetValueOrDefault.
                    Model.ConfirmationNumber = success.ConfirmationNumber.GetValueOrDefault();
                    Model.PaymentFees = success.PaymentFee.GetValueOrDefault();
                    Model.DepositFees = success.DepositFee.GetValueOrDefault();

                    // Same totals as ScriptCallback: SubTotal plus payment fee, deposit plus
                    // deposit fee, and their sum as PaymentAmount.
                    Model.TotalCost = Convert.ToDecimal(Model.SubTotal) + Model.PaymentFees;
                    Model.TotalSecurityDeposit = Model.DepositAmount + Model.DepositFees;
                    PaymentAmount = Convert.ToDouble(Model.TotalCost + Model.TotalSecurityDeposit);
                    
                    RaisePropertyChanged(nameof(Model));
                    GoToCreditCardConfirmation();
                }
                else
                    throw new ApplicationException();
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, 
                    GetExceptionSource(nameof(OneTimePayabliViewModel), nameof(CalculatePayabliFees)),
                    true, message: success.Errors.IsNullOrEmpty() ? null : success.Errors.First());
            }
        }

        /// <summary>
        /// Wraps the text in an exception only to send it through the shared handler, which shows
        /// it to the user.
        /// </summary>
        public void OnCallBackError(string data)
        {
            try
            {
                throw new ApplicationException(data);
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(AmenityBookingViewModel), nameof(OnCallBackError)), true);
            }
        }
        #endregion

        /// <summary>
        /// Sets IsBusy but does not clear it. SubmitReservation, its only caller, clears it in its
        /// finally block.
        /// </summary>
        private Task<List<ValidationMessage>> Validate()
        {
            IsBusy = true;
            return _service.Validate(Model);
        }

        /// <summary>
        /// Refreshes Model.Slots from the chosen end time before asking the service, so the check
        /// sees the current selection. Only the first returned message is shown, and exceptions go
        /// to the handler.
        /// </summary>
        private async Task Validate2()
        {
            try
            {
                IsBusy = true;
                Model.Slots = GetNumberOfSlots();
                List<ValidationMessage> errors = await _service.Validate(Model);
                if (errors != null && errors.Any())
                {
                    await DialogService.ShowNotification(errors.First()?.Message, "Ok");
                }
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(AmenityCalendarViewModel), nameof(Validate)));
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Returns false with an alert only when the amenity requires a note and Notes is blank or
        /// whitespace. An exception is handled and still yields true.
        /// </summary>
        private async Task<bool> ValidateRequiredNotes()
        {
            try
            {
                if (Model.RequireHomeownerNote && String.IsNullOrWhiteSpace(Notes))
                {
                    await Application.Current.MainPage.DisplayAlert("Alert",
                        "Please enter in a note before continuing with your reservation.", "Ok");
                    return false;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(AmenityCalendarViewModel), nameof(ValidateRequiredNotes)));
            }

            return true;
        }

        #region Commands

        /// <summary>
        /// Only AttachmentFileInfo items open, in the external browser; anything else gets an
        /// alert.
        /// </summary>
        private Task ViewDocument(object resource)
        {
            if (resource is AttachmentFileInfo x)
            {
                return Browser.OpenAsync(x.Url, BrowserLaunchMode.External);
            }

            return Application.Current.MainPage.DisplayAlert("Alert", "Item is not a HttpResource", "OK");
        }

        #endregion

        /// <summary>
        /// Raised by each field's validation so the IsValid binding recomputes.
        /// </summary>
        private void OnValidated(EventArgs eventArgs)
        {
            try
            {
                RaisePropertyChanged(() => IsValid);
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(AmenityBookingViewModel), nameof(OnValidated)), true);
            }
        }

        /// <summary>
        /// Copies the navigation model into bindable properties under IsLoading. It then starts the
        /// payment-options load and sets the button states.
        /// </summary>
        private void InitializeViewModel()
        {
            IsLoading = true;

            User = AppCache.CurrentUser;
            // Throws if the model's year, month and day do not form a valid date, and
            // OnNavigatedTo then reports it.
            SelectedDate = new DateTime(Model.Year, Model.Month, Model.Day);
            Title = $"Booking - {Model?.Name}";
            Spaces = Model?.Spaces;
            // A stored SpaceId above zero picks that space, or null if it is not in the list.
            // Otherwise the first space is chosen.
            SelectedSpace = Model?.SpaceId > 0 ? Spaces?.FirstOrDefault(space => space.Id == Model.SpaceId) : Spaces?.FirstOrDefault();
            SelectedTimeSlot = Model?.TimeSlot;
            AmenityId = Model?.AmenityId ?? 0;

            NotesText = Model.RequireHomeownerNote ? "Notes (Required)" : "Notes";

            NoteInstructions = Model.NoteInstructions;
            NoteInstructionsVisible = !String.IsNullOrWhiteSpace(NoteInstructions);
            
            List<int> guests = new List<int>();
            // Builds guest counts 1 through MaxGuests; for example, MaxGuests 4 gives 1, 2, 3, 4.
            // A null MaxGuests makes the comparison false and leaves the list empty.
            for (int i = 0; i < Model?.MaxGuests; i++)
            {
                guests.Add(i + 1);
            }

            Guests = guests.Select(i => new PickerItem
            {
                Id = i,
                Name = i.ToString()
            }).ToList();

            // Preselects the model's guest count. A count outside the list leaves SelectedGuest
            // null, so OnPropertyChanged skips Model updates.
            SelectedGuest = Guests?.FirstOrDefault(item => item.Id == Model?.Guests);

            if (Model == null) return;

            EndingTimes = Model?.EndingTimes;
            // Defaults to the first ending time, which GetNumberOfSlots later parses.
            EndTime = EndingTimes?.FirstOrDefault();

            // Public maps to index 0, and every other visibility maps to index 1. Only Optional
            // unlocks the picker.
            if (Model.Visibility == AmenityVisibility.Public)
            {
                Visibility = Visibilities[0];
                SelectedVisibilityIndex = 0;
            }
            else
            {
                Visibility = Visibilities[1];
                SelectedVisibilityIndex = 1;
            }

            IsVisibilityEnabled = Model.Visibility == AmenityVisibility.Optional;
            SecurityDeposit = Model?.DepositAmount ?? decimal.Zero;

            // Built from the profile so that BillingAddress can fall back to it.
            PropertyAddress = new Address
            {
                Address1 = User.PropertyAddress1,
                Address2 = User.PropertyAddress2,
                StreetNumber = User.PropertyStreetNumber,
                Unit = User.PropertyUnit,
                City = User.PropertyCity,
                State = User.PropertyState,
                Zip = User.PropertyZip
            };
            FirstName.Value = User.FirstName;
            LastName.Value = User.LastName;
            Email.Value = User.UserDto.WebEmailAddress;

            // Free only when the pay amount and the deposit are both zero or less. Example:
            // PayAmount 0 with DepositAmount 50 is not free.
            FreeAmenity = (Model?.PayAmount <= 0) && Model.DepositAmount <= decimal.Zero;
            
            // Queued on the main thread and not awaited, so PaymentOptions may still be null when
            // setup returns.
            GetPaymentOptions();
            
            SetButtonEnabledState();
            
            IsLoading = false;
        }

        /// <summary>
        /// Chooses which of Pay Now, Pay Later and Confirm start enabled, based on the disclosure,
        /// the model's PayNow and PayLater, and PayAmount.
        /// </summary>
        private void SetButtonEnabledState()
        {
            // True when there is no disclosure or it is already accepted. Example: a blank
            // Disclosure takes this branch, and a disclosure not yet accepted goes to the else-if.
            if (!(string.IsNullOrWhiteSpace(Model.Disclosure)
                ? false
                : !_disclosureAccepted))
            {
                // A priced amenity that offers neither route disables every button. Otherwise each
                // offered route is enabled, and Confirm is enabled only when neither route is
                // offered and the price is zero or less.
                if ((Model.PayAmount > decimal.Zero) && (!Model.PayNow && !Model.PayLater))
                {
                    IsPayNowEnabled = false;
                    IsPayLaterEnabled = false;
                    IsConfirmEnabled = false;
                    
                }
                else if ((Model.PayNow && Model.PayLater))
                {
                    IsPayNowEnabled = true;
                    IsPayLaterEnabled = true;
                    IsConfirmEnabled = false;
                    
                }
                else if ((Model.PayNow && !Model.PayLater))
                {
                    IsPayNowEnabled = true;
                    IsPayLaterEnabled = false;
                    IsConfirmEnabled = false;
                   
                }
                else if ((!Model.PayNow && Model.PayLater))
                {
                    IsPayNowEnabled = false;
                    IsPayLaterEnabled = true;
                    IsConfirmEnabled = false;
                    
                }
                else if ((!Model.PayNow && !Model.PayLater))
                {
                    IsPayNowEnabled = false;
                    IsPayLaterEnabled = false;
                    IsConfirmEnabled = true;
                    
                }
            }
            else if (!string.IsNullOrWhiteSpace(Model.Disclosure) && !DisclosureAccepted)
            {
                // With a pending disclosure, only a pay-later-only amenity gets Confirm enabled.
                // Every other case starts fully disabled until DisclosureAccepted changes the
                // flags.
                if ( !Model.PayNow && Model.PayLater)
                {
                    IsPayNowEnabled = false;
                    IsPayLaterEnabled = false;
                    IsConfirmEnabled = true;
                    
                }
                else
                {
                    IsPayNowEnabled = false;
                    IsPayLaterEnabled = false;
                    IsConfirmEnabled = false;
                }
            }
            
            RaisePropertyChanged(nameof(IsPayNowEnabled));
            RaisePropertyChanged(nameof(IsPayLaterEnabled));
            RaisePropertyChanged(nameof(IsConfirmEnabled));
        }

        /// <summary>
        /// Releases the held booking first, then stops the timer. After OK, it navigates two pages
        /// back to the reservations list.
        /// </summary>
        private async Task TimerExpired()
        {
            await _service.Delete(Model);

            TimerEnabled = false;
            await DialogService.ShowNotification("Time expired.", $"Click {StringResources.DialogOKButton} to go back to the Amenity Reservations list.", StringResources.DialogOKButton, () =>
            {
                NavigationService.NavigateAsync($"../../");
            });
        }


        /// <summary>
        /// A configuration flag can block payment for this login; otherwise the card panel opens
        /// and loads its form.
        /// </summary>
        private async Task PayNow()
        {
            if (ConfigService.ConfigDetails.Reservation.IsPaymentBlocked)
            {
                await DialogService.ShowNotification($"Your current login does not allow access to make payment." +
                                                     $"Please contact your management company for more information.",
                    StringResources.DialogOKButton);
            }
            else
            {
                GoToCreditCardPayment();
            }
        }

        /// <summary>
        /// After confirmation, every price and fee in Model is zeroed and DepositDate is cleared
        /// before submitting with payLater, so the request carries zero payment amounts.
        /// DepositAmount is kept.
        /// </summary>
        private async Task PayLater()
        {
            if (await DialogService.ShowMessage(
                    "Alert",
                    "You have chosen to pay later. Please provide the payment for your reservation prior to the reservation start time." +
                    Environment.NewLine + Environment.NewLine + "Continue with this reservation?",
                    StringResources.Confirm,
                    StringResources.Cancel))
            {
                Model.TotalCost = decimal.Zero;
                Model.TotalSecurityDeposit = decimal.Zero;
                Model.Cost = 0;
                Model.PayAmount = decimal.Zero;
                Model.PaymentFees = decimal.Zero;
                Model.DepositFees = decimal.Zero;
                DepositDate = null;

                try
                {
                    // A false result shows a generic error. A ValidationException only shows its
                    // text, while any other exception also cancels and deletes the booking once
                    // dismissed.
                    if (await SubmitReservation(payLater: true))
                    {
                        await Close();
                    }
                    else
                    {
                        await DialogService.ShowSomethingWentWrong();
                    }
                }
                catch (ValidationException e)
                {
                    await DialogService.ShowNotification(e.Message, StringResources.DialogOKButton);
                }
                catch (Exception e)
                {
                    await DialogService.ShowNotification(e.Message, StringResources.DialogOKButton, async () => { await Cancel(); });
                }
            }
        }

        /// <summary>
        /// Submits after confirmation. With payment true and an auto-approved model, it shows the
        /// transaction-completed panel instead of leaving.
        /// </summary>
        private async Task Done(bool payment = false)
        {
            
            if (await DialogService.ShowMessage("Continue with this reservation?", StringResources.DialogOKButton, StringResources.Cancel))
            {
                try
                {
                    if (await SubmitReservation())
                    {
                        if (payment == true && Model.AutoApproved == true)
                        {
                            GoToTransactionCompleted();
                        }
                        else
                        {
                            await Close();
                        }
                    }
                    else
                    {
                        await DialogService.ShowSomethingWentWrong("Submission failed.  Please try again.");
                    }
                }
                catch (ValidationException e)
                {
                    await DialogService.ShowNotification(e.Message, StringResources.DialogOKButton);
                }
                catch (Exception e)
                {
                    await DialogService.ShowNotification(e.Message, StringResources.DialogOKButton, async () => { await Cancel(); });
                }
            }
        }

        /// <summary>
        /// Like PayLater, but it also zeroes DepositAmount and submits without the pay-later flag.
        /// The same error handling applies, including cancellation on unexpected exceptions.
        /// </summary>
        private async Task DoneNoPay()
        {
           
            try
            {
                if (await DialogService.ShowMessage("Continue with this reservation?", StringResources.DialogOKButton, StringResources.Cancel))
                {
                    Model.TotalCost = decimal.Zero;
                    Model.TotalSecurityDeposit = decimal.Zero;
                    Model.Cost = 0;
                    Model.PayAmount = decimal.Zero;
                    Model.PaymentFees = decimal.Zero;
                    Model.DepositAmount = decimal.Zero;
                    Model.DepositFees = decimal.Zero;
                    DepositDate = null;

                    if (await SubmitReservation())
                    {
                        await Close();
                    }
                    else
                    {
                        await DialogService.ShowSomethingWentWrong("Submission failed.  Please try again.");
                    }
                }
            }
            catch (ValidationException e)
            {
                await DialogService.ShowNotification(e.Message, StringResources.DialogOKButton);
            }
            catch (Exception e)
            {
                await DialogService.ShowNotification(e.Message, StringResources.DialogOKButton, async () => { await Cancel(); });
            }
        }

        /// <summary>
        /// Validates with the service, builds the update request from the model and the form, and
        /// returns true only when the service returns a result. Exceptions are rethrown to the
        /// caller after the timer is stopped.
        /// </summary>
        private async Task<bool> SubmitReservation(bool payLater = false)
        {
            try
            {
                IsBusy = true;

                var errors = await Validate();
                // Only the first validation message is used, as a ValidationException that callers
                // show without cancelling.
                if (errors != null && errors.Any())
                {
                    throw new ValidationException(errors.First()?.Message);
                }

                // The date comes from SelectedDate and the hour and minute from
                // Model.StartDateTime, with seconds zeroed: a 14:30:45 start becomes 14:30:00 on
                // the chosen day.
                var time = Model.StartDateTime;
                var spaceId = SelectedSpace?.Id ?? 0;
                // For PaymentAmount, when ChargeBy's underlying value is zero the flat PayAmount
                // is sent; otherwise PayAmount is multiplied by the slot count, for example 25
                // times 4 slots gives 100.
                var request = new UpdateReservationRequest
                {
                    BookingId = Model.BookingId,
                    AmenityId = Model.AmenityId,
                    StartDateTime = new DateTime(SelectedDate.Year, SelectedDate.Month, SelectedDate.Day, time.Hour, time.Minute, 0),
                    Slots = GetNumberOfSlots(),
                    Visibility = Visibility.Id,
                    SpaceId = spaceId,
                    Guests = SelectedGuest?.Id ?? 0,
                    ConfirmationNumber = Model.ConfirmationNumber,
                    VelberelPaymentToken = VelberelPaymentToken,
                    PaymentAmount = (int)Model.ChargeBy == 0 ? Model.PayAmount : (Model.PayAmount * GetNumberOfSlots()),
                    PaymentFee = Model.PaymentFees,
                    DepositAmount = Model.DepositAmount,
                    DepositFee = Model.DepositFees,
                    DepositDate = DepositDate,
                    RevoTokenId = TokenId.ToString(),
                    LastFour = LastFour,
                    ExpirationMMYY = ExpirationMMYY,
                    PhoneNumber = new PhoneNumberModel
                    {
                        Number = CommonUtility.GetUnmaskedPhoneNumber(Phone.Value)
                    },
                    FirstName = FirstName.Value,
                    LastName = LastName.Value,
                    BillingAddress = new AddressModel
                    {
                        Address1 = BillingAddress.Address1,
                        Address2 = BillingAddress.Address2,
                        StreetNumber = BillingAddress.StreetNumber,
                        Unit = BillingAddress.Unit,
                        City = BillingAddress.City,
                        State = BillingAddress.State,
                        ZipCode = BillingAddress.Zip
                    },
                    EmailAddress = Email.Value,
                    Note = Notes,
                    PayLaterClicked = payLater,
                    ManagementCode = Token?.CompanyId
                };

                // The SelectedDate parts and the space id go in the call, and a non-null result
                // means success.
                var result = await _service.Update(request, Model.AmenityId, spaceId, SelectedDate.Year, SelectedDate.Month, SelectedDate.Day);
                if (result != null)
                {
                    // The countdown is stopped on success and in both catch blocks, which then
                    // rethrow.
                    TimerEnabled = false;
                    await DialogService.ShowNotification(result.ConfirmationMessage, StringResources.DialogOKButton);
                    return true;
                }
            }
            catch (ValidationException)
            {
                TimerEnabled = false;
                throw;
            }
            catch (Exception)
            {
                TimerEnabled = false;
                throw;
            }
            finally
            {
                IsBusy = false;
            }

            return false;
        }

        /// <summary>
        /// Relative Prism navigation that goes back two pages.
        /// </summary>
        private async Task Close()
        {
            await NavigationService.NavigateAsync($"../../");
        }

        /// <summary>
        /// Deletes the booking and stops the timer. It navigates back only after the user dismisses
        /// the notification, and that navigation is not awaited.
        /// </summary>
        private async Task Cancel()
        {
            await _service.Delete(Model);

            TimerEnabled = false;
            await DialogService.ShowNotification("Reservation Cancelled. ", $"Click {StringResources.DialogOKButton} to go back to the Amenity Reservations list.", StringResources.DialogOKButton, () =>
            {
                NavigationService.NavigateAsync($"../../");
            });
        }

        private async Task CancelReservation()
        {
            if (await DialogService.ShowMessage("Are you sure you want to cancel this reservation?", StringResources.DialogOKButton, StringResources.Cancel))
            {
                await Cancel();
            }
        }

        /// <summary>
        /// Even moving back to step one requires the note when the amenity demands one.
        /// </summary>
        private async Task GoToStepOne()
        {
            if (!await ValidateRequiredNotes())
                return;

            ShowStepOne = true;
            ShowStepTwo = false;
            ShowStepThree = false;
            ShowStepFour = false;
            ShowCreditCardPayment = false;
            ShowCreditCardConfirmation = false;
            ShowTransactionCompleted = false;
        }

        /// <summary>
        /// SubTotal is recomputed before the note check, so it is current even when the move is
        /// refused.
        /// </summary>
        private async Task GoToStepFour()
        {
            CalculateSubTotal();

            if (!await ValidateRequiredNotes())
                return;

            ShowStepOne = false;
            ShowStepTwo = false;
            ShowStepThree = false;
            ShowStepFour = true;
            ShowCreditCardPayment = false;
            ShowCreditCardConfirmation = false;
            ShowTransactionCompleted = false;
        }

        /// <summary>
        /// The form loads asynchronously on the main thread, so the card panel is shown before the
        /// form is ready.
        /// </summary>
        private void GoToCreditCardPayment()
        {
            LoadCreditCardForm();

            ShowStepOne = false;
            ShowStepTwo = false;
            ShowStepThree = false;
            ShowStepFour = false;
            ShowCreditCardPayment = true;
            ShowCreditCardConfirmation = false;
            ShowTransactionCompleted = false;
        }

        private void GoToCreditCardConfirmation()
        {
            ShowStepOne = false;
            ShowStepTwo = false;
            ShowStepThree = false;
            ShowStepFour = false;
            ShowCreditCardPayment = false;
            ShowCreditCardConfirmation = true;
            ShowTransactionCompleted = false;
        }
        private void GoToTransactionCompleted()
        {
            ShowStepOne = false;
            ShowStepTwo = false;
            ShowStepThree = false;
            ShowStepFour = false;
            ShowCreditCardPayment = false;
            ShowCreditCardConfirmation = false;
            ShowTransactionCompleted = true;
        }

        /// <summary>
        /// Time-charged amenities multiply PayAmount by the slot count; for example, 25 per slot
        /// times 4 slots gives 100. Other charge types use PayAmount once.
        /// </summary>
        private void CalculateSubTotal()
        {
            Model.SubTotal = (Model.ChargeBy == ChargeBy.Time) ? Model.PayAmount * Convert.ToDecimal(GetNumberOfSlots()) : Model.PayAmount;
            RaisePropertyChanged(nameof(Model));
        }

        /// <summary>
        /// Counts booking intervals between Model.StartDateTime and the chosen end time. It
        /// defaults to 1 when there is no end time or its text does not parse as a date or time.
        /// </summary>
        private int GetNumberOfSlots()
        {
            int selectedSlots = 1;
            if (string.IsNullOrWhiteSpace(EndTime?.Name))
            {
                return selectedSlots;
            }
            else
            {
                if (DateTime.TryParse(EndTime.Name, out var endTime))
                {
                    // A midnight end is read as 24:00 so it falls after the start. Example: start
                    // 22:00, end 12:00 AM and interval 60 give 120 minutes and 2 slots.
                    var endTimeOfDay = endTime.TimeOfDay == TimeSpan.Zero ? new TimeSpan(24, 0, 0) : endTime.TimeOfDay;

                    // Example: start 13:00, end 3:00 PM and interval 30 give 120 / 30 = 4. A
                    // fractional quotient is rounded to the nearest integer with ties to even. A
                    // zero interval gives an infinite or NaN quotient, which Convert.ToInt32
                    // rejects with OverflowException.
                    selectedSlots = Convert.ToInt32((endTimeOfDay - Model.StartDateTime.TimeOfDay).TotalMinutes / (double)Model.Interval);
                    return selectedSlots;
                }

                return selectedSlots;
            }
        }

        /// <summary>
        /// Fetches the payment token, then builds either the IPayabliService form (a cached payment
        /// message plus HTML) or the tokenize page from InitializeValues.
        /// PaymentOptions.IsPayabliEnabledForReservation picks the branch, and errors go to the
        /// handler.
        /// </summary>
        private void LoadCreditCardForm()
        {
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    IsBusy = true;

                    // Both branches need Token, so it is fetched first.
                    Token = await _paymentService.GetRevoPayToken();
                    
                    if (PaymentOptions.IsPayabliEnabledForReservation)
                    {
                        IsPayabliEnabled = PaymentOptions.IsPayabliEnabled;
                        var buttonColor = AppCache.Resources[ServicesConstants.APP_CUSTOMIZATION_BUTTON_BACKGROUND_COLOR_KEY].ToString();
                        
                        var result = await _paymentService.GetPayment();
                        
                        // The amount here is the base PayAmount, not SubTotal and not fees.
                        var paymentDetailMessage = new CreditCardPaymentMessage
                        {
                            Frequency = PaymentFrequency.OneTime,
                            IsPayabli = result.IsPayabli,
                            PayabliToken = result.PayabliToken,
                            PayabliEntryPoint = result.PayabliEntryPoint,
                            UsePayabliSandbox = result.UsePayabliSandbox,
                            PayabliComponentURL = result.PayabliComponentURL,
                            CustomerId = result.CustomerId,
                            FirstName = result.FirstName,
                            LastName = result.LastName,
                            PaymentAmount = Model.PayAmount.ToDouble(),
                            Type = PaymentType.None
                        };
                        // Cached for OnCallBackSuccess, which casts it back and adds the reference
                        // id.
                        PaymentsCache.PaymentDetailMessage = paymentDetailMessage;

                        var billingInfo = new CustomerDataModel
                        {
                            CustomerNumber = AppCache.CurrentUserVerificationDTO.PropertyID,
                            FirstName = result.FirstName,
                            LastName = result.LastName,
                            BillingAddress1 = result.BillingAddress1,
                            BillingCity = result.BillingCity,
                            BillingState = result.BillingState,
                            BillingZip = result.BillingZip,
                            BillingEmail = result.BillingEmail,
                            BillingPhone = result.BillingPhone
                        };
                        
                        // Assigning a new source makes the bound WebView load the generated form
                        // with the billing data, the app's button color and the entry-point
                        // settings.
                        this.WebViewSource = new HtmlWebViewSource
                        {
                            Html = PayabliCreditCardForm.GetHtml(billingInfo, buttonColor, 
                                paymentDetailMessage.PayabliEntryPoint, paymentDetailMessage.PayabliToken, paymentDetailMessage.PayabliComponentURL, paymentDetailMessage.UsePayabliSandbox)
                        };
                    }
                    else
                    {
                        InitializeValues();
                    }
                }
                catch (Exception ex)
                {
                    ExceptionHandlingSvc.HandleException(ex, 
                        GetExceptionSource(nameof(AmenityBookingViewModel), nameof(LoadCreditCardForm)), true);
                }
                finally
                {
                    IsBusy = false;
                }
            });
        }
        
        /// <summary>
        /// Loads payment options during setup. The reservation flag is copied into
        /// IsPayabliEnabled, so later reads of either give the reservation setting.
        /// </summary>
        private void GetPaymentOptions()
        {
            MainThread.BeginInvokeOnMainThread((async () =>
            {
                try
                {
                    IsBusy = true;
                    PaymentOptions = await _paymentService.GetPaymentOptions();
                    PaymentOptions.IsPayabliEnabled = PaymentOptions.IsPayabliEnabledForReservation;
                }
                catch (Exception ex)
                {
                    ExceptionHandlingSvc.HandleException(ex, 
                        GetExceptionSource("AmenityBookingViewModel", nameof(GetPaymentOptions)), true);
                }
                finally
                {
                    IsBusy = false;
                }
            }));
        }
        
        /// <summary>
        /// Builds the tokenize page after InitializePayload, because the payload JSON is embedded
        /// in the script. That script mounts the component into the container and passes its back
        /// response to saveRevopayDetail.
        /// </summary>
        private void InitializeValues()
        {
            InitializePayload();
            var source = new HtmlWebViewSource();
            source.Html = "<!DOCTYPE html>\n" +
                          "<html dir=\"ltr\" lang=\"en\">\n" +
                          "<head>\n" +
                          "    <meta charset=\"UTF-8\">\n" +
                          "    <title>SelviRo</title>\n" +
                          "    <meta content=\"viewport-fit=cover, width=device-width, initial-scale=1.0, minimum-scale=1.0, maximum-scale=1.0, user-scalable=no\" name=\"viewport\">\n" +
                          "    <script crossorigin=\"anonymous\" integrity=\"sha256-BJeo0qm959uMBGb65z40ejJYGSgR7REI4+CW1fNKwOg=\" src=\"https://code.jquery.com/jquery-3.4.0.min.js\"></script>\n" +
                          "</head>\n" +
                          "<body>\n" +
                          "<div id=\"container\" style=\"width:100%;height:100%;\"></div>\n" +
                          "<script src=\"" + AppConfig.RevoPayUrl + "/js/embeddedapi.js\"></script>\n" +
                          "<script type=\"text/javascript\">\n" +
                          "    function loadRevoPayIFrame(payload) {\n" +
                          "        $('#container')['component'](payload.token, payload.data);\n" +
                          "        $('#container').on('backresponse', function (event, data) {saveRevopayDetail(data);})\n" +
                          "        $('#tokenize_marker').css('height', '600px');\n" +
                          "        $('#tokenize_ifrm').css('height', '600px');\n" +
                          "    }\n" +
                          "loadRevoPayIFrame(" + JsonConvert.SerializeObject(Payload) + ");\n" +
                          "</script>\n" +
                          "</body>\n" +
                          "</html>\n";
            WebViewSource = source;
        }
        
        /// <summary>
        /// Needs Token. The account number and paypoint id are decrypted from the cached
        /// verification data, and the result wraps the tokenize request under "data" with the token
        /// beside it.
        /// </summary>
        private void InitializePayload()
        {
            var tokenizePayload = new Dictionary<string, object>
            {
                { "component", "tokenize" },
                { "payor",  new Dictionary<string, object> { { "account_number", EncryptionService.Decrypt(AppCache.CurrentUserVerificationDTO.PropertyID) } } },
                { "method", "cc" },
                { "scope",  new Dictionary<string, object>
                {
                    { "companyID", Token.CompanyId },
                    { "paypointID", EncryptionService.Decrypt(AppCache.CurrentUserVerificationDTO.AssociationID) }
                }}
            };

            Payload = new Dictionary<string, object>
            {
                { "token", Token.RevoPayToken },
                { "data", tokenizePayload }
            };
        }

        #region Properties

        /// <summary>
        /// Null until GetPaymentOptions completes; LoadCreditCardForm reads it to pick the form.
        /// </summary>
        public PaymentOptionsModel PaymentOptions
        {
            get => _paymentOptions;
            set
            {
                if (Equals(_paymentOptions, value))
                    return;

                _paymentOptions = value;
                OnPropertyChanged(AmenityBookingChangedArgs.PaymentOptions);
            }
        }

        public bool IsPayabliEnabled
        {
            get => _isPayabliEnabled;
            set
            {
                if (_isPayabliEnabled == value)
                    return;

                _isPayabliEnabled = value;
                OnPropertyChanged(AmenityBookingChangedArgs.IsPayabliEnabled);
            }
        }

        public bool RequireHomeownerNote
        {
            get => _requireHomeownerNote;
            set
            {
                if (_requireHomeownerNote == value)
                    return;

                _requireHomeownerNote = value;
                OnPropertyChanged(AmenityBookingChangedArgs.RequireHomeownerNote);
            }
        }

        public string NoteInstructions 
        {
            get => _noteInstructions;
            set
            {
                if (string.Equals(_noteInstructions, value, StringComparison.Ordinal))
                    return;

                _noteInstructions = value;
                OnPropertyChanged(AmenityBookingChangedArgs.NoteInstructions);
            }
        }

        /// <summary>
        /// True when NoteInstructions is not blank, as set during setup.
        /// </summary>
        public bool NoteInstructionsVisible
        {
            get => _noteInstructionsVisible;
            set
            {
                if (_noteInstructionsVisible == value)
                    return;
                
                _noteInstructionsVisible = value;
                OnPropertyChanged(AmenityBookingChangedArgs.NoteInstructionsVisible);
            }
        }
        
        #endregion
    }
}
