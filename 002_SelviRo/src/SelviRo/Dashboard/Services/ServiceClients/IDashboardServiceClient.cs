/*
 * Declares the dashboard fetch that DashboardService depends on, so DashboardServiceClient can be
 * replaced by another implementation.
 */
using SelviRo.Dashboard.Services.DTOs;
using System.Threading.Tasks;

namespace SelviRo.Dashboard.Services.ServiceClients
{
    public interface IDashboardServiceClient
    {
        Task<UserProfileResponseDTO> GetUserDashboardData();
    }
}
