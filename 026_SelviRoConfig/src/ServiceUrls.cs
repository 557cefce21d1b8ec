/*
 * Holds the relative endpoint paths that ConfigServiceClient passes to the inherited Post<T> call.
 * Each path starts with a slash and names a service and an action.
 */
namespace SelviRo.Config
{
    public static class ServiceUrls
    {
        public static readonly string GetMyProfile = "/ProfileService/GetUserMyProfile";

        public static readonly string PushNotificationSubscribeUrl = "/PushNotification/Subscribe";
        public static readonly string ConfigurationDetailsUrl = "/UserService/GetConfigurationDetailsSingleObject";
        public static readonly string GetPaymentAvailableToHomeOwnerUrl = "/PaymentService/GetPaymentAvailableToHomeOwner/";
        public static readonly string StateListUrl = "/RegistrationService/GetStateList";
    }
}
