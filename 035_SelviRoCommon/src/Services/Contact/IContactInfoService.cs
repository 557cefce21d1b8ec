/*
 * Fetches the contact details and the company address asynchronously.
 */
using System.Threading.Tasks;
using SelviRo.Common.Models.Contact;

namespace SelviRo.Common.Services.Contact
{
    public interface IContactInfoService
    {
        Task<ContactInfo> GetContactInfo();
        Task<ContactAddressCompanyInfoResponseDTO> GetCompanyAddressInfo();
    }
}
