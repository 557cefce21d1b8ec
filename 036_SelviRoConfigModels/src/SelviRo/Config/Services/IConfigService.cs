/*
 * Defines the application configuration service: synchronous properties for current config details
 * and payment availability, plus asynchronous calls to initialize or fetch configuration, check
 * the payment module, register a device token for push notifications, and load states and the
 * user's profile.
 */
using SelviRo.Config.Models;
using SelviRo.Core.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SelviRo.Config.Services
{
    public interface IConfigService
    {
        bool IsPaymentReallySupposedToWork { get; }

        ConfigDetails ConfigDetails { get; }

        PaymentmoduleAvailabilityResponseModel PaymentAvailabilityToShow { get; }

        Task<bool> IsPaymentModuleAvailable();

        Task InitializeConfigDetails();

        Task<string> SubscribeToPushNotifications(User user, string deviceToken);

        Task<ConfigDetails> GetConfigDetails();

        Task<List<StateModel>> GetStates();

        Task<MyProfile> GetMyProfile();
    }
}
