/*
 * Fetches contact information and company address details, each with a single ServiceClientBase
 * Post given only a ServiceUrls address and returned as the matching response DTO.
 */
using System.Threading.Tasks;
using SelviRo.Common.Models.Contact;
using SelviRo.Core.ServiceClients;

namespace SelviRo.Common.ServiceClients
{
    public class ContactInfoServiceClient : ServiceClientBase, IContactInfoServiceClient
    {
        public async Task<ContactInformationResponseDTO> GetContactInfo()
        {
            return await Post<ContactInformationResponseDTO>(ServiceUrls.GetContactInformationUrl);
        }

        public async Task<ContactAddressCompanyInfoResponseDTO> GetCompanyAddressInfo()
        {
            return await Post<ContactAddressCompanyInfoResponseDTO>(ServiceUrls.GetContactAddressCompanyInfo);
        }
    }
}
