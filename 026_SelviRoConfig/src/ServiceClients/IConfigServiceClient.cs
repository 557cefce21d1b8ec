/*
 * Declares the remote calls that ConfigService depends on, so the HTTP client can be swapped.
 * SubscribeToPushNotifications returns error text, or null when the call succeeds or fails with a
 * caught exception.
 */
using SelviRo.Core.Models;
using SelviRo.Core.DTOs;
using System.Threading.Tasks;
using SelviRo.Config.Models;

namespace SelviRo.Config.ServiceClients
{
    public interface IConfigServiceClient
    {
        Task<PaymentmoduleAvailabilityResponseDTO> IsPaymentModuleAvailable();
        Task<ConfigDetails> GetConfigDetails();
        Task<string> SubscribeToPushNotifications(User user, string deviceToken);
        Task<StateListResponseDTO> GetStates();
        Task<UserMyProfileResponseDTO> GetMyProfile();
    }
}
