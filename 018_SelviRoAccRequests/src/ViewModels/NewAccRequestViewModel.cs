/*
 * Drives the form for filing a new ACC request. When the page is first opened it loads a request
 * template and the status types, then fills entries from the user data service and the template.
 * On submit it validates, builds a text summary and an HTML table of the entries, sends the
 * request, and then uploads each attachment. Two modes share the class: a plain request checks
 * only Description and a status type, while a custom request checks the entries the template
 * displays plus its custom fields. IsFormValid reruns Validate on every read, so setters that feed
 * Validate raise IsFormValid, and the validated entries do so through OnEntryValidated. Save needs
 * the template loaded first, because the field-list builders all read Template and CustomFields.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using SelviRo.AccRequests.Models;
using SelviRo.AccRequests.Services;
using SelviRo.Config.Services;
using SelviRo.Core.Enums;
using SelviRo.Core.Localization;
using SelviRo.Core.Models;
using SelviRo.Core.Services;
using SelviRo.Core.Utility;
using SelviRo.Core.ViewModels;
using Newtonsoft.Json;
using Prism.Navigation;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SelviRo.AccRequests.ViewModels
{
    /// <summary>
    /// Picks attachments through members of AttachmentViewModelBase. The picked items wait in
    /// Attachments until Save has stored the request and has a request id to upload them against.
    /// </summary>
    public class NewAccRequestViewModel : AttachmentViewModelBase, INewAccRequestViewModel
    {
        /// <summary>
        /// Bounds on Description length, applied only in the plain mode of Validate. A Description
        /// of 2 or 7001 characters fails; one of 3 or 7000 passes.
        /// </summary>
        private const int MaxLength = 7000;
        private const int MinLength = 3;
        private readonly IACCRequestServices _requestServices;
        private readonly IUserDataService _userDataService;
        /// <summary>
        /// Set once per load from Template.CustomFields and null until the template arrives.
        /// ValidateCustomFields skips its field checks while it is null, and GetCustomFieldList
        /// iterates it with no null check.
        /// </summary>
        private ObservableCollection<CustomAccRequestField> _customFields;

        /// <summary>
        /// Each entry object is created by these initializers and subscribed to OnEntryValidated in
        /// the constructor. Destroy removes the same subscriptions from whatever objects the
        /// properties hold then.
        /// </summary>
        private ValidatableObject<string> _associationName = new ValidatableObject<string>();
        private ValidatableObject<string> _todayDate = new ValidatableObject<string>();
        private ValidatableObject<string> _ownerName = new ValidatableObject<string>();
        private ValidatableObject<string> _accountNumber = new ValidatableObject<string>();
        private ValidatableObject<string> _zip = new ValidatableObject<string>();
        private ValidatableObject<string> _address = new ValidatableObject<string>();
        private ValidatableObject<string> _homePhone = new ValidatableObject<string>();
        private ValidatableObject<string> _workPhone = new ValidatableObject<string>();
        private ValidatableObject<string> _cellPhone = new ValidatableObject<string>();
        private ValidatableObject<string> _emailAddress = new ValidatableObject<string>();
        private ValidatableObject<string> _accTypeDescription = new ValidatableObject<string>();
        /// <summary>
        /// Holds the same address as Address but joined with spaces only. GetFieldList sends this
        /// one, because Save turns every comma into a line or row break.
        /// </summary>
        private ValidatableObject<string> _pdfAddress = new ValidatableObject<string>();
        
        private string _description;
        private CustomACCTemplateResponse _template;
        /// <summary>
        /// Both planned dates get defaults when the view model is built. The start is the
        /// construction time and the completion is one calendar month after it.
        /// </summary>
        private DateTime? _plannedStartDate = DateTime.Now;
        private DateTime? _plannedCompletionDate = DateTime.Now.AddMonths(1);
        bool _acknowledge1isChecked;
        bool _acknowledge2isChecked;
        bool _isPaidACCChecked;
        bool _acknowledge3isChecked;
        bool _isCustomACC;
        bool _isPaidAcc;
        decimal _convenienceFee;
        IEnumerable<ACCStatusTypeModel> _statusTypes;
        private ACCStatusTypeModel _selectedStatusType;
        private ObservableCollection<AttachmentModel> _attachments = new ObservableCollection<AttachmentModel>();
        /// <summary>
        /// Flags set from outside this class through their public setters. Both start false, so in
        /// custom mode IsFormValid stays false until both are set true.
        /// </summary>
        private bool _customFieldValidators;
        private bool _customFieldEntryValidators;

        /// <summary>
        /// The entries are subscribed here, before any navigation, so their validation events raise
        /// IsFormValid even before the template has loaded.
        /// </summary>
        public NewAccRequestViewModel(
            IACCRequestServices requestServices,
            IPhotoService photoService,
            IUserDataService userDataService,
            IConfigService configService) : base(photoService,configService)
        {
            _requestServices = requestServices;
            _userDataService = userDataService;
            InitializeValidatableObjects();
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            // Only initialize the model if we are navigation -TO- the view and not navigation back
            if(parameters.GetNavigationMode() != NavigationMode.New)
            {
                return;
            }
            // The load runs as a fire-and-forget call on the main thread. The base call below runs
            // before the template arrives, and until then Template and CustomFields are null. Any
            // exception thrown here is caught and reported below.
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    IsBusy = true;
                    // Template is assigned before every later step, since the custom-field setup
                    // and InitializeModel both read it.
                    var customACCTemplateResponse =  await _requestServices.GetCustomACCRequestTemplate();
                    Template = customACCTemplateResponse;
                  
                    // Visible date fields with no value get the current time. This lets the
                    // required-date check in ValidateCustomFields pass for them and lets
                    // GetCustomFieldList read OtherFieldDateValue.Value.
                    Template.CustomFields.Where(field => field.IsVisibleDate && !field.OtherFieldDateValue.HasValue).ToList()
                        .ForEach(field => { field.OtherFieldDateValue = DateTime.Now; });
                    
                    CustomFields = new ObservableCollection<CustomAccRequestField>(Template.CustomFields);
                    var statusTypes = await _requestServices.GetACCStatusTypes();
                    StatusTypes = statusTypes;
                    // The navigation parameter under the key isCustomACC carries the mode, the
                    // paid flag and the fee. IsCustomAcc is set only after Template, so
                    // custom-mode validation finds a template.
                    var isCustomAcc = parameters.GetValue<ACCRequestType>("isCustomACC");
                    IsCustomAcc = isCustomAcc.IsCustomACC;
                    IsPaidACC = isCustomAcc.IsPaidACC;
                    ConvenienceFee = isCustomAcc.ConvenienceFee;

                    // Runs last because it copies entry values out of Template.
                    InitializeModel(_userDataService.GetUser());
                }
                catch (Exception e)
                {
                    ExceptionHandlingSvc.HandleException(e, GetExceptionSource(nameof(NewAccRequestViewModel), nameof(OnNavigatedTo)), true);
                }
                finally
                {
                    IsBusy = false;
                }
            });

            base.OnNavigatedTo(parameters);
        }

        /// <summary>
        /// Removes the twelve OnValidated subscriptions made in InitializeValidatableObjects before
        /// the base teardown runs.
        /// </summary>
        public override void Destroy()
        {
            AccountNumber.OnValidated -= OnEntryValidated;
            AccTypeDescription.OnValidated -= OnEntryValidated;
            Address.OnValidated -= OnEntryValidated;
            AssociationName.OnValidated -= OnEntryValidated;
            CellPhone.OnValidated -= OnEntryValidated;
            EmailAddress.OnValidated -= OnEntryValidated;
            HomePhone.OnValidated -= OnEntryValidated;
            OwnerName.OnValidated -= OnEntryValidated;
            PdfAddress.OnValidated -= OnEntryValidated;
            TodayDate.OnValidated -= OnEntryValidated;
            WorkPhone.OnValidated -= OnEntryValidated;
            Zip.OnValidated -= OnEntryValidated;

            base.Destroy();
        }

        /// <summary>
        /// A back press shows the same Yes/No prompt as the cancel button. The result is true only
        /// when the user confirmed and the page went back.
        /// </summary>
        public override async Task<bool> GoBackButtonPressed()
        {
            return await Cancel();
        }

        /// <summary>
        /// Returns true on every call; back presses are routed through GoBackButtonPressed and
        /// Cancel instead.
        /// </summary>
        public override bool SkipBaseGoBack()
        {
            return true;
        }

        public override HelpTextModule HelpTextModuleName => HelpTextModule.ACC;

        #region Commands

        /// <summary>
        /// Each read builds a new Command wrapping Save, and Save's bool result is discarded. The
        /// attachment handlers raise a change for this property, so bindings read it again.
        /// </summary>
        public Command OnSubmitTapped
        {
            get
            {
                return new Command(async () => await Save());
            }
        }

        public Command OnCancelTapped
        {
            get
            {
                return new Command(async () => await Cancel());
            }
        }

        public Command OnAddAttachmentTapped
        {
            get { return new Command(async () => await AddAttachmentTapped()); }
        }

        /// <summary>
        /// The command parameter is the item to remove. Anything that is not an AttachmentModel is
        /// ignored without a prompt.
        /// </summary>
        public Command OnRemoveAttachmentTapped
        {
            get { return new Command(async (attachment) => await RemoveAttachmentTapped(attachment)); }
        }

        #endregion

        #region Properties

        /// <summary>
        /// The four branches reduce to IsCustomAcc alone. Custom and paid gives true, custom and
        /// unpaid gives true, and both plain cases give false. Save uses this to choose the service
        /// call that also sends the HTML table.
        /// </summary>
        public bool ShowCustomTemplate
        {
            get
            {
                if(IsCustomAcc && IsPaidACC)
                {
                    return true;
                }
                else if(!IsCustomAcc && !IsPaidACC)
                {
                    return false;
                }
                else if(IsCustomAcc && !IsPaidACC)
                {
                    return true;
                }
                else if(!IsCustomAcc && IsPaidACC)
                {
                    return false;
                }
                return false;
            }
        }

        /// <summary>
        /// Runs the full Validate on every read and passes only when no errors come back. In custom
        /// mode the two externally set flags must also be true. With no template, custom-mode
        /// Validate reports the template as missing, so this returns false.
        /// </summary>
        public bool IsFormValid
        {
            get
            {
                if (IsCustomAcc)
                {
                    return CustomFieldValidators && CustomFieldEntryValidators && IsIt.NullOrEmpty(Validate());
                }
                return IsIt.NullOrEmpty(Validate());
            }
        }
        /// <summary>
        /// Raises IsFormValid because ValidateCustomFields, called from Validate in custom mode,
        /// reads this collection.
        /// </summary>
        public ObservableCollection<CustomAccRequestField> CustomFields
        {
            get => _customFields;
            private set
            {
                if (Equals(_customFields, value))
                    return;

                _customFields = value;
                OnPropertyChanged(nameof(IsFormValid));
                OnPropertyChanged(nameof(CustomFields));
            }
        }

        public ValidatableObject<string> AssociationName
        {
            get => _associationName;
            set
            {
                if (Equals(_associationName, value))
                    return;
                _associationName = value;
                OnPropertyChanged(nameof(IsFormValid));
                OnPropertyChanged(nameof(AssociationName));
            }
        }

        public ValidatableObject<string> TodayDate
        {
            get => _todayDate;
            set
            {
                if (Equals(_todayDate, value))
                    return;
                _todayDate = value;
                OnPropertyChanged(nameof(IsFormValid));
                OnPropertyChanged(nameof(TodayDate));
            }
        }

        public ValidatableObject<string> OwnerName

        {
            get => _ownerName;

            set
            {
                if (Equals(_ownerName, value))
                    return;
                _ownerName = value;
                OnPropertyChanged(nameof(IsFormValid));
                OnPropertyChanged(nameof(OwnerName));
            }
        }

        /// <summary>
        /// Raises no IsFormValid change, since Validate never reads this entry. GetFieldList sends
        /// Template.AccountNumber rather than this value.
        /// </summary>
        public ValidatableObject<string> AccountNumber
        {
            get => _accountNumber;

            set
            {
                if (Equals(_accountNumber, value))
                    return;
                _accountNumber = value;
                OnPropertyChanged(nameof(AccountNumber));
            }
        }

        public ValidatableObject<string> Zip
        {
            get => _zip;
            set
            {
                if (Equals(_zip, value))
                    return;
                _zip = value;
                OnPropertyChanged(nameof(IsFormValid));
                OnPropertyChanged(nameof(Zip));
            }
        }

        public ValidatableObject<string> Address
        {
            get => _address;
            set
            {
                if (Equals(_address, value))
                    return;

                _address = value;
                OnPropertyChanged(nameof(IsFormValid));
                OnPropertyChanged(nameof(Address));
            }
        }



        public ValidatableObject<string> HomePhone
        {
            get => _homePhone;
            set
            {
                if (Equals(_homePhone, value))
                    return;
                _homePhone = value;
                OnPropertyChanged(nameof(IsFormValid));
                OnPropertyChanged(nameof(HomePhone));
            }
        }

        public ValidatableObject<string> WorkPhone
        {
            get => _workPhone;
            set
            {
                if (Equals(_workPhone, value))
                    return;
                _workPhone = value;
                OnPropertyChanged(nameof(IsFormValid));
                OnPropertyChanged(nameof(WorkPhone));
            }
        }

        public ValidatableObject<string> CellPhone
        {
            get => _cellPhone;
            set
            {
                if (Equals(_cellPhone, value))
                    return;
                _cellPhone = value;
                OnPropertyChanged(nameof(IsFormValid));
                OnPropertyChanged(nameof(CellPhone));
            }
        }

        public ValidatableObject<string> EmailAddress
        {
            get => _emailAddress;
            set
            {
                if (Equals(_emailAddress, value))
                    return;
                _emailAddress = value;
                OnPropertyChanged(nameof(IsFormValid));
                OnPropertyChanged(nameof(EmailAddress));
            }
        }

        
        /// <summary>
        /// Raises no IsFormValid change; neither Validate nor any field list reads this entry.
        /// </summary>
        public ValidatableObject<string> AccTypeDescription
        {
            get => _accTypeDescription;
            set
            {
                if (Equals(_accTypeDescription, value))
                    return;
                _accTypeDescription = value;
                OnPropertyChanged(nameof(AccTypeDescription));
            }
        }

        /// <summary>
        /// Raises no IsFormValid change; only GetFieldList reads this value, as the address text it
        /// sends.
        /// </summary>
        public ValidatableObject<string> PdfAddress
        {
            get => _pdfAddress;
            set
            {
                if (Equals(_pdfAddress, value))
                    return;
                _pdfAddress = value;
                OnPropertyChanged(nameof(PdfAddress));
            }
        }
        /// <summary>
        /// Compared ordinally, so any character change, including case, counts as new. Validate
        /// reads it only in plain mode, and GetFieldList sends it as OtherAccType when it is not
        /// empty.
        /// </summary>
        public string Description
        {
            get => _description;
            set
            {
                if (string.Equals(_description, value, StringComparison.Ordinal))
                    return;

                _description = value;
                OnPropertyChanged(nameof(IsFormValid));
                OnPropertyChanged(nameof(Description));
            }
        }
        public CustomACCTemplateResponse Template
        {
            get => _template;
            private set
            {
                if (Equals(_template, value))
                    return;

                _template = value;
                OnPropertyChanged(nameof(IsFormValid));
                OnPropertyChanged(nameof(Template));
            }
        }

        /// <summary>
        /// Save copies this into Template.PlannedStartDate with the time of day dropped. In custom
        /// mode Validate requires it only when the template both displays and requires it.
        /// </summary>
        public DateTime? PlannedStartDate
        {
            get => _plannedStartDate;
            set
            {
                if (Equals(_plannedStartDate, value))
                    return;
                _plannedStartDate = value;
                OnPropertyChanged(nameof(IsFormValid));
                OnPropertyChanged(nameof(PlannedStartDate));
            }
        }

        public DateTime? PlannedCompletionDate
        {
            get => _plannedCompletionDate;
            set
            {
                if (Equals(_plannedCompletionDate, value))
                    return;
                _plannedCompletionDate = value;
                OnPropertyChanged(nameof(IsFormValid));
                OnPropertyChanged(nameof(PlannedCompletionDate));
            }
        }

        /// <summary>
        /// In custom mode this is required when the template displays the first acknowledgement.
        /// GetAcknowledgementList sends it only when it is checked and the template has text for
        /// it.
        /// </summary>
        public bool Acknowledge1isChecked
        {
            get => _acknowledge1isChecked;
            set
            {
                if (_acknowledge1isChecked == value)
                    return;
                _acknowledge1isChecked = value;
                OnPropertyChanged(nameof(IsFormValid));
                OnPropertyChanged(nameof(Acknowledge1isChecked));
            }
        }

        public bool Acknowledge2isChecked
        {
            get => _acknowledge2isChecked;
            set
            {
                if (_acknowledge2isChecked == value)
                    return;
                _acknowledge2isChecked = value;
                OnPropertyChanged(nameof(IsFormValid));
                OnPropertyChanged(nameof(Acknowledge2isChecked));
            }
        }
        /// <summary>
        /// No other member of this class reads this flag, so it raises only its own change.
        /// </summary>
        public bool IsPaidACCChecked
        {
            get => _isPaidACCChecked;
            set
            {
                if (_isPaidACCChecked == value)
                    return;
                _isPaidACCChecked = value;
                OnPropertyChanged(nameof(IsPaidACCChecked));
            }
        }

        public bool Acknowledge3isChecked
        {
            get => _acknowledge3isChecked;
            set
            {
                if (_acknowledge3isChecked == value)
                    return;
                _acknowledge3isChecked = value;
                OnPropertyChanged(nameof(IsFormValid));
                OnPropertyChanged(nameof(Acknowledge3isChecked));
            }
        }

        public bool IsCustomAcc
        {
            get => _isCustomACC;
            set
            {
                if (_isCustomACC == value)
                    return;
                _isCustomACC = value;
                OnPropertyChanged(nameof(ShowCustomTemplate));
                OnPropertyChanged(nameof(IsFormValid));
                OnPropertyChanged(nameof(IsCustomAcc));
            }
        }

        /// <summary>
        /// Raises ShowCustomTemplate but not IsFormValid, since validation never reads this flag.
        /// </summary>
        public bool IsPaidACC
        {
            get => _isPaidAcc;
            set
            {
                if (_isPaidAcc == value)
                    return;
                _isPaidAcc = value;
                OnPropertyChanged(nameof(ShowCustomTemplate));
                OnPropertyChanged(nameof(IsPaidACC));

            }
        }

        /// <summary>
        /// Set from the navigation parameter; nothing else in this class reads it.
        /// </summary>
        public decimal ConvenienceFee
        {
            get => _convenienceFee;
            private set
            {
                if (Equals(_convenienceFee, value))
                    return;
                _convenienceFee = value;
                OnPropertyChanged(nameof(ConvenienceFee));
            }
        }

        public IEnumerable<ACCStatusTypeModel> StatusTypes
        {
            get => _statusTypes;
            private set
            {
                if (Equals(_statusTypes, value))
                    return;
                _statusTypes = value;
                OnPropertyChanged(nameof(StatusTypes));
            }
        }


        /// <summary>
        /// Required in both validation modes. GetFieldList and both service calls in Save
        /// dereference it once validation has passed.
        /// </summary>
        public ACCStatusTypeModel SelectedStatusType
        {
            get => _selectedStatusType;
            set
            {
                if (Equals(_selectedStatusType, value))
                    return;
                _selectedStatusType = value;
                OnPropertyChanged(nameof(IsFormValid));
                OnPropertyChanged(nameof(SelectedStatusType));
            }
        }

        /// <summary>
        /// The attachment handlers add and remove items in place, which bypasses this setter, so
        /// they raise the changes themselves. In custom mode Validate requires an item only when
        /// the template both shows and requires attachments.
        /// </summary>
        public ObservableCollection<AttachmentModel> Attachments
        {
            get => _attachments;
            set
            {
                if (Equals(_attachments, value))
                    return;
                _attachments = value;
                OnPropertyChanged(nameof(IsFormValid));
                OnPropertyChanged(nameof(Attachments));
            }
        }

        public bool CustomFieldValidators
        {
            get => _customFieldValidators;
            set
            {
                if (_customFieldValidators == value)
                    return;
                _customFieldValidators = value;
                OnPropertyChanged(nameof(IsFormValid));
                OnPropertyChanged(nameof(CustomFieldValidators));
            }
        }

        public bool CustomFieldEntryValidators
        {
            get => _customFieldEntryValidators;
            set
            {
                if (_customFieldEntryValidators == value)
                    return;
                _customFieldEntryValidators = value;
                OnPropertyChanged(nameof(IsFormValid));
                OnPropertyChanged(nameof(CustomFieldEntryValidators));
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Validates and shows the errors, asks for confirmation, copies the planned dates into
        /// Template, collects the entries, builds the payload, stores the request, then uploads
        /// attachments. It returns true only when the request is saved and every upload succeeds. A
        /// refused confirmation, failed save, failed upload or caught exception returns false, and
        /// the page stays open.
        /// </summary>
        private async Task<bool> Save()
        {
            // Client side validation

            var validationErrors = Validate();
            // All error messages go into one dialog, one per line. For example, a plain request
            // with no Description and no status type shows a Description line and an ACCType line.
            if (validationErrors.Count > 0)
            {
                var sb = new StringBuilder();

                foreach (var validationError in validationErrors)
                {
                    sb.AppendLine(validationError.Value);
                }

               await DialogService.ShowErrorMessage(sb.ToString(), "Validation Errors");
               return false;
            }
            var confirmSave = await DialogService.ShowMessage(StringResources.AccRequestSaveConfirmation,
            StringResources.DialogYes, StringResources.DialogNo);
            if (confirmSave == false)
                return false;

            try
            {
                IsBusy = true;
                // The date is formatted and parsed again so the template holds a date with no time
                // of day. Both steps use the invariant culture, so MM/dd/yyyy reads back correctly
                // in every device culture.
                if (PlannedStartDate.HasValue)
                    Template.PlannedStartDate = Convert.ToDateTime((PlannedStartDate.Value.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture);

                if (PlannedCompletionDate.HasValue)
                    Template.PlannedCompletionDate = Convert.ToDateTime((PlannedCompletionDate.Value.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture);

                // GetFieldList reads the planned dates just copied into Template, so this call
                // must come after those copies.
                var fields = GetFieldList();
                var customFields = GetCustomFieldList();

                var ackFields = GetAcknowledgementList();
                
                // Custom and acknowledgement entries go after the standard ones, skipping any
                // string already in the list. The filter is run to a list before AddRange, so two
                // identical entries within the same added list both stay.
                fields.AddRange(customFields.Where(item => fields.Contains(item) == false).ToList());
                fields.AddRange(ackFields.Where(item => fields.Contains(item) == false).ToList());

                // The fee line is added only for a positive amount whose en-US currency text is
                // not empty.
                if (Template.FeeAmount > 0 && !IsIt.NullOrEmpty(Template.FeeAmount.ToEnUsCurrencyFormat()))
                {
                    fields.Add("Request Fee` : " + Template.FeeAmount.ToEnUsCurrencyFormat());
                }
                // Builds the plain summary from the JSON array of entries. Each comma becomes
                // '<br>', and the '{}' marker, brackets, backslashes, quotes and '*' are removed.
                // For example, entries 'Heading {}' and 'Zip : 123' end as 'Heading <br>Zip :
                // 123'. A comma inside any value also becomes a break.
                string pdfData = JsonConvert.SerializeObject(fields).Replace(",", "<br>").Replace("{}", "").Replace(":", ":").Replace(":", ":").Replace("[", "").Replace("]", "").Replace("\\", "").Replace("\"", "").Replace("*", "");

                ACCRequestResponseModel response;
                if (ShowCustomTemplate)
                {
                    // Builds HTML rows from the same JSON. Each comma closes a row and opens the
                    // next, each ':' and '*' closes a cell and opens another, and the marker,
                    // brackets, backslashes and quotes are removed. For example, 'Heading {}' and
                    // 'Zip : 123' give 'Heading </td> </tr> <tr> <td>Zip </td><td> 123'.
                    string imageBase64 = JsonConvert.SerializeObject(fields).Replace(",", "</td> </tr> <tr> <td>").Replace("{}", "").Replace(":", "</td><td>").Replace(":", ":").Replace("[", "").Replace("]", "").Replace("\\", "").Replace("\"", "").Replace("*", "</td><td>");
                    // Wraps the rows in one centered, bordered table. The opening cell spans both
                    // columns and holds the page heading, which has no colon and so stays in one
                    // cell.
                    imageBase64 = "<table align ='center' border ='1' style ='margin-top:25px;border-collapse: collapse;font-family:Arial;font-size:15px;width:600px'><tr><td colspan ='2'style ='padding:10px;font-weight:600;text-align:center'>" + imageBase64 + "</td></tr></table>";
                    // Both service calls use SelectedStatusType.StatusID, which Validate has
                    // already required in both modes.
                    response = await _requestServices.AddACCRequestWithPDF(SelectedStatusType.StatusID, pdfData, imageBase64);
                }
                else
                {
                    response = await _requestServices.AddACCRequest(SelectedStatusType.StatusID, pdfData);

                }

                // Attachments are uploaded only after a saved response, using the request id the
                // service returned.
                bool result = response.Saved;
                if (result)
                {
                    result = await SendAttachments(response.ACCRequestID);
                }

                if (result)
                {
                    await DialogService.ShowNotification(StringResources.DialogSuccess,
                        StringResources.AddNewAccRequestsuccess,
                        StringResources.DialogOKButton);
                    // On success the user is taken to AccRequestsPage.
                    await NavigationService.NavigateAsync("AccRequestsPage");
                    return true;
                }
            }
            catch (Exception e)
            {
                ExceptionHandlingSvc.HandleException(e, GetExceptionSource(nameof(Save), "OnSubmitTapped"), true);
            }
            finally
            {
                IsBusy = false;
            }

            // Reached after a failed save, a failed upload or a caught exception; no success
            // dialog is shown in those cases.
            return false;
        }

        /// <summary>
        /// Uploads each attachment in turn against the returned request id and keeps going after a
        /// failed one. Success depends on the error list staying empty. Any failure shows one
        /// notice however many uploads failed, and an exception is reported and returns false.
        /// </summary>
        private async Task<bool> SendAttachments(string encryptedAccRequestId)
        {
            try
            {
                List<string> errors = new List<string>();
                foreach (var attachment in Attachments)
                {
                    var result = await _requestServices.AddNewAccRequestAttachment(encryptedAccRequestId, attachment, false);
                    if (!result)
                    {
                        errors.Add("Something happened!");
                    }
                }
                if(IsIt.NullOrEmpty(errors))
                {
                    return true;
                }
                else
                {
                    await DialogService.ShowNotification(StringResources.Alert, StringResources.WorkOrderAttachmentUnsaved, StringResources.DialogOKButton);
                }
            }
            catch (Exception e)
            {
                ExceptionHandlingSvc.HandleException(e, GetExceptionSource(nameof(NewAccRequestViewModel), nameof(SendAttachments)), true);
            }
            return false;
        }


        /// <summary>
        /// Shows the Yes/No cancel prompt, goes back only on Yes, and returns the answer. If the
        /// prompt or the navigation throws, the error is reported and false is returned.
        /// </summary>
        private async Task<bool> Cancel()
        {
            try
            {
                var cancelMessage = await DialogService.ShowMessage(StringResources.WorkOrderConfirmCancelHeader,
                    StringResources.WorkOrderConfirmCancelMessage, StringResources.DialogYes, StringResources.DialogNo);

                if (cancelMessage)
                {
                    await NavigationService.GoBackAsync();
                }
                return cancelMessage;
            }
            catch (Exception e)
            {
                ExceptionHandlingSvc.HandleException(e, GetExceptionSource(nameof(NewAccRequestViewModel), nameof(Cancel)), true);
                return false;
            }
        }




        /// <summary>
        /// A null result from GetImageAttachment adds nothing. Adding in place bypasses the
        /// Attachments setter, so the changes for Attachments, IsFormValid and the submit command
        /// are raised here.
        /// </summary>
        private async Task AddAttachmentTapped()
        {
            try
            {
               AttachmentModel attachment = await GetImageAttachment();
                if (attachment != null)
                {
                    Attachments.Add(attachment);
                    RaisePropertyChanged(nameof(Attachments));
                    RaisePropertyChanged(nameof(IsFormValid));
                    RaisePropertyChanged(nameof(OnSubmitTapped));
                    RaisePropertyChanged(() => OnSubmitTapped);
                }
            }
            catch (Exception e)
            {
                ExceptionHandlingSvc.HandleException(e, GetExceptionSource(nameof(OnAddAttachmentTapped), nameof(OnAddAttachmentTapped)), true);
            }
        }

        /// <summary>
        /// The prompt appears only for an AttachmentModel parameter. Removal and the same change
        /// notifications follow only on Yes.
        /// </summary>
        private async Task RemoveAttachmentTapped(object attachment)
        {
            var attachmentModel = attachment as AttachmentModel;
            var confirmRemove = attachmentModel != null;

            if (confirmRemove)
                confirmRemove = await DialogService.ShowMessage(StringResources.AttachmentRemoveConfirmationMessage,
                    StringResources.DialogYes, StringResources.DialogNo);

            if (confirmRemove)
            {
                Attachments.Remove(attachmentModel);
                RaisePropertyChanged(nameof(Attachments));
                RaisePropertyChanged(nameof(IsFormValid));
                RaisePropertyChanged(nameof(OnSubmitTapped));
                RaisePropertyChanged(() => OnSubmitTapped);
            }
        }

        /// <summary>
        /// Runs whenever any subscribed entry finishes validating. It re-raises IsFormValid and the
        /// submit command so bound controls read fresh values.
        /// </summary>
        protected void OnEntryValidated(EventArgs eventArgs)
        {
            try
            {
                RaisePropertyChanged(() => IsFormValid);
                RaisePropertyChanged(() => OnSubmitTapped);
            }
            catch (Exception e)
            {
                ExceptionHandlingSvc.HandleException(e, GetExceptionSource(nameof(NewAccRequestViewModel), nameof(OnEntryValidated)), true);

            }
        }

        /// <summary>
        /// Runs once, from the constructor. It subscribes the twelve entry objects created by the
        /// field initializers; an object swapped in later through a setter is not subscribed.
        /// </summary>
        private void InitializeValidatableObjects()
        {
            AccountNumber.OnValidated += OnEntryValidated;            
            AccTypeDescription.OnValidated += OnEntryValidated;
            Address.OnValidated += OnEntryValidated;
            AssociationName.OnValidated += OnEntryValidated;
            CellPhone.OnValidated += OnEntryValidated;
            EmailAddress.OnValidated += OnEntryValidated;
            HomePhone.OnValidated += OnEntryValidated;
            OwnerName.OnValidated += OnEntryValidated;
            PdfAddress.OnValidated += OnEntryValidated;
            TodayDate.OnValidated += OnEntryValidated;
            WorkPhone.OnValidated += OnEntryValidated;
            Zip.OnValidated += OnEntryValidated;
        }

        /// <summary>
        /// Address gets the comma-separated form and PdfAddress the comma-free form. For example,
        /// street number N, street S, city C, state T and zip Z give 'N S, C, T Z' and 'N S C T Z'.
        /// The other entries are copied from Template, so this must run after Template is set.
        /// </summary>
        private void InitializeModel(Core.Models.User user)
        {
            Address.Value = user.PropertyStreetNumber + " " + user.PropertyAddress1 + ", " +
                            user.PropertyCity + ", " + user.PropertyState + " " + user.PropertyZip;
            PdfAddress.Value = user.PropertyStreetNumber + " " + user.PropertyAddress1 + " " +
                            user.PropertyCity + " " + user.PropertyState + " " + user.PropertyZip;
            AssociationName.Value = Template.AssociationName;
            // The format ends with seconds, a colon and the AM/PM designator. In a custom format
            // string, '/' and ':' are replaced by the current culture's separators.
            TodayDate.Value = DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss:tt");
            OwnerName.Value = Template.OwnerName;
            AccountNumber.Value = Template.AccountNumber;
            Zip.Value = Template.Zip;
            HomePhone.Value = Template.HomePhone;
            WorkPhone.Value = Template.WorkPhone;
            CellPhone.Value = Template.CellPhone;
            EmailAddress.Value = Template.EmailAddress;
        }

        /// <summary>
        /// Turns each custom field into 'Name:value', reading the visible input first and the
        /// dynamic input otherwise. Empty text inputs are skipped, shown checkboxes give True or
        /// False, and unknown field types give nothing. For example, a visible text box named Color
        /// holding Blue yields 'Color:Blue'.
        /// </summary>
        private IEnumerable<string> GetCustomFieldList()
        {
            List<string> customFields = new List<string>();
            foreach (var field in CustomFields)
            {
                switch (field.FieldType)
                {
                    case "TextArea":
                        if (field.IsVisibleTextArea && !IsIt.NullOrEmpty(field.OtherFieldTextAreaValue))
                        {
                            customFields.Add(field.FieldName + ":" + field.OtherFieldTextAreaValue);
                        }
                        else if (field.IsDisplayDisableDynamicTextArea && !IsIt.NullOrEmpty(field.FieldTextValue))
                        {
                            customFields.Add(field.FieldName + ":" + field.FieldTextValue);
                        }
                        break;
                    case "TextBox":
                        if (field.IsVisibleTextBox && !IsIt.NullOrEmpty(field.OtherFieldTextBoxValue))
                        {
                            customFields.Add(field.FieldName + ":" + field.OtherFieldTextBoxValue);
                        }
                        else if (field.IsDisplayDisableDynamicTextBox && !IsIt.NullOrEmpty(field.FieldTextValue))
                        {
                            customFields.Add(field.FieldName + ":" + field.FieldTextValue);
                        }
                        break;
                    case "CheckBox":
                        if (field.IsVisibleCheckBox)
                        {
                            customFields.Add(field.FieldName + ":" + field.OtherFieldCheckValue.ToString());
                        }
                        else if (field.IsDisplayDisableDynamicCheckBox)
                        {
                            customFields.Add(field.FieldName + ":" + field.CustomCheckBoxValue.ToString());
                        }
                        break;
                    case "Date":
                        if (field.IsVisibleDate)
                        {
                            // Reads OtherFieldDateValue.Value directly; the load fills a missing
                            // value for visible date fields. Here '/' becomes the current
                            // culture's date separator.
                            customFields.Add(field.FieldName + ":" + $"{field.OtherFieldDateValue.Value:MM/dd/yyyy}");
                        }
                        else if (field.IsDisplayDisableDynamicDate)
                        {
                            // A dynamic date with no value is left out rather than written empty.
                            if (field.CustomDateValue.HasValue)
                            {
                                customFields.Add(field.FieldName + ":" + $"{field.CustomDateValue.Value:MM/dd/yyyy}");
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
            return customFields;
        }
        /// <summary>
        /// The general acknowledgement text is sent with a trailing '*'. Save strips it from the
        /// summary and turns it into a cell break in the HTML table. Each numbered acknowledgement
        /// is sent only when checked, as 'text:True', with commas removed because Save turns commas
        /// into breaks. The third is also skipped when its text is the literal 'undefined'.
        /// </summary>
        private IEnumerable<string> GetAcknowledgementList()
        {
            List<string> ackFields = new List<string>();
            if (!IsIt.NullOrEmpty(Template.AcknowledgementText))
            {
                ackFields.Add(Template.AcknowledgementText + "*");
            }
            if (!IsIt.NullOrEmpty(Template.Acknowledgement1Text) && Acknowledge1isChecked)
            {
                ackFields.Add($"{Template.Acknowledgement1Text.Replace(",", "")}:{Acknowledge1isChecked}");
            }
            if (!IsIt.NullOrEmpty(Template.Acknowledgement2Text) && Acknowledge2isChecked)
            {
                ackFields.Add($"{Template.Acknowledgement2Text.Replace(",", "")}:{Acknowledge2isChecked}");
            }
            if (!IsIt.NullOrEmpty(Template.Acknowledgement3Text) && Template.Acknowledgement3Text != "undefined" && Acknowledge3isChecked)
            {
                ackFields.Add($"{Template.Acknowledgement3Text.Replace(",", "")}:{Acknowledge3isChecked}");
            }
            return ackFields;
        }

        /// <summary>
        /// Returns one 'Name is required.' message per required custom field left empty. A field is
        /// flagged when its visible input is shown and empty, or, failing that, when its dynamic
        /// input is shown and empty. Checkboxes count as empty when unchecked. A field with both
        /// flags off is never flagged.
        /// </summary>
        public IDictionary<string, string> ValidateCustomFields()
        {
            // A missing template, or one whose ToString is empty, gives a single Template error
            // and skips the field checks.
            if (Template == null || string.IsNullOrEmpty(Template.ToString()))
            {
                return new Dictionary<string, string>
                {
                    {nameof(Template), $"Cannot be null"}
                };
            }

            IDictionary<string, string> errors = new Dictionary<string, string>();

            if (this.CustomFields != null)
            {
                foreach (var field in this.CustomFields.Where(field => field.IsRequiredField))
                {
                    var hasRequiredCustomFields = false;

                    switch (field.FieldType)
                    {
                        case "TextArea":
                            if (field.IsVisibleTextArea && string.IsNullOrEmpty(field.OtherFieldTextAreaValue))
                            {
                                hasRequiredCustomFields = true;
                            }
                            else if (field.IsDisplayDisableDynamicTextArea && string.IsNullOrEmpty(field.FieldTextValue))
                            {
                                hasRequiredCustomFields = true;
                            }
                            break;
                        case "TextBox":
                            if (field.IsVisibleTextBox && string.IsNullOrEmpty(field.OtherFieldTextBoxValue))
                            {
                                hasRequiredCustomFields = true;
                            }
                            else if (field.IsDisplayDisableDynamicTextBox && string.IsNullOrEmpty(field.FieldTextValue))
                            {
                                hasRequiredCustomFields = true;
                            }
                            break;
                        case "CheckBox":
                            if (field.IsVisibleCheckBox && !field.OtherFieldCheckValue)
                            {
                                hasRequiredCustomFields = true;
                            }
                            else if (field.IsDisplayDisableDynamicCheckBox && !field.CustomCheckBoxValue)
                            {
                                hasRequiredCustomFields = true;
                            }
                            break;
                        case "Date":
                            // A visible required date is judged by OtherFieldDateValue, which
                            // the visible date input fills. A dynamic
                            // date must be a string that DateTime.TryParse accepts in the current
                            // culture.
                            if (field.IsVisibleDate && !field.OtherFieldDateValue.HasValue)
                            {
                                hasRequiredCustomFields = true;
                            }
                            else if (field.IsDisplayDisableDynamicDate)
                            {
                                // The check reads the string SelectedCustomDateVale, while
                                // GetCustomFieldList sends CustomDateValue for the same kind of
                                // field.
                                if (string.IsNullOrEmpty(field.SelectedCustomDateVale) || !DateTime.TryParse(field.SelectedCustomDateVale, out _))
                                {
                                    hasRequiredCustomFields = true;
                                }
                            }
                            break;
                    }

                    if (hasRequiredCustomFields)
                    {
                        // The guard keeps a repeated field name from throwing on Dictionary.Add;
                        // the first message is kept.
                        if(!errors.ContainsKey(field.FieldName))
                            errors.Add(field.FieldName, $"{field.FieldName} is required.");
                    }
                }
            }

            return errors;

        }

        /// <summary>
        /// Builds the standard 'Label : value' entries in a fixed order, each only when the
        /// template's display flag is set and a value exists. For phones and email the edited entry
        /// wins, and the template value is the fallback. Save removes the heading's ' {}' marker,
        /// leaving a heading line with no colon.
        /// </summary>
        private List<string> GetFieldList()
        {
            var fields = new List<string>()
            {
                Template.PageHeading + " {}"
            };
            if (Template.AssocNameDisplay)
            {
                if (!IsIt.NullOrEmpty(Template.AssociationName))
                    fields.Add("Association : " + Template.AssociationName);
            }
            // Uses the current date rather than TodayDate.Value. With no time part it holds one
            // colon and so stays two cells in the HTML table.
            fields.Add($"Date : {DateTime.Now:MM/dd/yyyy}");
            if (Template.OwnerNameDisplay)
            {
                if (!IsIt.NullOrEmpty(Template.OwnerName))
                    fields.Add("Owner : " + Template.OwnerName);
            }
            if (Template.AccountNoDisplay)
            {
                if (!IsIt.NullOrEmpty(Template.AccountNumber))
                    fields.Add("AccountNumber : " + Template.AccountNumber);
            }
            if (Template.ZipDisplay)
            {
                if (!IsIt.NullOrEmpty(Template.Zip))
                    fields.Add("Zip : " + Template.Zip);
            }
            if (Template.VillageDisplay)
            {
                if (!IsIt.NullOrEmpty(Template.Village))
                    fields.Add("Village : " + Template.Village);
            }
            if (Template.PhaseDisplay)
            {
                if (!IsIt.NullOrEmpty(Template.Phase))
                    fields.Add("Phase :" + Template.Phase);
            }
            if (Template.AddressDisplay)
            {
                // The check is on Template.Address, but the text sent is PdfAddress.Value, the
                // comma-free form built from the user's property fields.
                if (!IsIt.NullOrEmpty(Template.Address))
                    fields.Add("Address : " + PdfAddress.Value);
            }
            if (Template.HomePhoneDisplay)
            {
                if (!IsIt.NullOrEmpty(HomePhone.Value))
                    fields.Add("HomePhone : " + HomePhone.Value);
                else if (!IsIt.NullOrEmpty(Template.HomePhone))
                    fields.Add("HomePhone : " + Template.HomePhone);
            }
            if (Template.WorkPhoneDisplay)
            {
                if (!IsIt.NullOrEmpty(WorkPhone.Value))
                    fields.Add("WorkPhone : " + WorkPhone.Value);
                else if (!IsIt.NullOrEmpty(Template.WorkPhone))
                    fields.Add("WorkPhone : " + Template.WorkPhone);
            }
            if (Template.CellPhoneDisplay)
            {
                if (!IsIt.NullOrEmpty(CellPhone.Value))
                    fields.Add("CellPhone : " + CellPhone.Value);
                else if (!IsIt.NullOrEmpty(Template.CellPhone))
                    fields.Add("CellPhone : " + Template.CellPhone);
            }
            if (Template.EmailAddressDisplay)
            {
                if (!IsIt.NullOrEmpty(EmailAddress.Value))
                    fields.Add("EmailAddress : " + EmailAddress.Value);
                else if (!IsIt.NullOrEmpty(Template.EmailAddress))
                    fields.Add("EmailAddress : " + Template.EmailAddress);
            }
            if (Template.PlannedStartDateDisplay)
            {
                // Save sets Template.PlannedStartDate just before this runs; the text shown comes
                // from Template.StartDate.
                if (Template.PlannedStartDate.HasValue)
                    fields.Add("PlannedStartDate : " + Template.StartDate);
            }
            if (Template.PlannedCompletionDateDisplay)
            {
                if (Template.PlannedCompletionDate.HasValue)
                    fields.Add("PlannedCompletionDate : " + Template.CompletionDate);
            }
            // Dereferences SelectedStatusType with no null check; Validate requires it in both
            // modes before Save reaches this point.
            if (!IsIt.NullOrEmpty(SelectedStatusType.StatusDescription))
            {                 
                 fields.Add("ACCType : " + SelectedStatusType.StatusDescription);
            }
            
            if (!IsIt.NullOrEmpty(Description))
            {
                fields.Add("OtherAccType : " + Description);
            }

            return fields;
        }

        /// <summary>
        /// Returns field name to message, and an empty result means valid. Plain mode checks only
        /// Description and the status type. Custom mode checks each displayed entry and
        /// acknowledgement, attachments when shown and required, the status type, and then the
        /// custom fields.
        /// </summary>
        private IDictionary<string, string> Validate()
        {
            IDictionary<string, string> errors = new Dictionary<string, string>();

            if (IsCustomAcc == false)
            {
                
                // Whitespace-only text counts as missing, as do lengths below 3 or above 7000; all
                // of these are reported as 'required'.
                if (string.IsNullOrWhiteSpace(Description) || Description.Length < MinLength || Description.Length > MaxLength)
                    errors.Add(nameof(Description), $"{nameof(Description)} is required.");
               
                if (SelectedStatusType == null)
                {
                    
                        errors.Add("ACCType", $"{"ACCType"} is required.");

                }
            }
            else
            {
                // Without a template, custom mode returns only this error, since every later check
                // reads Template.
                if (IsIt.NullOrEmpty(this.Template))
                {
                    return new Dictionary<string, string>
                {
                    {nameof(Template), $"Cannot be null"}
                };
                }
                if (Template.Acknowledgement1Display)
                {
                    if (!Acknowledge1isChecked)
                    {
                        errors.Add(nameof(Template.Acknowledgement1), $"{nameof(Template.Acknowledgement1)} is required.");
                    }
                }
                if (Template.Acknowledgement2Display)
                {
                    if (!Acknowledge2isChecked)
                    {
                        errors.Add(nameof(Template.Acknowledgement2), $"{nameof(Template.Acknowledgement2)} is required.");
                    }

                }
                if (Template.Acknowledgement3Display)
                {
                    if (!Acknowledge3isChecked)
                    {
                        errors.Add(nameof(Template.Acknowledgement3), $"{nameof(Template.Acknowledgement3)} is required.");
                    }
                }

                if (Template.AddressDisplay)
                {
                    if (!Address.IsValid)
                        errors.Add(nameof(Template.Address), $"{nameof(Template.Address)} is invalid.");
                }

                if (Template.AssocNameDisplay)
                {
                    if (!AssociationName.IsValid)
                        errors.Add(nameof(Template.AssociationName), $"{nameof(Template.AssociationName)} is invalid.");
                }                

                if (Template.AttachmentDisplay){
                    // Attachments are required only when the template both shows them and marks
                    // them required.
                    if (Template.AttachmentDisplayIsRequired && IsIt.NullOrEmpty(Attachments))
                    {
                        errors.Add(nameof(Attachments), $"{nameof(Attachments)} are required.");
                    }                    
                }
                
                if (Template.CellPhoneDisplay)
                {
                    if (!CellPhone.IsValid)
                        errors.Add(nameof(Template.CellPhone), $"{nameof(Template.CellPhone)} is invalid.");
                }
                
                if (Template.EmailAddressDisplay)
                {
                    if (!EmailAddress.IsValid)
                        errors.Add(nameof(Template.EmailAddress), $"{nameof(Template.EmailAddress)} is invalid.");
                }
                
                if (Template.HomePhoneDisplay)
                {
                    if (!HomePhone.IsValid)
                        errors.Add(nameof(Template.HomePhone), $"{nameof(Template.HomePhone)} is invalid.");
                }

                if (Template.OwnerNameDisplay)
                {
                    if (!OwnerName.IsValid)
                        errors.Add(nameof(Template.OwnerName), $"{nameof(Template.OwnerName)} is invalid.");
                }                

                if (Template.PlannedCompletionDateDisplay)
                {
                    if (Template.PlannedCompletionDateIsRequired)
                    {
                        if (!PlannedCompletionDate.HasValue)
                            errors.Add(nameof(Template.PlannedCompletionDate), $"{nameof(Template.PlannedCompletionDate)} is required.");
                    }                    
                }
                
                if (Template.PlannedStartDateDisplay)
                {
                    if (Template.PlannedStartDateIsRequired)
                    {
                        if (!PlannedStartDate.HasValue)
                            errors.Add(nameof(Template.PlannedStartDate), $"{nameof(Template.PlannedStartDate)} is invalid.");
                    }
                    
                }
                
                if (Template.TodayDateDisplay)
                {
                    if (!TodayDate.IsValid)
                        errors.Add(nameof(Template.TodayDate), $"{nameof(Template.TodayDate)} is invalid.");
                }

                if (Template.WorkPhoneDisplay)
                {
                    if (!WorkPhone.IsValid)
                        errors.Add(nameof(Template.WorkPhone), $"{nameof(Template.WorkPhone)} is invalid.");
                }
                
                if (Template.ZipDisplay)
                {
                    if (!Zip.IsValid)
                        errors.Add(nameof(Template.Zip), $"{nameof(Template.Zip)} is invalid.");
                }
                if (IsIt.NullOrEmpty(SelectedStatusType))
                {
                    errors.Add("ACCType", $"{"ACCType"} is required.");
                }

                // Uses the indexer rather than Add, so a custom field named like a key already
                // present, such as ACCType, replaces that message instead of throwing.
                foreach (var kvp in this.ValidateCustomFields())
                {
                    errors[kvp.Key] = kvp.Value;
                }
            }
            return errors;
        }

        #endregion
    }
}
