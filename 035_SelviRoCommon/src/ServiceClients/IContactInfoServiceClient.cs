/*
 * Declares fetching of company address and contact information; ContactInfoServiceClient
 * implements it.
 */
using System.Threading.Tasks;
using SelviRo.Common.Models.Contact;

namespace SelviRo.Common.ServiceClients
{
    public interface IContactInfoServiceClient
    {
        Task<ContactAddressCompanyInfoResponseDTO> GetCompanyAddressInfo();
        Task<ContactInformationResponseDTO> GetContactInfo();
    }
}
