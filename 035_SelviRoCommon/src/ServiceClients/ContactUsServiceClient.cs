/*
 * Submits contact form messages to the service and returns its generic reply.
 */
using System.Threading.Tasks;
using SelviRo.Core.ServiceClients;
using SelviRo.Core.DTOs;
using SelviRo.Common.Models.Contact;

namespace SelviRo.Common.ServiceClients
{
    public class ContactUsServiceClient : ServiceClientBase, IContactUsServiceClient
    {
        public async Task<ServiceResponseDto> ContactUs(ContactUsRequestDto dto)
        {
            // A null dto returns null without any network call, so callers must handle a null
            // result.
            return dto is null ? null : await Post<ServiceResponseDto>(ServiceUrls.SaveContactUsInformationLoginUser, dto);
            
        }
    }
}
