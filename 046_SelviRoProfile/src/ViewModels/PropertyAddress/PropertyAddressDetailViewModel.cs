/*
 * View model for a page that edits one property address. OnNavigatedTo takes the address, edit
 * flag and full address list from the navigation parameters, copies the address parts into
 * validatable fields, then loads the address-type and state lists on the main thread and selects
 * the entries that match the model. Each field's OnValidated event and each setter re-raise
 * IsFormValid and SaveCommand, so the save button's enabled state follows the input. SaveCommand
 * writes the fields back into the model, sends it to the address service and navigates back.
 * Destroy detaches the handlers that the constructor attached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelviRo.Config.Services;
using SelviRo.Core.Localization;
using SelviRo.Core.Models;
using SelviRo.Core.Utility;
using SelviRo.Core.ViewModels;
using SelviRo.Profile.Models.PropertyAddress;
using SelviRo.Profile.Services;
using Prism.Common;
using Prism.Navigation;
using Xamarin.Forms;

namespace SelviRo.Profile.ViewModels.PropertyAddress
{
	public class PropertyAddressDetailViewModel : ViewModelBase
	{
		private readonly IPropertyAddressService _propertyAddressService;

		private List<PickerItem> _lookup;
		private PickerItem _selectedAddressType;
		private IEnumerable<Models.PropertyAddress.PropertyAddressModel> _addresses;
		private Models.PropertyAddress.PropertyAddressModel _propertyAddressModel;
		private bool _userCanEdit;
		private bool _mailingPrefEnabled;
		private string _title;
		/// <summary>
		/// Created at declaration because the constructor reaches these instances through the
		/// properties to attach validation rules and the OnValidated handler.
		/// </summary>
		private ValidatableObject<string> _streetNumber = new ValidatableObject<string>();
		private ValidatableObject<string> _address1 = new ValidatableObject<string>();
		private ValidatableObject<string> _city = new ValidatableObject<string>();
		private ValidatableObject<string> _state = new ValidatableObject<string>();
		private ValidatableObject<string> _zip = new ValidatableObject<string>();

		/// <summary>
		/// Rules are added in order per field; StreetNumber must be both numeric and non-empty.
		/// Every handler attached here is removed again in Destroy.
		/// </summary>
		public PropertyAddressDetailViewModel(IConfigService configService, IPropertyAddressService propertyAddressService)
			: base(configService)
		{
			_propertyAddressService = propertyAddressService;
			StreetNumber.Validations.Add(new Core.Validation.NumericValidationRule());
			StreetNumber.Validations.Add(new Core.Validation.RequiredStringValidationRule());
			StreetNumber.OnValidated += OnValidated;
			Address1.Validations.Add(new Core.Validation.RequiredStringValidationRule());
			Address1.OnValidated += OnValidated;
			City.Validations.Add(new Core.Validation.RequiredStringValidationRule());
			City.OnValidated += OnValidated;
			State.Validations.Add(new Core.Validation.RequiredStringValidationRule());
			State.Validations.Add(new Core.Validation.StateValidationRule());
			State.OnValidated += OnValidated;
			Zip.Validations.Add(new Core.Validation.ZipCodeValidationRule());
			Zip.Validations.Add(new Core.Validation.RequiredStringValidationRule());
			Zip.OnValidated += OnValidated;
		}

		public List<PickerItem> Lookup
		{
			get => _lookup;
			set
			{
				if (Equals(_lookup, value))
				{
					return;
				}

				_lookup = value;
				OnPropertyChanged(nameof(Lookup));
			}
		}

		public PickerItem SelectedAddressType
		{
			get => _selectedAddressType;
			set
			{
				if (Equals(_selectedAddressType, value))
				{
					return;
				}

				_selectedAddressType = value;
				OnPropertyChanged(nameof(SelectedAddressType));
			}
		}

		public IEnumerable<Models.PropertyAddress.PropertyAddressModel> Addresses
		{
			get => _addresses;
			set
			{
				if (Equals(_addresses, value))
				{
					return;
				}

				_addresses = value;
				OnPropertyChanged(nameof(Addresses));
			}
		}

		public Models.PropertyAddress.PropertyAddressModel PropertyAddressModel
		{
			get => _propertyAddressModel;
			set
			{
				if (Equals(_propertyAddressModel, value))
				{
					return;
				}

				_propertyAddressModel = value;
				OnPropertyChanged(nameof(PropertyAddressModel));
			}
		}

		public bool UserCanEdit
		{
			get => _userCanEdit;
			set
			{
				if (_userCanEdit == value)
				{
					return;
				}

				_userCanEdit = value;
				OnPropertyChanged(nameof(UserCanEdit));
			}
		}

		public bool MailingPrefEnabled
		{
			get => _mailingPrefEnabled;
			set
			{
				if (_mailingPrefEnabled == value)
				{
					return;
				}

				_mailingPrefEnabled = value;
				OnPropertyChanged(nameof(MailingPrefEnabled));
			}
		}

		public string Title
		{
			get => _title;
			set
			{
				if (StringComparer.Ordinal.Equals(_title, value))
				{
					return;
				}

				_title = value;
				OnPropertyChanged(nameof(Title));
			}
		}

		public ValidatableObject<string> StreetNumber
		{
			get => _streetNumber;
			set
			{
				if (Equals(_streetNumber, value))
				{
					return;
				}

				_streetNumber = value;
				// IsFormValid, CanExecuteSave and SaveCommand are computed from this field, so
				// they are raised too and bindings read them again.
				OnPropertyChanged(nameof(IsFormValid));
				OnPropertyChanged(nameof(CanExecuteSave));
				OnPropertyChanged(nameof(SaveCommand));
				OnPropertyChanged(nameof(StreetNumber));
			}
		}

		public ValidatableObject<string> Address1
		{
			get => _address1;
			set
			{
				if (Equals(_address1, value))
				{
					return;
				}

				_address1 = value;
				OnPropertyChanged(nameof(IsFormValid));
				OnPropertyChanged(nameof(CanExecuteSave));
				OnPropertyChanged(nameof(SaveCommand));
				OnPropertyChanged(nameof(Address1));
			}
		}

		public ValidatableObject<string> City
		{
			get => _city;
			set
			{
				if (Equals(_city, value))
				{
					return;
				}

				_city = value;
				OnPropertyChanged(nameof(IsFormValid));
				OnPropertyChanged(nameof(CanExecuteSave));
				OnPropertyChanged(nameof(SaveCommand));
				OnPropertyChanged(nameof(City));
			}
		}

		public ValidatableObject<string> State
		{
			get => _state;
			set
			{
				if (Equals(_state, value))
				{
					return;
				}

				// Only State is raised because neither ValidateProperties nor CanExecuteSave reads
				// the State field.
				_state = value;
				OnPropertyChanged(nameof(State));
			}
		}

		public ValidatableObject<string> Zip
		{
			get => _zip;
			set
			{
				if (Equals(_zip, value))
				{
					return;
				}

				_zip = value;
				OnPropertyChanged(nameof(IsFormValid));
				OnPropertyChanged(nameof(CanExecuteSave));
				OnPropertyChanged(nameof(SaveCommand));
				OnPropertyChanged(nameof(Zip));
			}
		}

		/// <summary>
		/// Computed on every read with no caching, so it reflects the fields at the moment of the
		/// read.
		/// </summary>
		public bool IsFormValid => ValidateProperties();

		/// <summary>
		/// The state is checked through the picker index rather than the State field. Any index in
		/// the list counts, 0 included; -1 means no selection.
		/// </summary>
		private bool ValidateProperties()
		{
			return StreetNumber.IsValid
			       && Address1.IsValid
			       && City.IsValid
			       && Zip.IsValid
				   && SelectedStateIndex >= 0;
		}

		/// <summary>
		/// Held as object and cast back in the getter; the setter only accepts a
		/// List&lt;StateModel&gt;, and casting null yields null.
		/// </summary>
		private object _states;

		public List<StateModel> States
		{
			get => (List<StateModel>)_states;
			set
			{
				// List does not override Equals, so this compares references and assigning the
				// same list instance raises nothing.
				if (Equals(States, value))
				{
					return;
				}

				_states = value;
				RaisePropertyChanged(nameof(States));
				OnPropertyChanged(nameof(SelectedState));
				OnPropertyChanged(nameof(CanExecuteSave));
				OnPropertyChanged(nameof(SaveCommand));
			}
		}

		/// <summary>
		/// Defaults to 0, not -1, so before States loads, the index check in ValidateProperties
		/// passes; CanExecuteSave still fails because SelectedState is null while States is null.
		/// </summary>
		private int _selectedStateIndex;

		public int SelectedStateIndex
		{
			get => _selectedStateIndex;
			set
			{
				if (_selectedStateIndex == value)
				{
					return;
				}

				_selectedStateIndex = value;
				OnPropertyChanged(nameof(IsFormValid));
				OnPropertyChanged(nameof(CanExecuteSave));
				OnPropertyChanged(nameof(SaveCommand));
				OnPropertyChanged(nameof(SelectedState));
				OnPropertyChanged(nameof(SelectedStateIndex));
			}
		}

		public StateModel SelectedState
		{
			get
			{
				// The index must be below States.Count for this lookup to succeed.
				if (SelectedStateIndex >= 0 && !IsIt.NullOrEmpty(States))
				{
					return States[SelectedStateIndex];
				}

				return null;
			}
			set
			{
				if (Equals(SelectedState, value))
				{
					return;
				}

				// FindIndex matches on Id and returns -1 when nothing matches. Example: States [Id
				// 5, Id 9] and a value with Id 9 give index 1; a null value or an empty list gives
				// -1. Assigning through SelectedStateIndex also raises that property's own
				// notifications.
				SelectedStateIndex = value == null || IsIt.NullOrEmpty(States) ? -1 : States.FindIndex(model => model.Id == value.Id);
				RaisePropertyChanged(nameof(SelectedStateIndex));
				OnPropertyChanged(nameof(CanExecuteSave));
				OnPropertyChanged(nameof(SaveCommand));
				OnPropertyChanged(nameof(SelectedState));
			}
		}

		/// <summary>
		/// Each text field must hold non-whitespace text, a state must be selected, and every
		/// field's validation rules must pass.
		/// </summary>
		public bool CanExecuteSave => !string.IsNullOrWhiteSpace(StreetNumber.Value) && !string.IsNullOrWhiteSpace(Address1.Value)
		                              && !string.IsNullOrWhiteSpace(City.Value) && SelectedState != null && !string.IsNullOrWhiteSpace(Zip.Value)
		                              && IsFormValid;

		/// <summary>
		/// A new Command is built on each read, so raising SaveCommand makes the binding fetch a
		/// fresh command whose CanExecute reads CanExecuteSave at that moment.
		/// </summary>
		public Command SaveCommand => new Command(() =>
		{
		    try
		    {
                // The outer catch only covers posting the work; exceptions inside the async lambda
                // are caught by the inner catch.
                Device.BeginInvokeOnMainThread(async () =>
                {
                  try
                  {
                    PropertyAddressModel.AddressTypeId = SelectedAddressType.Id;
                    PropertyAddressModel.AddressTypeDescription = SelectedAddressType.Name;
                    // Convert.ToInt32 throws for text that is not a 32-bit integer, and the inner
                    // catch handles it. For example, "12" becomes 12.
                    PropertyAddressModel.Address.StreetNumber = Convert.ToInt32(StreetNumber.Value);
                    PropertyAddressModel.Address.Address1 = Address1.Value;
                    PropertyAddressModel.Address.City = City.Value;
                    // The state is stored by Name, the same key OnNavigatedTo uses to find the
                    // selection on load.
                    PropertyAddressModel.Address.State = SelectedState.Name;
                    PropertyAddressModel.Address.Zip = Zip.Value;

                    // Update, notification and navigation run in that order, so if Update throws,
                    // the page stays open and the exception handler reports the failure.
                    await _propertyAddressService.Update(PropertyAddressModel);

                    await DialogService.ShowNotification("Address updated successfully", StringResources.DialogOKButton);

                    await NavigationService.GoBackAsync();
                  }
                  catch (Exception e)
                  {
                    ExceptionHandlingSvc.HandleException(e, GetExceptionSource(nameof(PropertyAddressDetailViewModel), nameof(SaveCommand)), true);
                  }
                });
			}
			catch (Exception e)
			{
				ExceptionHandlingSvc.HandleException(e, GetExceptionSource(nameof(PropertyAddressDetailViewModel), nameof(SaveCommand)), true);
			}
		}, () => CanExecuteSave);

		public override void OnNavigatedTo(INavigationParameters parameters)
		{
			// Parameters are read by property name, so the caller must pass them under these keys.
			// The model and Addresses are used at once and must not be null.
			PropertyAddressModel = parameters.GetValue<Models.PropertyAddress.PropertyAddressModel>(nameof(PropertyAddressModel));
			UserCanEdit = parameters.GetValue<bool>(nameof(UserCanEdit));
			Addresses = parameters.GetValue<IEnumerable<Models.PropertyAddress.PropertyAddressModel>>(nameof(Addresses));
			var mailingAddresses = Addresses.Where(item => item.IsMailingAddress);
			// Disabled only when exactly one address is a mailing address and this model is marked
			// as mailing. For example, two mailing addresses keep it enabled.
			MailingPrefEnabled = mailingAddresses.Count() != 1 || !PropertyAddressModel.IsMailingAddress;
			StreetNumber.Value = PropertyAddressModel.Address.StreetNumber.ToString();
			// IsModified is cleared after each assignment, so every field starts out unmodified
			// after loading.
			StreetNumber.IsModified = false;
			Address1.Value = PropertyAddressModel.Address.Address1;
			Address1.IsModified = false;
			City.Value = PropertyAddressModel.Address.City;
			City.IsModified = false;
			Zip.Value = PropertyAddressModel.Address.Zip;
			Zip.IsModified = false;

			// Lookups load after OnNavigatedTo returns. Until then Lookup and States are null and
			// saving stays disabled. IsBusy is reset in finally even when a call fails.
			Device.BeginInvokeOnMainThread(async () =>
			{
			    try
			    {
			        IsBusy = true;

			        Lookup = await _propertyAddressService.GetAddressTypeLookup();
			        // Matched by description text; List.Find returns null when no name matches.
			        SelectedAddressType = Lookup.Find(item => item.Name == PropertyAddressModel.AddressTypeDescription);

			        States = await _propertyAddressService.GetStates();
			        // A state name missing from the list gives null, which the SelectedState
			        // setter turns into index -1. The form then stays invalid until the user picks
			        // a state.
			        SelectedState = States.FirstOrDefault(state => state.Name == PropertyAddressModel.Address.State);
			    }
			    catch (Exception e)
			    {
			        ExceptionHandlingSvc.HandleException(e, GetExceptionSource(nameof(PropertyAddressDetailViewModel), nameof(OnNavigatedTo)), true);
			    }
			    finally
			    {
			        IsBusy = false;
			    }
			});

        }

		/// <summary>
		/// Raises IsFormValid and SaveCommand whenever any field finishes validating, so the form
		/// validity and the save button's enabled state update together.
		/// </summary>
		private void OnValidated(EventArgs eventArgs)
		{
		    try
		    {
		        RaisePropertyChanged(() => IsFormValid);
		        RaisePropertyChanged(() => SaveCommand);
            }
		    catch (Exception e)
		    {
		        ExceptionHandlingSvc.HandleException(e, GetExceptionSource(nameof(PropertyAddressDetailViewModel), nameof(OnValidated)), true);
		    }
		}

		/// <summary>
		/// Detaches the handlers from the field instances that are current at teardown and then
		/// runs the base cleanup inside the same try.
		/// </summary>
		public override void Destroy()
		{
		    try
		    {
		        StreetNumber.OnValidated -= OnValidated;
                Address1.OnValidated -= OnValidated;
                City.OnValidated -= OnValidated;
                State.OnValidated -= OnValidated;
                Zip.OnValidated -= OnValidated;
                base.Destroy();
            }
		    catch (Exception e)
		    {
		        ExceptionHandlingSvc.HandleException(e, GetExceptionSource(nameof(PropertyAddressDetailViewModel), nameof(Destroy)), true);
		    }
		}
	}
}
