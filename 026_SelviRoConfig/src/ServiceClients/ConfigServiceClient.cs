/*
 * Calls remote endpoints for states, the user's profile, payment availability, configuration
 * details and push-notification subscription. Each call passes a path from ServiceUrls to the
 * inherited Post<T> and returns the typed result unchanged. Only the push subscription builds a
 * request body, checks the HTTP status and catches exceptions, which it hands to the injected
 * exception log service.
 */
using SelviRo.Core.Models;
using SelviRo.Core.ServiceClients;
using SelviRo.Core.Services;
using SelviRo.Core.DTOs;
using System;
using System.Threading.Tasks;
using SelviRo.Config.Models;
using Xamarin.Forms;
using Xamarin.Essentials;

namespace SelviRo.Config.ServiceClients
{
    public class ConfigServiceClient : ServiceClientBase, IConfigServiceClient
    {
        readonly IExceptionLogService _exceptionLogService;

        public ConfigServiceClient(IExceptionLogService exceptionLogService) 
        { 
            _exceptionLogService = exceptionLogService;
        }

        /// <summary>
        /// Gets all states 
        /// </summary>
        /// <returns>The states.</returns>
        public async Task<StateListResponseDTO> GetStates()
        {
            
            var responseModel = await Post<StateListResponseDTO>(ServiceUrls.StateListUrl, true);
            return responseModel;
        }
        #region " Profile Service "

        public async Task<UserMyProfileResponseDTO> GetMyProfile()
        {
            var responseModel = await Post<UserMyProfileResponseDTO>(ServiceUrls.GetMyProfile, true);
            return responseModel;
        }

        #endregion

        public async Task<PaymentmoduleAvailabilityResponseDTO> IsPaymentModuleAvailable()
        {
            var responseModel = await Post<PaymentmoduleAvailabilityResponseDTO>(ServiceUrls.GetPaymentAvailableToHomeOwnerUrl, true);
            return responseModel;
        }

        public async Task<ConfigDetails> GetConfigDetails()
        {
            var responseModel = await Post<ConfigDetails>(ServiceUrls.ConfigurationDetailsUrl, true);
            return responseModel;
        }

        public async Task<string> SubscribeToPushNotifications(User user, string deviceToken)
        {
            // Any exception is logged instead of rethrown, including one from a null user or
            // user.UserDto, so the caller gets the same null it gets on success.
            try
            {
                // DeviceType joins the lower-cased platform name and the idiom with a pipe. For
                // example, Android on a tablet gives android|Tablet, and any idiom other than
                // phone or tablet becomes Unknown.
                var requestModel = new PushNotificationRequestDTO()
                {
                    DeviceType = Device.RuntimePlatform.ToLower() + "|" + (Device.Idiom == TargetIdiom.Phone ? "Phone" : (Device.Idiom == TargetIdiom.Tablet ? "Tablet" : "Unknown")),
                    DeviceToken = deviceToken,
                    AccountNumber = user.AccountNumber,
                    AppPackageName = AppInfo.PackageName,
                    UserId = user.UserDto.WebLoginID,
                    IsEnabled = true,
                };

                var responseMessage = await Post<System.Net.Http.HttpResponseMessage>(ServiceUrls.PushNotificationSubscribeUrl, requestModel, true);
                // A failed status comes back as text such as NotFound - Not Found. A successful
                // status falls through to the final return null.
                if (!responseMessage.IsSuccessStatusCode)
                {
                    return String.Format("{0} - {1}", responseMessage.StatusCode, responseMessage.ReasonPhrase);
                }

            }
            catch (Exception ex)
            {
                await _exceptionLogService.PostException(ex, "ConfigService.SubscribeToPushNotifications");
            }

            // Null means either success or a caught and logged exception; only a non-success
            // status produces a message.
            return null;
        }

        #region " Configuration Details DB "

        public ConfigDetails ConfigDetails { get; private set; }
         
        #endregion
    }
}
