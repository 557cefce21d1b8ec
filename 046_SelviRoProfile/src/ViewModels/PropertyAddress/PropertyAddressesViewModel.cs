/*
 * Lists the property contact's addresses from the address service and reloads them on every page
 * visit. Each load takes a snapshot of every address's mailing flag. The mailing-switch command
 * compares the bound flag with that snapshot, sends a change only when they differ, and then
 * reloads whether or not the save succeeded. Selecting an address opens the detail page with that
 * address, the edit right and the full list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prism.Navigation;
using SelviRo.Config.Services;
using SelviRo.Core.ViewModels;
using SelviRo.Profile.Models.PropertyAddress;
using SelviRo.Profile.Services;
using Xamarin.Forms;

namespace SelviRo.Profile.ViewModels.PropertyAddress
{
    /// <summary>
    /// The property contact's addresses, with a mailing-address switch on each; tapping an address
    /// opens it, Add Address opens a new one. The list is read again whenever the page shows.
    /// </summary>
    public class PropertyAddressesViewModel : ViewModelBase
    {
        private readonly IPropertyAddressService _propertyAddressService;
        private PropertyContactMailAddressModel _items;

        /// <summary>
        /// The mailing flag of each address as the server last sent it; a switch that binds the
        /// same value is not a change.
        /// </summary>
        private Dictionary<int, bool> _savedMailing = new Dictionary<int, bool>();

        public PropertyAddressesViewModel(IPropertyAddressService propertyAddressService, IConfigService configService) : base(configService)
        {
            _propertyAddressService = propertyAddressService;
            Title = "Addresses";
        }

        public PropertyContactMailAddressModel Items
        {
            get => _items;
            set
            {
                if (Equals(_items, value))
                {
                    return;
                }
                _items = value;
                OnPropertyChanged(nameof(Items));
            }
        }

        public Command OnAddAddress => new Command(async () => await NavigationService.NavigateAsync("NewPropertyAddressPage"));

        /// <summary>
        /// A null item, such as a cleared selection, is ignored.
        /// </summary>
        public Command OnPropertyAddressSelected => new Command<PropertyAddressModel>(async item =>
        {
            if (item == null)
            {
                return;
            }
            // The detail page receives the chosen address, the edit right and every address under
            // these three keys.
            await NavigationService.NavigateAsync("PropertyAddressDetailPage", new NavigationParameters
            {
                { "PropertyAddressModel", item },
                { "UserCanEdit", Items.UserCanEdit },
                { "Addresses", Items.Addresses }
            });
        });

        public Command OnMailingAddressToggled => new Command<PropertyAddressModel>(async item =>
        {
            // Example: an address loaded with IsMailingAddress false and then switched on reads
            // saved false against true, so it is sent. The reload that follows binds the server's
            // value, which matches the new snapshot, so nothing is sent again. An Id missing from
            // the snapshot is skipped.
            if (item == null || !_savedMailing.TryGetValue(item.Id, out var saved) || saved == item.IsMailingAddress)
            {
                return;
            }
            try
            {
                IsBusy = true;
                await _propertyAddressService.PropertyContactMailPref(item);
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(PropertyAddressesViewModel), nameof(OnMailingAddressToggled)));
            }
            finally
            {
                // The server decides which addresses receive mail: show its list.
                await Load();
            }
        });

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            Device.BeginInvokeOnMainThread(async () => await Load());
            base.OnNavigatedTo(parameters);
        }

        private async System.Threading.Tasks.Task Load()
        {
            try
            {
                IsBusy = true;
                var items = await _propertyAddressService.GetPropertyAddresses();
                // A null Addresses list gives an empty snapshot. A duplicate Id makes ToDictionary
                // throw, and the catch below handles it with Items left as before.
                _savedMailing = (items.Addresses ?? Enumerable.Empty<PropertyAddressModel>()).ToDictionary(a => a.Id, a => a.IsMailingAddress);
                // The snapshot is replaced before Items is set, so toggle callbacks raised by the
                // rebinding compare against the fresh flags.
                Items = items;
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(PropertyAddressesViewModel), nameof(Load)));
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
