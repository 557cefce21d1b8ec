/*
 * Declares sending of a contact form; the implementation returns null for null input.
 */
using System.Threading.Tasks;
using SelviRo.Core.DTOs;
using SelviRo.Common.Models.Contact;

namespace SelviRo.Common.ServiceClients
{
    public interface IContactUsServiceClient
    {
        Task<ServiceResponseDto> ContactUs(ContactUsRequestDto contactUsDto);
    }
}
