using System;
using System.Threading.Tasks;
using AutoMapper;
using SelviRo.Common.Models.Contact;
using SelviRo.Common.ServiceClients;
using SelviRo.Config.Services;
using SelviRo.Core.Services;
namespace SelviRo.Common.Services
{
    /// <summary>
    /// Contact service class
    /// </summary>
    public class ContactInfoService : ServiceBase, Contact.IContactInfoService
    {
        private readonly IContactInfoServiceClient _serviceClient;
        private readonly IMapper _mapperService;
        private readonly IConfigService _configService;

        /// <summary>
        /// Constructor, injecting service client, mapper and config service through DI
        /// </summary>
        /// <param name="serviceClient"></param>
        /// <param name="userDataService"></param>
        /// <param name="mapperService"></param>
        /// <param name="configService"></param>
        public ContactInfoService(
                    IContactInfoServiceClient serviceClient,
                    IUserDataService userDataService,
                    IMapper mapperService,
                    IConfigService configService) : base(userDataService)
        {
            _serviceClient = serviceClient;
            _mapperService = mapperService;
            _configService = configService;
        }

        /// <summary>
        /// Get Company Address Info
        /// </summary>
        public async Task<ContactAddressCompanyInfoResponseDTO> GetCompanyAddressInfo()
        {
            // Returns the raw DTO, whereas GetContactInfo maps it.
            return await _serviceClient.GetCompanyAddressInfo();
        }

        /// <summary>
        /// Get contact info
        /// </summary>
        public async Task<ContactInfo> GetContactInfo()
        {
            // ConfigDetails must already be loaded, which InitializeUser does at sign-in, or this
            // throws. Both branches map a different DTO type into ContactInfo, so the mapper needs
            // a map for each.
            if (_configService.ConfigDetails.ContactUs.ShowAssociationInformationOnFooter) //if ShowAssociationInformationOnFooter show Assocation / Property contact info
            {
                ContactInformationResponseDTO responseDto = await _serviceClient.GetContactInfo();
                return _mapperService.Map<ContactInfo>(responseDto);
            }
            else //Default to company info
            {
                ContactAddressCompanyInfoResponseDTO responseDto = await _serviceClient.GetCompanyAddressInfo();
                return _mapperService.Map<ContactInfo>(responseDto);
            }
        }

    }
}
