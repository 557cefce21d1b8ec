/*
 * View model for a contact-us form. The constructor gives four ValidatableObject fields their
 * rules and subscribes each to one shared OnValidated handler. That handler re-raises IsFormValid
 * and ContactUsPageSubmit, so the submit button tracks the form's validity. On navigation, the
 * association name and property address are prefilled from AppCache.CurrentUser. Submitting sends
 * a trimmed ContactUsModel through IContactUsService and, once it is saved, confirms to the user
 * and resets the form. Destroy detaches the handlers, and every step routes its exceptions to
 * ExceptionHandlingSvc.
 */
using Prism.Navigation;
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using SelviRo.Core.ViewModels;
using SelviRo.Common.Models.Contact;
using SelviRo.Common.Services.Contact;
using SelviRo.Config.Services;
using SelviRo.Core;
using SelviRo.Core.Enums;
using SelviRo.Core.Localization;
using SelviRo.Core.Models;
using SelviRo.Core.Services;
using SelviRo.Core.Validation;
using Xamarin.Forms;

namespace SelviRo.Common.ViewModels.Contact
{
    public class ContactUsViewModel : ViewModelBase
    {
        private readonly IContactUsService _service;
        private ValidatableObject<string> _name;
        private ValidatableObject<string> _propertyAddress;
        private ValidatableObject<string> _email;
        private ValidatableObject<string> _telephone;
        /// <summary>
        /// Applies only to Details, inclusive: 500 characters is accepted and 501 makes IsFormValid
        /// false.
        /// </summary>
        private const int MaxLength = 500;
        private string _details;
        private string _associationName;

        public ContactUsViewModel(IContactUsService service, IConfigService configService)
            : base(configService)
        {
            _name = new ValidatableObject<string>();
            _propertyAddress = new ValidatableObject<string>();
            _email = new ValidatableObject<string>();
            // Telephone is created as a ValidatablePhoneNumber even though it is exposed as
            // ValidatableObject<string>.
            _telephone = new ValidatablePhoneNumber();
            _service = service;
            // The configured ContactUs title is used when it is present and not blank; a null
            // ConfigDetails or ContactUs falls back to the ContactUsPage resource.
            Title = string.IsNullOrWhiteSpace(ConfigService.ConfigDetails?.ContactUs?.Title) ? StringResources.ContactUsPage : ConfigService.ConfigDetails.ContactUs.Title;
            // Name and PropertyAddress get only a required rule, while Email and Telephone also
            // get a format rule, added ahead of the required rule.
            Name.Validations.Add(new RequiredStringValidationRule());
            // All four fields share this handler, which is detached again in Destroy.
            Name.OnValidated += OnValidated;
            PropertyAddress.Validations.Add(new RequiredStringValidationRule());
            PropertyAddress.OnValidated += OnValidated;
            Email.Validations.Add(new EmailValidationRule());
            Email.Validations.Add(new RequiredStringValidationRule());
            Email.OnValidated += OnValidated;
            Telephone.Validations.Add(new PhoneNumberValidationRule());
            Telephone.Validations.Add(new RequiredStringValidationRule());
            Telephone.OnValidated += OnValidated;
        }

        public override HelpTextModule HelpTextModuleName => HelpTextModule.ContactUs;
        public ValidatableObject<string> Name
        {
            get => _name;
            set
            {
                if (Equals(_name, value))
                {
                    return;
                }

                _name = value;
                // Replacing a whole field object changes validity, so IsFormValid and the submit
                // command are raised before the field's own name.
                OnPropertyChanged(ViewModelPropertyNames.IsFormValid);
                OnPropertyChanged(ViewModelPropertyNames.ContactUsPageSubmit);
                OnPropertyChanged(ViewModelPropertyNames.Name);
            }
        }

        public ValidatableObject<string> PropertyAddress
        {
            get => _propertyAddress;
            set
            {
                if (Equals(_propertyAddress, value))
                {
                    return;
                }

                _propertyAddress = value;
                OnPropertyChanged(ViewModelPropertyNames.IsFormValid);
                OnPropertyChanged(ViewModelPropertyNames.ContactUsPageSubmit);
                OnPropertyChanged(ViewModelPropertyNames.PropertyAddress);
            }
        }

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
                OnPropertyChanged(ViewModelPropertyNames.IsFormValid);
                OnPropertyChanged(ViewModelPropertyNames.ContactUsPageSubmit);
                OnPropertyChanged(ViewModelPropertyNames.Email);
            }
        }

        public ValidatableObject<string> Telephone
        {
            get => _telephone;
            set
            {
                if (Equals(_telephone, value))
                {
                    return;
                }

                _telephone = value;
                OnPropertyChanged(ViewModelPropertyNames.IsFormValid);
                OnPropertyChanged(ViewModelPropertyNames.ContactUsPageSubmit);
                OnPropertyChanged(ViewModelPropertyNames.Telephone);
            }
        }

        public string Details
        {
            get => _details;
            set
            {
                if (string.Equals(_details, value, StringComparison.Ordinal))
                {
                    return;
                }

                _details = value;
                OnPropertyChanged(ViewModelPropertyNames.IsFormValid);
                OnPropertyChanged(ViewModelPropertyNames.ContactUsPageSubmit);
                OnPropertyChanged(ViewModelPropertyNames.Details);
            }
        }

        /// <summary>
        /// Shown and submitted but not validated, so only its own notification is raised.
        /// </summary>
        public string AssociationName
        {
            get => _associationName;
            set
            {
                if (string.Equals(_associationName, value, StringComparison.Ordinal))
                {
                    return;
                }

                _associationName = value;
                OnPropertyChanged(ViewModelPropertyNames.AssociationName);
            }
        }

        /// <summary>
        /// Name, Email and Telephone must be both valid and modified, but PropertyAddress only
        /// needs to be valid because it is prefilled and marked unmodified. Details must be
        /// non-blank and at most MaxLength. For example, valid name, email and phone, the prefilled
        /// address and 20 characters of details give true.
        /// </summary>
        public bool IsFormValid => Name.IsValid && Name.IsModified && PropertyAddress.IsValid && Email.IsValid && Email.IsModified && Telephone.IsValid && Telephone.IsModified && !string.IsNullOrWhiteSpace(Details) && Details.Length <= MaxLength;

        /// <summary>
        /// A new Command is built on every read, with CanExecute tied to IsFormValid. Raising
        /// ContactUsPageSubmit therefore makes a binding read a fresh command that reflects the
        /// current validity.
        /// </summary>
        public Command ContactUsPageSubmit => new Command(async () => await SubmitRequest(), () => IsFormValid);

        /// <summary>
        /// Detaches the handlers attached in the constructor before running the base cleanup.
        /// </summary>
        public override void Destroy()
        {
            try
            {
                Name.OnValidated -= OnValidated;
                PropertyAddress.OnValidated -= OnValidated;
                Email.OnValidated -= OnValidated;
                Telephone.OnValidated -= OnValidated;
                base.Destroy();
            }
            catch (Exception exception)
            {
                ExceptionHandlingSvc.HandleException(exception, source: GetExceptionSource(nameof(ContactUsViewModel), nameof(Destroy)), showMessage: true);
            }
        }
        
        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            try
            {
                InitializeUser();
                // The prefilled address counts as untouched, matching IsFormValid, which does not
                // require PropertyAddress to be modified.
                PropertyAddress.IsModified = false;
                // The field object is the same instance, so its setter would skip notification;
                // RaisePropertyChanged forces bindings to re-read it.
                RaisePropertyChanged(() => PropertyAddress);
                base.OnNavigatedTo(parameters);
            }
            catch (Exception exception)
            {
                ExceptionHandlingSvc.HandleException(exception, source: GetExceptionSource(nameof(ContactUsViewModel), nameof(OnNavigatedTo)), showMessage: true);
            }
        }

        /// <summary>
        /// Copies the association name and builds the address as "number street, city, state zip";
        /// for example, 12, "Main St", "Town", "ST", "00000" gives "12 Main St, Town, ST 00000". A
        /// null CurrentUser throws, the error is reported and the fields are left unchanged.
        /// </summary>
        private void InitializeUser()
        {
            try
            {
                var user = AppCache.CurrentUser;
                AssociationName = user.AssociationName;
                PropertyAddress.Value = $"{user.PropertyStreetNumber} {user.PropertyAddress1}, {user.PropertyCity}, {user.PropertyState} {user.PropertyZip}";
            }
            catch (Exception exception)
            {
                ExceptionHandlingSvc.HandleException(exception, source: GetExceptionSource(nameof(ContactUsViewModel), nameof(InitializeUser)), showMessage: true);
            }
        }

        /// <summary>
        /// Runs after a successful submit. It re-prefills the user data, then empties name, email,
        /// telephone and details and marks them invalid and unmodified, which leaves IsFormValid
        /// false until the user fills the form again.
        /// </summary>
        private void ResetForm()
        {
            try
            {
                InitializeUser();

                Name.Value = string.Empty;
                Name.IsValid = false;
                Name.IsModified = false;
                // Each field object keeps its identity, so change notification is raised
                // explicitly instead of through the setters.
                RaisePropertyChanged(() => Name);

                // The address keeps its prefilled value and is marked valid, because
                // InitializeUser has just written it again.
                PropertyAddress.IsValid = true;
                PropertyAddress.IsModified = false;
                RaisePropertyChanged(() => PropertyAddress);

                Email.Value = string.Empty;
                Email.IsValid = false;
                Email.IsModified = false;
                RaisePropertyChanged(() => Email);

                Telephone.Value = string.Empty;
                Telephone.IsValid = false;
                Telephone.IsModified = false;
                Details = string.Empty;
                RaisePropertyChanged(() => Telephone);
                RaisePropertyChanged(() => Details);
            }
            catch (Exception exception)
            {
                ExceptionHandlingSvc.HandleException(exception, source: GetExceptionSource(nameof(ContactUsViewModel), nameof(ResetForm)), showMessage: true);
            }
        }

        private void OnValidated(EventArgs eventArgs)
        {
            try
            {
                // Raised on every field validation, so the submit button's enabled state follows
                // the current input.
                RaisePropertyChanged(() => IsFormValid);
                RaisePropertyChanged(() => ContactUsPageSubmit);
            }
            catch (Exception exception)
            {
                ExceptionHandlingSvc.HandleException(exception, source: GetExceptionSource(nameof(ContactUsViewModel), nameof(OnValidated)), showMessage: true);
            }
        }

        private async Task SubmitRequest()
        {
            try
            {
                // Repeats the CanExecute condition, so an Execute call that bypasses CanExecute
                // sends nothing.
                if (IsFormValid)
                {
                    // Every value is trimmed; for example, "  Jo  " is sent as "Jo".
                    var contactUsModel = new ContactUsModel(Name.Value.Trim(), AssociationName.Trim(), PropertyAddress.Value.Trim(), Email.Value.Trim(), Telephone.Value.Trim(), Details.Trim());
                    var result = await _service.ContactUs(contactUsModel);
                    // When the result is not saved, no message is shown and the form keeps its
                    // values for another attempt.
                    if (result.IsSaved)
                    {
                        await DialogService.ShowNotification(StringResources.ContactUsSubmitMessage, StringResources.DialogOKButton);
                        ResetForm();
                    }
                }
            }
            catch (Exception exception)
            {
                ExceptionHandlingSvc.HandleException(exception, source: GetExceptionSource(nameof(ContactUsViewModel), nameof(SubmitRequest)), showMessage: true);
            }
        }
    }
}
