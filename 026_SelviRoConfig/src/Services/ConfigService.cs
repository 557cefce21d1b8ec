/*
 * Wraps the config service client for the app: it maps response DTOs to models with AutoMapper,
 * decrypts profile phone numbers and caches configuration details. InitializeConfigDetails merges
 * two responses. It first fetches payment availability and then configuration details, keeps the
 * server's widget flag in IsPaymentReallySupposedToWork, and then overwrites that flag and the
 * subledger setting in the cached ConfigDetails with values from the availability response. A
 * later call to GetConfigDetails replaces the cache with the raw server object, which undoes that
 * merge.
 */
using AutoMapper;
using SelviRo.Config.Models;
using SelviRo.Config.ServiceClients;
using SelviRo.Core;
using SelviRo.Core.DTOs;
using SelviRo.Core.Models;
using SelviRo.Core.Services;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;


namespace SelviRo.Config.Services
{
    public class ConfigService : ServiceBase, IConfigService
    {
        readonly IMapper _mapperService;
        readonly IConfigServiceClient _serviceClient;
        

        public ConfigService(IConfigServiceClient serviceClient, IMapper mapperService, IUserDataService userDataService) : base(userDataService)
        {
            _serviceClient = serviceClient;
            _mapperService = mapperService;
        }

        #region " Profile Service "

        public async Task<MyProfile> GetMyProfile()
        {
            var responseModel = await _serviceClient.GetMyProfile();
            var model = _mapperService.Map<MyProfile>(responseModel);
            // Each phone field is decrypted only when it holds non-blank text; null, empty or
            // whitespace values stay as mapped.
            if (!String.IsNullOrWhiteSpace(model.HomePhone))
            {
                model.HomePhone = EncryptionService.DecryptData(model.HomePhone);
            }
            if (!String.IsNullOrWhiteSpace(model.WorkPhone))
            {
                model.WorkPhone = EncryptionService.DecryptData(model.WorkPhone);
            }
            if (!String.IsNullOrWhiteSpace(model.MobilePhone))
            {
                model.MobilePhone = EncryptionService.DecryptData(model.MobilePhone);
            }

            return model;
        }

        #endregion

        public async Task<List<StateModel>> GetStates()
        {
            var responseDTO = await _serviceClient.GetStates();
            // Only the LstStates collection is mapped; the rest of the response is discarded.
            return _mapperService.Map<List<StateModel>>(responseDTO.LstStates);
        }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is payment really supposed to work.
        /// </summary>
        /// <value><c>true</c> if this instance is payment really supposed to work; otherwise, <c>false</c>.</value>
        public bool IsPaymentReallySupposedToWork { get; set; }

        public ConfigDetails ConfigDetails { get; private set; }
        public PaymentmoduleAvailabilityResponseModel PaymentAvailabilityToShow { get; private set; }

        public async Task InitializeConfigDetails()
        {
            var result = await _serviceClient.IsPaymentModuleAvailable();
            PaymentAvailabilityToShow = new PaymentmoduleAvailabilityResponseModel()
            {
                PaymentAvailableForHomeOwner = result.PaymentAvailableForHomeOwner,
            };
            ConfigDetails = await _serviceClient.GetConfigDetails();
            
            // This line must run before the next one overwrites WidgetAvailable, or the server's
            // original flag is lost. For example, if the config says true and the availability
            // response says false, this property ends up true and the cached flag false.
            IsPaymentReallySupposedToWork = ConfigDetails.PaymentModAvailable.WidgetAvailable;
            ConfigDetails.PaymentModAvailable.WidgetAvailable = PaymentAvailabilityToShow.PaymentAvailableForHomeOwner;
            ConfigDetails.PaymentModAvailable.SubledgersEnabled = result.SubledgersEnabled;
        }

        public async Task<ConfigDetails> GetConfigDetails()
        {
            // Replaces the cache filled by InitializeConfigDetails, so the widget and subledger
            // values it set give way to the server's own values.
            ConfigDetails = await _serviceClient.GetConfigDetails();
            return ConfigDetails;

        }

        public async Task<bool> IsPaymentModuleAvailable()
        {
            var result = await _serviceClient.IsPaymentModuleAvailable();
            return result.PaymentAvailableForHomeOwner;
        }

        public async Task<string> SubscribeToPushNotifications(User user, string deviceToken)
        {

            return await _serviceClient.SubscribeToPushNotifications(user, deviceToken);

        }
    }
}
