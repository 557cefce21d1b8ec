using SelviRo.Core.ServiceClients;
using SelviRo.HomeOwners.Models;
using System.Threading.Tasks;

namespace SelviRo.HomeOwners.ServiceClients
{
    public class HomeOwnerServiceClient : ServiceClientBase, IHomeOwnerServiceClient
    {
        public async Task<HomeOwnerListResponseDTO> GetHomeOwnerList()
        {
            // No request body: the list is the signed-in user's association.
            return await Post<HomeOwnerListResponseDTO>(ServiceUrls.GetHomeOwnerListUrl, authenticated: true);
        }
    }
}
