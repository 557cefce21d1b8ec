/*
 * Sends profile requests to the web service and turns each reply into what the profile service
 * needs. Every method makes one Post call from ServiceClientBase with a ServiceUrls path. Get
 * methods hand the whole response DTO back, while save methods return a single flag read from the
 * response. Two endpoints are each reached by two methods that use the same request and response
 * types, so each pair sends the same kind of request. Only the interest group save catches
 * exceptions; elsewhere a failed call propagates to the caller.
 */
using System.Threading.Tasks;
using SelviRo.Calendar.DTOs;
using SelviRo.Core.DTOs;
using SelviRo.Core.ServiceClients;
using SelviRo.Profile.DTOs;
using SelviRo.Profile.DTOs.ArcEmail;
using SelviRo.Profile.Models;

namespace SelviRo.Profile.ServiceClients
{
    public class ProfileServiceClient : ServiceClientBase, IProfileServiceClient

    {
        public async Task<bool> PostUpdates(PhoneNumberRequestDTO request)
        {
            var response = await Post<PhoneNumberResponseDTO>(ServiceUrls.UpdateProfile, request, true);
            // Returns the server's Saved flag; failures in the Post call are not caught here.
            return response.Saved;
        }

        public async Task<InterestGroupResponseDTO> GetInterestGroups()
        {
            // No request body is passed, only the path and the flag.
            return await Post<InterestGroupResponseDTO>(ServiceUrls.GetInterestGroups, true);
        }

        public async Task<bool> PostInterestGroupSettings(InterestGroupSaveRequestDTO request)
        {
            try
            {
                // Success here means no exception was thrown and the response's Saved flag is
                // set.
                var response = await Post<InterestGroupSaveResponseDTO>(ServiceUrls.SaveInterestGroups, request, true);
                return response.Saved;
            }
            catch
            {
                // Any exception is reported as false, so callers cannot tell it apart from a reply
                // whose Saved flag is unset.
                return false;
            }

        }

        public async Task<MembershipListOptoutResponseDTO> GetMembershipOptoutDetails()
        {
            return await Post<MembershipListOptoutResponseDTO>(ServiceUrls.GetMembershipListOptOut, true);
        }

        public async Task<bool> PostMembershipOptoutDetails(MembershipListOptoutDetailsRequestDTO request)
        {
            var response = await Post<MembershipListOptoutDetailsResponseDTO>(ServiceUrls.SaveMembershipListOptOut, request, true);
            return response.Saved;
        }
        public async Task<CalendarDetailResponseDTO> GetNotificationSettings()
        {
            return await Post<CalendarDetailResponseDTO>(ServiceUrls.GetCalenderNotification, true);
        }

        public async Task<bool> PostNotificationSettings(CalendarNotificationRequestDTO request)
        {
            var response = await Post<CalendarNotificationResponseDTO>(ServiceUrls.SaveCalenderNotification, request, true);
            // Returns only the Saved flag; any messages in the response are not surfaced.
            return response.Saved;
        }

        public async Task<PhoneDetailResponseDTO> GetSMSSettings()
        {
            return await Post<PhoneDetailResponseDTO>(ServiceUrls.GetPhoneNumbers, true);
        }

        public async Task<bool> PostSMSSettings(PhoneNumberRequestDTO request)
        {
            // Uses the same endpoint and types as PostUpdates, so the two methods send the same
            // kind of request.
            var response = await Post<PhoneNumberResponseDTO>(ServiceUrls.UpdateProfile, request, true);
            return response.Saved;
        }

        public async Task<bool> PostUpdatedLoginCredentials(ChangePasswordRequestDTO request)
        {
            var response = await Post<ChangePasswordResponseDTO>(ServiceUrls.ChangePassword, request, true);

            // Only PasswordChanged is read; the response's validation and exception messages are
            // dropped.
            return response.PasswordChanged;
        }

        public async Task<bool> PostTenantLoginAllowed(TenantDataSaveRequestDTO tenantDataSaveRequestDto)
        {
            var response = await Post<TenantDataSaveResponseDTO>(ServiceUrls.AddTenantLoginDetails, tenantDataSaveRequestDto, true);

            // Reads IsDataSaved rather than a Saved flag.
            return response.IsDataSaved;
        }

        public async Task<bool> IsTenantLoginAllowed()
        {
            var response = await Post<TenantGetDataResponseDTO>(ServiceUrls.GetTenantAllowedData, true);

            return response.IsTenantAllowed;
        }


        public async Task<bool> PostBillingInformation(CalendarNotificationRequestDTO calendarNotificationRequestDto)
        {
            // Posts to the notification save endpoint, the same one that PostNotificationSettings
            // uses.
            var response = await Post<CalendarNotificationResponseDTO>(ServiceUrls.SaveCalenderNotification, calendarNotificationRequestDto, true);
            return response.Saved;
        }
 
     public async Task<bool> PostARCEmailNotification(ARCEmailNotificationRequestDTO request)
        {
            var response = await Post<ARCEmailNotificationResponseDTO>(ServiceUrls.SaveArcResponseData, request, true);
            return response.Saved;
        }

        public async Task<ARCEmailNotificationDetailsResponseDTO> GetARCEmailNotification()
        {
            return await Post<ARCEmailNotificationDetailsResponseDTO>(ServiceUrls.GetARCNotificationInformation, true);
        }
    }
}
