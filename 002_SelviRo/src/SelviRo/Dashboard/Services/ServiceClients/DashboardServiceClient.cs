/*
 * Fetches the user's dashboard data by posting to the dashboard URL through
 * ServiceClientBase.Post, which returns the response as a UserProfileResponseDTO.
 */
using SelviRo.Core.DTOs;
using SelviRo.Core.ServiceClients;
using SelviRo.Dashboard.Services.DTOs;
using System.Threading.Tasks;

namespace SelviRo.Dashboard.Services.ServiceClients
{
    public class DashboardServiceClient : ServiceClientBase,IDashboardServiceClient
    {
        public async Task<UserProfileResponseDTO> GetUserDashboardData()
        {
            return await Post<UserProfileResponseDTO>(ServiceUrls.GetUserDashboardDataUrl, true);
        }
    }
}
