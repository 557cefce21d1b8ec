/*
 * Contract through which callers read the association's home-owner list in one call.
 */
using SelviRo.HomeOwners.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SelviRo.HomeOwners.Services
{
    public interface IHomeOwnerService
    {
        Task<List<HomeOwnerModel>> ReadAll();
    }
}
