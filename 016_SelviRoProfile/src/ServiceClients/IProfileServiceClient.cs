/*
 * Declares the asynchronous calls the profile module uses to read and save settings: phone and
 * SMS, interest groups, notifications, password, tenant login, billing, ARC email and membership
 * opt-out. Every Post method returns a bool, and the tenant check does too, while the Get methods
 * return response DTOs.
 */
using SelviRo.Calendar.DTOs;
using SelviRo.Core.DTOs;
using SelviRo.Profile.DTOs;
using SelviRo.Profile.DTOs.ArcEmail;
using Models = SelviRo.Profile.Models;
using System.Threading.Tasks;

namespace SelviRo.Profile.ServiceClients
{
    public interface IProfileServiceClient
    {
        Task<bool> PostUpdates(PhoneNumberRequestDTO request);
        Task<InterestGroupResponseDTO> GetInterestGroups();
        Task<bool> PostInterestGroupSettings(InterestGroupSaveRequestDTO request);
        Task<CalendarDetailResponseDTO> GetNotificationSettings();
        Task<bool> PostNotificationSettings(CalendarNotificationRequestDTO request);
        Task<PhoneDetailResponseDTO> GetSMSSettings();
        Task<bool> PostSMSSettings(PhoneNumberRequestDTO request);
        Task<bool> PostUpdatedLoginCredentials(ChangePasswordRequestDTO request);
        Task<bool> PostTenantLoginAllowed(TenantDataSaveRequestDTO tenantDataSaveRequestDto);
        Task<bool> IsTenantLoginAllowed();
        /// <summary>
        /// Billing information is posted with the same CalendarNotificationRequestDTO type that
        /// notification settings use.
        /// </summary>
        Task<bool> PostBillingInformation(CalendarNotificationRequestDTO calendarNotificationRequestDto);

        Task<bool> PostARCEmailNotification(ARCEmailNotificationRequestDTO request);
        Task<ARCEmailNotificationDetailsResponseDTO> GetARCEmailNotification();
        /// <summary>
        /// The membership opt-out types are resolved through the Models alias, not from the DTOs
        /// namespaces.
        /// </summary>
        Task<Models.MembershipListOptoutResponseDTO> GetMembershipOptoutDetails();
        Task<bool> PostMembershipOptoutDetails(Models.MembershipListOptoutDetailsRequestDTO request);
    }
}
