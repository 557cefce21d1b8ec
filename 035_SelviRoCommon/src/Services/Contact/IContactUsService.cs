/*
 * Sends one contact-us message and returns the service response.
 */
using System.Threading.Tasks;
using SelviRo.Common.Models.Contact;
using SelviRo.Core.DTOs;

namespace SelviRo.Common.Services.Contact
{
    public interface IContactUsService
    {
        Task<ServiceResponseDto> ContactUs(ContactUsModel contactUsModel);
    }
}
