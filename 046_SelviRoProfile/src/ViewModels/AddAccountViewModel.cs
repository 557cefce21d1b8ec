/*
 * Collects an account number and an address to link another account to this login, then asks the
 * account service to add it. The states for the picker load from the config service only on the
 * first navigation to the page. The tap command requires the five required fields to be valid and
 * a state to be chosen before it calls the service. A match opens the update result page; a miss
 * shows a dialog. IsBusy is set only around the service call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prism.Navigation;
using SelviRo.Config.Services;
using SelviRo.Core.Localization;
using SelviRo.Core.Models;
using SelviRo.Core.Services;
using SelviRo.Core.Validation;
using SelviRo.Core.ViewModels;
using Xamarin.Forms;

namespace SelviRo.Profile.ViewModels
{
    /// <summary>
    /// Adds another account to this login by its account number and address; on success the
    /// profile update result page follows.
    /// </summary>
    public class AddAccountViewModel : ViewModelBase
    {
        private readonly IAccountService _accountService;
        private List<StateModel> _states;
        private StateModel _selectedState;

        public AddAccountViewModel(IAccountService accountService, IConfigService configService) : base(configService)
        {
            _accountService = accountService;
            Title = StringResources.AddAccount;

            // StreetNumber and Zip each carry a required rule and a format rule. AdditionalAddress
            // and UnitNumber have no rules, so they are never validated and may stay empty.
            AccountNumber.Validations.Add(new RequiredStringValidationRule { ValidationMessage = "Account number is required." });
            StreetNumber.Validations.Add(new RequiredStringValidationRule { ValidationMessage = "Street number is required." });
            StreetNumber.Validations.Add(new StreetNumberValidationRule { ValidationMessage = "Please enter a valid street number." });
            StreetAddress.Validations.Add(new RequiredStringValidationRule { ValidationMessage = "Street address is required." });
            City.Validations.Add(new RequiredStringValidationRule { ValidationMessage = "City is required." });
            Zip.Validations.Add(new RequiredStringValidationRule { ValidationMessage = "Zip is required." });
            Zip.Validations.Add(new ZipCodeValidationRule());
        }

        public ValidatableObject<string> AccountNumber { get; } = new ValidatableObject<string>();
        public ValidatableObject<string> StreetNumber { get; } = new ValidatableObject<string>();
        public ValidatableObject<string> StreetAddress { get; } = new ValidatableObject<string>();
        public ValidatableObject<string> AdditionalAddress { get; } = new ValidatableObject<string>();
        public ValidatableObject<string> City { get; } = new ValidatableObject<string>();
        public ValidatableObject<string> Zip { get; } = new ValidatableObject<string>();
        public ValidatableObject<string> UnitNumber { get; } = new ValidatableObject<string>();

        public List<StateModel> States
        {
            get => _states;
            set
            {
                // List<T> compares by reference here, so assigning the same list instance raises
                // no notice, while each freshly loaded list does.
                if (Equals(_states, value))
                {
                    return;
                }
                _states = value;
                OnPropertyChanged(nameof(States));
            }
        }

        public StateModel SelectedState
        {
            get => _selectedState;
            set
            {
                if (Equals(_selectedState, value))
                {
                    return;
                }
                _selectedState = value;
                OnPropertyChanged(nameof(SelectedState));
            }
        }

        public Command OnAddAccountTapped => new Command(async () =>
        {
            // Every field is checked, so each shows its own message.
            var valid = new[] { AccountNumber, StreetNumber, StreetAddress, City, Zip }.Select(entry => entry.Validate()).ToList().All(ok => ok);
            // Example: if all fields are valid but no state is chosen, the dialog asks for a
            // state. If any field is invalid, the highlighted-fields message shows even when the
            // state is also missing.
            if (!valid || SelectedState == null)
            {
                await DialogService.ShowNotification(StringResources.AddAccount,
                    SelectedState == null && valid ? "Please select a state." : "Please correct the highlighted fields.",
                    StringResources.DialogOKButton);
                return;
            }
            try
            {
                IsBusy = true;
                // Only the account number and street number are trimmed, and a null value stays
                // null through ?. while the other fields go as entered. SelectedState cannot be
                // null here because of the check above.
                var added = await _accountService.AddAccount(new Account(AccountNumber.Value?.Trim(), StreetNumber.Value?.Trim(), StreetAddress.Value,
                    AdditionalAddress.Value, City.Value, SelectedState.Id, Zip.Value, UnitNumber.Value));
                // A false result means no account matched and is reported in a dialog, while an
                // exception goes to the shared handler instead. In both cases the finally block
                // clears IsBusy.
                if (added)
                {
                    await NavigationService.NavigateAsync("ProfileUpdatePage");
                }
                else
                {
                    await DialogService.ShowNotification(StringResources.AddAccount,
                        "No account matches this account number and street number.", StringResources.DialogOKButton);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(AddAccountViewModel), nameof(OnAddAccountTapped)));
            }
            finally
            {
                IsBusy = false;
            }
        });

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            // States load only on a New navigation, so returning to this page from another keeps
            // the loaded list and the chosen state.
            if (parameters.GetNavigationMode() == NavigationMode.New)
            {
                // The load is posted to the main thread and not awaited, so base.OnNavigatedTo
                // runs before the states arrive. A failure goes to the exception handler and
                // leaves States as it was.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    try
                    {
                        States = await ConfigService.GetStates();
                    }
                    catch (Exception ex)
                    {
                        ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(AddAccountViewModel), nameof(OnNavigatedTo)));
                    }
                });
            }
            base.OnNavigatedTo(parameters);
        }
    }
}
