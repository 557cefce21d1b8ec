/*
 * Front for the registration service client used during sign-up. It loads the state list and the
 * dynamic registration options, runs the auto-match check and submits the registration form. Only
 * the state list is mapped, from the DTO's LstStates to StateModel; the other calls return the
 * client's DTOs as they are.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using AutoMapper;
using SelviRo.Common.Models.Registration;
using SelviRo.Common.ServiceClients;
using SelviRo.Core.Models;
using SelviRo.Core.Services;

namespace SelviRo.Common.Services
{
    /// <summary>
    /// Registration service class
    /// </summary>
    public class RegistrationService : ServiceBase, Registration.IRegistrationService
    {
        private readonly IRegistrationServiceClient _serviceClient;
        private readonly IMapper _mapperService;
        /// <summary>
        /// Used only by AutoMatchMethodForRegistration.
        /// </summary>
        private readonly IEncryptionService _encryptionService;

        /// <summary>
        /// Constructor, injecting service and mapper client through DI
        /// </summary>
        /// <param name="serviceClient"></param>
        /// <param name="mapperService"></param>
        public RegistrationService(IRegistrationServiceClient serviceClient,
                    IMapper mapperService,
                    IEncryptionService encryptionService,
                    IUserDataService userDataService) : base(userDataService)
        {
            _serviceClient = serviceClient;
            _mapperService = mapperService;
            _encryptionService = encryptionService;
        }

        /// <summary>
        /// Get country state list
        /// </summary>
        public async Task<List<StateModel>> GetStates()
        {
            var states = await _serviceClient.GetStates();

            return _mapperService.Map<List<StateModel>>(states.LstStates);
        }

        /// <summary>
        /// Add new registration
        /// </summary>
        /// <param name="request">registration data</param>
        public async Task<RegistrationDetailsResponse> AddNewRegistration(RegistrationFormDetailsModel request)
        {
            // The form model goes to the client as it is, with no mapping and no encryption here.
            return await _serviceClient.AddNewRegistration(request);
        }

        /// <summary>
        /// Get Dynamic registration options
        /// </summary>
        public async Task<DynamicRegistrationOptionsResponseDTO> GetDynamicRegistrationOptions()
        {
            return await _serviceClient.GetDynamicRegistrationOptions();
        }

        /// <summary>
        /// Validate user
        /// </summary>
        /// <param name="accountNumber">account number</param>
        /// <param name="lastName">last name</param>
        public async Task<AutoMatchMethodForRegistrationResponseDTO> AutoMatchMethodForRegistration(string accountNumber, string lastName, bool isTenant = false)
        {
            // The account number and last name are encrypted before they are sent. The tenant flag
            // is sent as a number: true gives NumTenant 1, and false gives 0.
            return await _serviceClient.AutoMatchMethodForRegistration(new AutoMatchMethodForRegistrationRequestDTO
            {
                AccountNumber = _encryptionService.Encrypt(accountNumber),
                LastName = _encryptionService.Encrypt(lastName),
                NumTenant = isTenant ? 1 : 0,
            });
        }
    }
}
