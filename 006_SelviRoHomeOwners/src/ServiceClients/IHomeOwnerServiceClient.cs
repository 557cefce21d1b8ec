/*
 * Contract for fetching the raw home-owner list response from the server.
 */
using SelviRo.HomeOwners.Models;
using System.Threading.Tasks;

namespace SelviRo.HomeOwners.ServiceClients
{
    public interface IHomeOwnerServiceClient
    {
        Task<HomeOwnerListResponseDTO> GetHomeOwnerList();
    }
}
