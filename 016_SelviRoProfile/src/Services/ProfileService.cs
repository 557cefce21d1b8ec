/*
 * Sits between the profile screens and ProfileServiceClient: it maps app models to request DTOs
 * with AutoMapper, encrypts phone numbers and credentials, and maps responses back to models.
 * Phone saves take the four display flags from the configured MyProfile. Notification and billing
 * saves both post a CalendarNotificationRequestDTO built from MyProfile to the same endpoint, one
 * with categories from the screen and the other with the categories currently stored. A successful
 * credential change also writes the new values into the cached user through IUserDataService.
 * Failures from the client propagate, because the try-catch blocks rethrow what they catch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AutoMapper;
using SelviRo.Calendar.DTOs;
using SelviRo.Core.DTOs;
using SelviRo.Core.Localization;
using SelviRo.Core.Models;
using SelviRo.Core.Services;
using SelviRo.Core.Utility;
using SelviRo.Config.Services;
using SelviRo.Profile.DTOs;
using SelviRo.Profile.DTOs.ArcEmail;
using SelviRo.Profile.Models;
using SelviRo.Profile.Models.ArcEmail;
using SelviRo.Profile.Models.Notification;
using SelviRo.Profile.ServiceClients;

namespace SelviRo.Profile.Services
{
    public class ProfileService : IProfileService

    {

        #region Private Properties   

        /// <summary>
        /// Source of the current MyProfile, read both by GetMyProfile and by the SMS save for its
        /// display flags.
        /// </summary>
        private readonly IConfigService _configService;

        /// <summary>
        /// Encrypts phone numbers and credentials before they go into request DTOs.
        /// </summary>
        private readonly IEncryptionService _encryptionService;

        private readonly IMapper _mapperService;

        private readonly IProfileServiceClient _serviceClient;

        /// <summary>
        /// Holds the cached user, which is updated after a credential change.
        /// </summary>
        private readonly IUserDataService _userDataService;
        #endregion
        #region ctor

        public ProfileService(IProfileServiceClient serviceClient
            , IEncryptionService encryptionService
            , IUserDataService userDataService
            , IMapper mapperService
            , IConfigService configService
            )
        {
            _serviceClient = serviceClient;

            _encryptionService = encryptionService;

            _userDataService = userDataService;

            _mapperService = mapperService;

            _configService = configService;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Maps the opt-out reply into a model; the catch rethrows, so errors reach the caller.
        /// </summary>
        public async Task<MembershipListOptoutModel> GetMembershipOptoutDetails()
        {
            try
            {
                var response = await _serviceClient.GetMembershipOptoutDetails();
                return _mapperService.Map<MembershipListOptoutModel>(response);
            }

            catch (Exception e)
            {
                throw e;
            }

        }

        /// <summary>
        /// Maps the model to its request DTO and returns the server's Saved flag.
        /// </summary>
        public async Task<bool> PostMembershipOptoutDetails(MembershipListOptoutDetailsRequestModel request)
        {
            try
            {
                var requestDto = _mapperService.Map<MembershipListOptoutDetailsRequestDTO>(request);

                return await _serviceClient.PostMembershipOptoutDetails(requestDto);
            }

            catch (Exception e)
            {
                throw e;
            }

        }
        #endregion

        #region Public Methods

        public async Task<MyProfile> GetMyProfile()
        {
            return await _configService.GetMyProfile();
        }

        /// <summary>
        /// Builds the phone save request from the profile, replacing each mapped phone number with
        /// a copy that is formatted with ToAPIPhoneNumberFormat and then encrypted.
        /// </summary>
        public async Task<bool> UpdateProfile(MyProfile myProfile)
        {
            var requestDto = _mapperService.Map<PhoneNumberRequestDTO>(myProfile);

            // The check reads the mapped DTO value, but the encrypted value is taken from
            // myProfile; a blank number is left as mapped and is not encrypted.
            if (!string.IsNullOrWhiteSpace(requestDto.HomePhone))
            {
                requestDto.HomePhone = _encryptionService.Encrypt(myProfile.HomePhone.ToAPIPhoneNumberFormat());
            }

            if (!string.IsNullOrWhiteSpace(requestDto.MobilePhone))
            {
                requestDto.MobilePhone = _encryptionService.Encrypt(myProfile.MobilePhone.ToAPIPhoneNumberFormat());
            }

            if (!string.IsNullOrWhiteSpace(requestDto.WorkPhone))
            {
                requestDto.WorkPhone = _encryptionService.Encrypt(myProfile.WorkPhone.ToAPIPhoneNumberFormat());
            }

            // The four display flags are copied explicitly after mapping, so they match myProfile
            // whatever the mapping sets.
            requestDto.DisplayPhoneNumbers = myProfile.DisplayPhoneNumbers;
            requestDto.DisplayAddress = myProfile.DisplayAddress;
            requestDto.DisplayName = myProfile.DisplayName;
            requestDto.DisplayEmailAddress = myProfile.DisplayEmailAddress;

            return await _serviceClient.PostUpdates(requestDto);
        }

        public async Task<CalendarDetailModel> GetNotificationSettings()
        {
            var response = await _serviceClient.GetNotificationSettings();
            var calendarDetailModel = _mapperService.Map<CalendarDetailModel>(response);
            return calendarDetailModel;
        }

        /// <summary>
        /// Fetches all groups and the user's groups, then marks each group checked when its Id
        /// appears among the user's IDs. For example, available groups 1, 2 and 3 with a user list
        /// of [2] leave only group 2 checked.
        /// </summary>
        public async Task<List<MyProfileInterestGroup>> GetInterestGroups()
        {
            var response = await _serviceClient.GetInterestGroups();

            var interestGroups = _mapperService.Map<List<MyProfileInterestGroup>>(response.LstInterestGroup);

            // When the user list is null, IsChecked stays as the mapper set it rather than being
            // cleared.
            if (response.LstUserInterestGroup != null)
            {
                foreach (var interestGroup in interestGroups)
                {
                    interestGroup.IsChecked =
                        response.LstUserInterestGroup.Any(i => i.ID == interestGroup.Id);
                }
            }

            return interestGroups;
        }

        /// <summary>
        /// Sends only the checked groups, copying each Id and Name into a new InterestGroupDTO;
        /// with none checked, an empty list is posted.
        /// </summary>
        public async Task<bool> UpdateInterestGroups(IEnumerable<MyProfileInterestGroup> interestGroups)
        {
            var interestGroupsRequestDt = new InterestGroupSaveRequestDTO
            {
                LstSelectedInterestGroup = new List<InterestGroupDTO>()
            };

            foreach (var ig in interestGroups.Where(ig => ig.IsChecked))
            {
                interestGroupsRequestDt.LstSelectedInterestGroup.Add(new InterestGroupDTO { ID = ig.Id, Name = ig.Name });
            }

            // The client turns any exception from the post into false, so a failed save comes back
            // as false rather than as an exception.
            return await _serviceClient.PostInterestGroupSettings(interestGroupsRequestDt);
        }

        public async Task<PhoneDetailModel> GetSmsSettings()
        {
            var response = await _serviceClient.GetSMSSettings();
            return _mapperService.Map<PhoneDetailModel>(response);
        }

        /// <summary>
        /// Picks the home, work and mobile entries by matching ItemName against the localized
        /// resource strings; an entry that is not found leaves its number and checked flag unset in
        /// the request.
        /// </summary>
        public async Task<bool> PostSmsSettings(List<MyProfileNotificationListItem> items)
        {
            var requestModelHomePhone = items.FirstOrDefault(i => i.ItemName == StringResources.HomePhone);
            var requestModelWorkPhone = items.FirstOrDefault(i => i.ItemName == StringResources.WorkPhone);
            var requestModelMobilePhone = items.FirstOrDefault(i => i.ItemName == StringResources.MobilePhone);

            var phoneDto = new PhoneNumberRequestDTO();

            if (requestModelHomePhone != null)
            {
                // Each found number is formatted for the API and encrypted before it is sent,
                // together with its checked state.
                phoneDto.HomePhone = _encryptionService.Encrypt(requestModelHomePhone.Value.ToAPIPhoneNumberFormat());
                phoneDto.HomePhoneChecked = requestModelHomePhone.IsChecked;
            }
            if (requestModelWorkPhone != null)
            {
                phoneDto.WorkPhone = _encryptionService.Encrypt(requestModelWorkPhone.Value.ToAPIPhoneNumberFormat());
                phoneDto.WorkPhoneChecked = requestModelWorkPhone.IsChecked;
            }
            if (requestModelMobilePhone != null)
            {
                phoneDto.MobilePhone = _encryptionService.Encrypt(requestModelMobilePhone.Value.ToAPIPhoneNumberFormat());
                phoneDto.MobilePhoneChecked = requestModelMobilePhone.IsChecked;
            }

            // Display flags come from the stored profile, not from the items, so the request
            // repeats the stored display choices.
            var myProfile = await _configService.GetMyProfile();
            phoneDto.DisplayPhoneNumbers = myProfile.DisplayPhoneNumbers;
            phoneDto.DisplayAddress = myProfile.DisplayAddress;
            phoneDto.DisplayName = myProfile.DisplayName;
            phoneDto.DisplayEmailAddress = myProfile.DisplayEmailAddress;

            return await _serviceClient.PostSMSSettings(phoneDto);
        }

        /// <summary>
        /// Starts from a request mapped from the current profile, then adds the category reminders
        /// and the receive-notice choice from the screen list.
        /// </summary>
        public async Task<bool> PostNotificationSettings(List<MyProfileNotificationListItem> notificationSettings)
        {
            var requestDto = _mapperService.Map<CalendarNotificationRequestDTO>(await GetMyProfile());

            // A null or empty list skips the web call entirely and reports success.
            if (notificationSettings != null && notificationSettings.Any())
            {
                var calCategories = new List<CalendarCategoryNotificationDTO>();

                // Each Category item becomes one entry; a null ID becomes 0, and the item's
                // selected frequency becomes Days.
                foreach (var category in notificationSettings.Where(x => x.ListType == MyProfileNotificationListType.Category).ToList())
                {
                    var categoryNotification = new CalendarCategoryNotificationDTO
                    {
                        CategoryID = category.ID.GetValueOrDefault(),
                        Days = category.SelectedFrequency
                    };
                    calCategories.Add(categoryNotification);
                }

                requestDto.ListCalendarCategoryNotification = calCategories;

                var receiveNotification =
                    notificationSettings.FirstOrDefault(
                        x => x.ListType == MyProfileNotificationListType.ReceiveCommunityDescription);

                // Without a ReceiveCommunityDescription item, ReceiveNotice keeps whatever the
                // mapping from the profile set; otherwise checked gives 1 and unchecked gives 0.
                if (receiveNotification != null)
                {
                    requestDto.ReceiveNotice = receiveNotification.IsChecked ? 1 : 0;
                }

                return await _serviceClient.PostNotificationSettings(requestDto);
            }

            return true;
        }

        /// <summary>
        /// Fetches the stored notification settings first and copies each user category into the
        /// request, so the billing save posts the existing category reminders together with the
        /// fields mapped from myProfile.
        /// </summary>
        public async Task<bool> UpdateBillingInformation(MyProfile myProfile)
        {
            var requestDto = _mapperService.Map<CalendarNotificationRequestDTO>(myProfile);

            var settings = await GetNotificationSettings();

            requestDto.ListCalendarCategoryNotification = new List<CalendarCategoryNotificationDTO>();

            foreach (var category in settings.UserCategories)
            {
                requestDto.ListCalendarCategoryNotification.Add(new CalendarCategoryNotificationDTO
                {
                    CategoryID = category.CategoryID,
                    Days = category.Days,
                });
            }

            // Goes to the same notification save endpoint as PostNotificationSettings.
            return await _serviceClient.PostBillingInformation(requestDto);
        }

        /// <summary>
        /// Encrypts the new password and email, posts them, and on success writes the same
        /// encrypted strings into the cached user's record.
        /// </summary>
        public async Task<bool> UpdateLoginCredentials(ChangeLoginCriteriaModel model)
        {
            var request = new ChangePasswordRequestDTO
            {
                NewPassword = _encryptionService.Encrypt(model.Password),
                NewEmailAddress = _encryptionService.Encrypt(model.Email)
            };

            var updatePasswordResult = await _serviceClient.PostUpdatedLoginCredentials(request);

            // The cached user is updated only when the server reports the change; on false it
            // stays as it was.
            if (updatePasswordResult)
            {
                var user = _userDataService.GetUser();
                user.UserDto.WebEmailAddress = request.NewEmailAddress;
                user.UserDto.Password = request.NewPassword;

                _userDataService.SetUser(user);
            }

            return updatePasswordResult;
        }

        public async Task<bool> IsTenantLoginAllowed()
        {
            return await _serviceClient.IsTenantLoginAllowed();
        }

        /// <summary>
        /// Wraps the flag in a request DTO and returns the server's IsDataSaved result.
        /// </summary>
        public async Task<bool> UpdateTenantLoginAllowed(bool isTenantLoginAllowed)
        {
            return await _serviceClient.PostTenantLoginAllowed(new TenantDataSaveRequestDTO()
            {
                IsTenantAllowed = isTenantLoginAllowed
            });
        }
        
        /// <summary>
        /// Maps the request model and returns the Saved flag; caught errors are rethrown.
        /// </summary>
        public async Task<bool> PostARCEmailNotification(ARCEmailNotificationRequestModel request)
        {
            try
            {
                var requestDto = _mapperService.Map<ARCEmailNotificationRequestDTO>(request);

                return await _serviceClient.PostARCEmailNotification(requestDto);
            }

            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Maps the ARC notification reply into a model; errors are rethrown to the caller.
        /// </summary>
        public async Task<ARCEmailNotificationDetailsResponseModel> GetARCEmailNotificationdetailsService()
        {
            try
            {
                var response =await _serviceClient.GetARCEmailNotification();
                return _mapperService.Map<ARCEmailNotificationDetailsResponseModel>(response);
            }

            catch (Exception ex)
            {
                throw ex;
            }

        }


        #endregion
    }
}
