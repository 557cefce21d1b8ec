/*
 * Relative endpoint paths for the profile web service, read by ProfileServiceClient as the first
 * argument to each Post call. Some paths are shared: SavePhoneNumbers serves both profile updates
 * and SMS settings, and SaveCalenderNotification serves both notification and billing saves. Paths
 * differ in whether they end with a slash.
 */
namespace SelviRo.Profile
{
    public static class ServiceUrls
    {
        public static readonly string GetMembershipListOptOut = "/ProfileService/GetUserProfileMemberShip/";

        public static readonly string SaveMembershipListOptOut = "/ProfileService/SaveUserProfileMemberShip/";

        public static readonly string UpdateProfile = "/ProfileService/SavePhoneNumbers";

        public static readonly string GetInterestGroups = "/ProfileService/GetInterestGroupData";

        public static readonly string SaveInterestGroups = @"/ProfileService/SaveInterestGroupData ";

        public static readonly string GetCalenderNotification = @"/ProfileService/GetCalenderNotification";

        public static readonly string SaveCalenderNotification = @"/ProfileService/SaveCalenderNotification";

        public static readonly string GetPhoneNumbers = @"/ProfileService/GetUserPhoneNumbers";

        public static readonly string AddTenantLoginDetails = @"/ProfileService/SaveTenantAllowedData/";

        public static readonly string GetTenantAllowedData = @"/ProfileService/GetTenantAllowedData/";

        public static readonly string ChangePassword = @"/ProfileService/ChangePassword";

        public static string SaveArcResponseData = @"/ProfileService/SaveARCNotificationInformation/";

        public static string GetARCNotificationInformation = @"/ProfileService/GetARCNotificationInformation/";
    }
}
