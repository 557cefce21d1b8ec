/*
 * Wraps the property-address routes of the REST API: reading the contact's addresses, adding and
 * editing one, setting its mailing preference and reading the address types. The state list comes
 * from the config service instead. Every method returns the underlying task without awaiting it,
 * so any failure surfaces where the caller awaits.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using SelviRo.Config.Services;
using SelviRo.Core.Models;
using SelviRo.Core.Services;
using SelviRo.Profile.Models.PropertyAddress;

namespace SelviRo.Profile.Services
{
    /// <summary>
    /// The property contact's addresses through the REST API; the states come from the config
    /// service, as everywhere else in the app.
    /// </summary>
    public class PropertyAddressService : IPropertyAddressService
    {
        private readonly IApiService _apiService;
        private readonly IConfigService _configService;

        public PropertyAddressService(IApiService apiService, IConfigService configService)
        {
            _apiService = apiService;
            _configService = configService;
        }

        public Task<PropertyContactMailAddressModel> GetPropertyAddresses()
        {
            return _apiService.GetAsync<PropertyContactMailAddressModel>("api/PropertyAddresses");
        }

        public Task<PropertyAddressModel> PropertyContactMailPref(PropertyAddressModel model)
        {
            // The address Id goes into the route, so the model must carry the Id of an existing
            // address. PropertyAddressesViewModel sends it only when the switch differs from the
            // flag it last loaded.
            return _apiService.PutAsync($"api/PropertyAddresses/{model.Id}/MailingPreference", model);
        }

        public Task<List<PickerItem>> GetAddressTypeLookup()
        {
            return _apiService.GetAllAsync<PickerItem>("api/PropertyAddresses/AddressTypes");
        }

        public Task<List<StateModel>> GetStates()
        {
            return _configService.GetStates();
        }

        public Task<PropertyAddressModel> Create(PropertyAddressModel model)
        {
            // A new address is posted to the collection route with no Id in the path, unlike
            // Update below.
            return _apiService.PostAsync("api/PropertyAddresses", model);
        }

        public Task<PropertyAddressModel> Update(PropertyAddressModel model)
        {
            return _apiService.PutAsync($"api/PropertyAddresses/{model.Id}", model);
        }
    }
}
