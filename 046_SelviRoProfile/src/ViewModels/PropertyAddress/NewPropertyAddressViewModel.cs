/*
 * Backs a form for entering a new property address: five ValidatableObject fields carry validation
 * rules, an address-type picker and a state picker are filled from IPropertyAddressService when
 * the page is navigated to, and SaveCommand builds a PropertyAddressModel and sends it to that
 * service. Each field's OnValidated event and most of the field setters raise change notices for
 * IsFormValid, CanExecuteSave and SaveCommand, so a bound save control reads the command again.
 * The chosen state is stored only as an index into States, and SelectedState is derived from it.
 * Saving depends on OnNavigatedTo having finished loading, since SaveCommand reads
 * SelectedAddressType and SelectedState.
 */
using Xamarin.Forms;
using SelviRo.Config.Services;
using SelviRo.Core.Models;
using SelviRo.Core.Templates;
using SelviRo.Core.Utility;
using SelviRo.Core.ViewModels;
using SelviRo.Profile.Models.PropertyAddress;
using SelviRo.Profile.Services;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelviRo.Profile.ViewModels.PropertyAddress
{
    public class NewPropertyAddressViewModel : ViewModelBase
    {
        private readonly IPropertyAddressService _propertyAddressService;

        /// <summary>
        /// Zip and StreetNumber each get a format rule next to the required rule, and State gets a
        /// state rule. Every object's OnValidated is wired to the one shared handler, which Destroy
        /// detaches again.
        /// </summary>
        public NewPropertyAddressViewModel(IConfigService configService, IPropertyAddressService propertyAddressService)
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
            // State's rules and handler are set up here, but IsFormValid judges the state choice
            // through SelectedStateIndex, not through State.IsValid.
            State.Validations.Add(new Core.Validation.StateValidationRule());
            State.OnValidated += OnValidated;

            Zip.Validations.Add(new Core.Validation.ZipCodeValidationRule());
            Zip.Validations.Add(new Core.Validation.RequiredStringValidationRule());
            Zip.OnValidated += OnValidated;
        }

        public PropertyAddressModel PropertyAddressModel
        {
            get => _propertyAddressModel;
            set
            {
                if (Equals(_propertyAddressModel, value))
                    return;

                _propertyAddressModel = value;
                OnPropertyChanged();
            }
        }

        public List<Core.Models.PickerItem> Lookup
        {
            get => _lookup;
            set
            {
                if (Equals(_lookup, value))
                    return;

                _lookup = value;
                OnPropertyChanged();
            }
        }

        public Core.Models.PickerItem SelectedAddressType
        {
            get => _selectedAddressType;
            set
            {
                if (Equals(_selectedAddressType, value))
                    return;

                _selectedAddressType = value;
                OnPropertyChanged();
            }
        }

        public string Title
        {
            get => _title;
            set
            {
                if (string.Equals(_title, value, StringComparison.Ordinal))
                    return;

                _title = value;
                OnPropertyChanged();
            }
        }

        public ValidatableObject<string> StreetNumber
        {
            get => _streetNumber;
            set
            {
                if (Equals(_streetNumber, value))
                    return;

                _streetNumber = value;
                // Announcing SaveCommand makes a binding read that getter again, which builds a
                // fresh Command whose canExecute evaluates CanExecuteSave at that moment; this is
                // how the save control is enabled or disabled.
                OnPropertyChanged("IsFormValid");
                OnPropertyChanged("CanExecuteSave");
                OnPropertyChanged("SaveCommand");
                OnPropertyChanged();
            }
        }

        public ValidatableObject<string> Address1
        {
            get => _address1;
            set
            {
                if (Equals(_address1, value))
                    return;

                _address1 = value;
                OnPropertyChanged("IsFormValid");
                OnPropertyChanged("CanExecuteSave");
                OnPropertyChanged("SaveCommand");
                OnPropertyChanged();
            }
        }

        public ValidatableObject<string> City
        {
            get => _city;
            set
            {
                if (Equals(_city, value))
                    return;

                _city = value;
                OnPropertyChanged("IsFormValid");
                OnPropertyChanged("CanExecuteSave");
                OnPropertyChanged("SaveCommand");
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Unlike the other field setters, this one raises only its own change, because the form's
        /// validity and save state read the state choice from SelectedStateIndex.
        /// </summary>
        public ValidatableObject<string> State
        {
            get => _state;
            set
            {
                if (Equals(_state, value))
                    return;

                _state = value;
                OnPropertyChanged();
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
                OnPropertyChanged("IsFormValid");
                OnPropertyChanged("CanExecuteSave");
                OnPropertyChanged("SaveCommand");
                OnPropertyChanged();
            }
        }

        public string Address2
        {
            get => _address2;
            set
            {
                if (string.Equals(_address2, value, StringComparison.Ordinal))
                    return;

                _address2 = value;
                OnPropertyChanged();
            }
        }

        public bool IsMailingAddress
        {
            get => _isMailingAddress;
            set
            {
                if (_isMailingAddress == value)
                    return;

                _isMailingAddress = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Computed on each read, so setters announce it by name to make bindings read it again.
        /// </summary>
        public bool IsFormValid => ValidateProperties();

        private bool ValidateProperties()
        {
            // Any state in the list counts, the first one at index 0 included; only the -1
            // "none" value leaves the form invalid.
            return StreetNumber.IsValid &&
                   Address1.IsValid &&
                   City.IsValid &&
                   Zip.IsValid &&
                   SelectedStateIndex >= 0;
        }

        /// <summary>
        /// The getter casts the object field back to a list. Equals here compares list references,
        /// so assigning a new list with the same contents still raises the notices. SelectedState
        /// is announced because the current index may now point at a different entry, or at an
        /// entry at all.
        /// </summary>
        public List<StateModel> States
        {
            get => (List<StateModel>)_states;
            set
            {
                if (Equals(States, value))
                    return;

                _states = value;
                RaisePropertyChanged();
                OnPropertyChanged("SelectedState");
                OnPropertyChanged("CanExecuteSave");
                OnPropertyChanged("SaveCommand");
            }
        }

        /// <summary>
        /// The field starts at 0, so before States loads IsFormValid already passes its state check
        /// while SelectedState is still null; CanExecuteSave stays false through its own null
        /// check. Example: index 0 with States null gives SelectedState null, and once States loads
        /// with entries, index 0 resolves to the first of them.
        /// </summary>
        public int SelectedStateIndex
        {
            get => _selectedStateIndex;
            set
            {
                if (_selectedStateIndex == value)
                    return;

                _selectedStateIndex = value;
                OnPropertyChanged("IsFormValid");
                OnPropertyChanged("CanExecuteSave");
                OnPropertyChanged("SaveCommand");
                OnPropertyChanged("SelectedState");
                OnPropertyChanged();
            }
        }

        public StateModel SelectedState
        {
            // Returns null unless the states are loaded and the current index lies within them.
            // The index is then used to read from the list.
            get => SelectedStateIndex >= 0 &&
                   !IsIt.NullOrEmpty(States) &&
                   SelectedStateIndex < States.Count
                    ? States[SelectedStateIndex]
                    : null;
            // Maps the chosen state to its position by Id: with States holding Ids 5, 7 and 9 and
            // value.Id 7, the index becomes 1. An Id not in the list, or no list, gives -1, which
            // fails IsFormValid. The getter then returns the list's entry at that index, not the
            // instance passed in.
            set
            {
                if (Equals(_selectedState, value))
                    return;

                SelectedStateIndex = IsIt.NullOrEmpty(States)
                    ? -1
                    : States.FindIndex(model => model.Id == value.Id);
                RaisePropertyChanged(nameof(SelectedStateIndex));
                OnPropertyChanged("CanExecuteSave");
                OnPropertyChanged("SaveCommand");
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The whitespace checks reject a value such as "   ". SelectedState adds the upper bound
        /// check on the index that IsFormValid lacks. IsFormValid comes last, so the fields'
        /// IsValid values are read only when the earlier checks pass.
        /// </summary>
        public bool CanExecuteSave => !string.IsNullOrWhiteSpace(StreetNumber.Value) &&
                                      !string.IsNullOrWhiteSpace(Address1.Value) &&
                                      !string.IsNullOrWhiteSpace(City.Value) &&
                                      SelectedState is not null &&
                                      !string.IsNullOrWhiteSpace(Zip.Value) &&
                                      IsFormValid;

        /// <summary>
        /// A new Command is built on every read of this property, each with its own canExecute
        /// delegate. The outer catch covers only queuing the work; anything thrown once the async
        /// lambda runs on the main thread is caught by the inner catch.
        /// </summary>
        public Command SaveCommand =>
            new Command(execute: () =>
                {
                    try
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            try
                            {
                                // The casts expect the lookup items to be PickerItem<int>.
                                // Convert.ToInt32 turns a street number such as "42" into 42 and
                                // throws FormatException on non-digits, which the inner catch
                                // handles. A null Address2 is stored as an empty string.
                                PropertyAddressModel = new PropertyAddressModel
                                {
                                    AddressTypeId = ((PickerItem<int>)SelectedAddressType).Id,
                                    AddressTypeDescription = ((PickerItem<int>)SelectedAddressType).Name,
                                    Address = new Address
                                    {
                                        StreetNumber = Convert.ToInt32(StreetNumber.Value),
                                        Address1 = Address1.Value,
                                        Address2 = Address2 ?? string.Empty,
                                        City = City.Value,
                                        State = SelectedState.Name,
                                        Zip = Zip.Value
                                    },
                                    IsMailingAddress = IsMailingAddress
                                };

                                // These steps run in order: the success notice is shown only after
                                // Create completes, and the page goes back only after the notice's
                                // task completes. A failure in Create skips both, and the user
                                // stays on the form.
                                await _propertyAddressService.Create(PropertyAddressModel);
                                await DialogService.ShowNotification("Address created successfully", Core.Localization.StringResources.DialogOKButton, null);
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
                },
                canExecute: () => CanExecuteSave);

        /// <summary>
        /// The loading is only queued on the main thread, so base.OnNavigatedTo runs right away,
        /// before the lookups have returned.
        /// </summary>
        public override void OnNavigatedTo(Prism.Navigation.INavigationParameters parameters)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    IsBusy = true;
                    // Lookup.First() throws on an empty lookup list. The catch then handles it and
                    // States is never fetched, so SelectedState stays null and saving stays
                    // disabled. States is fetched only after the address types arrive, and the
                    // finally clears IsBusy on both paths.
                    Lookup = await _propertyAddressService.GetAddressTypeLookup();
                    SelectedAddressType = Lookup.First();
                    States = await _propertyAddressService.GetStates();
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

            base.OnNavigatedTo(parameters);
        }

        /// <summary>
        /// Handles OnValidated for all five fields. It re-announces IsFormValid and SaveCommand so
        /// that bindings read them again, and the second yields a new Command that evaluates
        /// CanExecuteSave afresh.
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

        #region Disposable

        /// <summary>
        /// Detaches the constructor's handler before the base cleanup runs. It unsubscribes from
        /// whichever objects the properties hold at this point.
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


        #endregion

        #region Private

        /// <summary>
        /// Field initializers run before the constructor body, so these objects already exist when
        /// the constructor adds rules to them through the properties.
        /// </summary>
        private ValidatableObject<string> _streetNumber = new ValidatableObject<string>();
        private ValidatableObject<string> _address1 = new ValidatableObject<string>();
        private ValidatableObject<string> _city = new ValidatableObject<string>();
        private ValidatableObject<string> _state = new ValidatableObject<string>();
        private ValidatableObject<string> _zip = new ValidatableObject<string>();
        private PropertyAddressModel _propertyAddressModel;
        private PickerItem _selectedAddressType;
        private string _title;
        private string _address2;
        private bool _isMailingAddress;
        private List<PickerItem> _lookup;
        /// <summary>
        /// Typed as object and cast to List&lt;StateModel&gt; by the States getter. Only the States
        /// setter writes it, always with a List&lt;StateModel&gt;.
        /// </summary>
        private object _states;
        private int _selectedStateIndex;
        private SelviRo.Core.Models.StateModel _selectedState;

        #endregion
    }
}
