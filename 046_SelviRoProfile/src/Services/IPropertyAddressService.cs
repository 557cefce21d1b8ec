/*
 * Async contract for property addresses: it reads the address set, supplies address-type and state
 * lookup lists, and creates or updates single addresses.
 */
using SelviRo.Core.Models;
using SelviRo.Profile.Models.PropertyAddress;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SelviRo.Profile.Services
{
    public interface IPropertyAddressService
    {
        Task<PropertyContactMailAddressModel> GetPropertyAddresses();

        /// <summary>
        /// Takes and returns the same model type as Create and Update.
        /// </summary>
        Task<PropertyAddressModel> PropertyContactMailPref(PropertyAddressModel model);

        Task<List<PickerItem>> GetAddressTypeLookup();

        Task<List<StateModel>> GetStates();

        Task<PropertyAddressModel> Create(PropertyAddressModel model);

        Task<PropertyAddressModel> Update(PropertyAddressModel model);
    }
}
