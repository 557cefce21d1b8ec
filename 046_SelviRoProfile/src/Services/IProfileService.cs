/*
 * Async contract for the profile screens: reads return models or lists, while every write returns
 * only a bool. Several writes reuse shapes instead of matching their reads.
 * UpdateBillingInformation takes the whole MyProfile, and notification and SMS settings are both
 * posted as lists of MyProfileNotificationListItem.
 */
using SelviRo.Core.Models;
using SelviRo.Profile.Models;
using SelviRo.Profile.Models.ArcEmail;
using SelviRo.Profile.Models.Notification;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SelviRo.Profile.Services
{
    public interface IProfileService
    {
        Task<MyProfile> GetMyProfile();

        Task<bool> UpdateProfile(MyProfile myProfile);

        Task<List<MyProfileInterestGroup>> GetInterestGroups();

        Task<bool> UpdateInterestGroups(IEnumerable<MyProfileInterestGroup> models);

        /// <summary>
        /// The read returns a CalendarDetailModel, while PostNotificationSettings takes a flat item
        /// list, so the two shapes differ.
        /// </summary>
        Task<CalendarDetailModel> GetNotificationSettings();

        Task<bool> PostNotificationSettings(List<MyProfileNotificationListItem> events);

        Task<PhoneDetailModel> GetSmsSettings();

        Task<bool> PostSmsSettings(List<MyProfileNotificationListItem> items);

        Task<bool> UpdateBillingInformation(MyProfile myProfile);

        Task<bool> UpdateLoginCredentials(ChangeLoginCriteriaModel request);

        Task<bool> IsTenantLoginAllowed();

        /// <summary>
        /// Takes the new flag value directly and pairs with the IsTenantLoginAllowed read above.
        /// </summary>
        Task<bool> UpdateTenantLoginAllowed(bool isTenantLoginAllowed);

        Task<bool> PostARCEmailNotification(ARCEmailNotificationRequestModel requestDto);

        Task<ARCEmailNotificationDetailsResponseModel> GetARCEmailNotificationdetailsService();

        Task<MembershipListOptoutModel> GetMembershipOptoutDetails();

        Task<bool> PostMembershipOptoutDetails(MembershipListOptoutDetailsRequestModel requestDto);
    }
}
