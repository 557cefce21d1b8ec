/*
 * Sends a Contact Us message. The form model is copied into a request DTO, and the current user's
 * verification data is attached from the inherited UserDataService. The client then posts it and
 * returns the server's response.
 */
using System.Threading.Tasks;
using SelviRo.Common.Models.Contact;
using SelviRo.Common.ServiceClients;
using SelviRo.Core.DTOs;
using SelviRo.Core.Services;

namespace SelviRo.Common.Services
{
    /// <summary>
    /// Contact service class
    /// </summary>
    public class ContactUsService : ServiceBase, Contact.IContactUsService
    {
        private readonly IContactUsServiceClient _contactUsServiceClient;

        public ContactUsService(IContactUsServiceClient contactUsServiceClient,
                                IUserDataService userDataService) : base(userDataService)
        {
            _contactUsServiceClient = contactUsServiceClient;
        }

        /// <summary>
        /// Send Contact Us model
        /// </summary>
        /// <param name="contactUsModel">Contact us model</param>
        public async Task<ServiceResponseDto> ContactUs(ContactUsModel contactUsModel)
        {
            if (contactUsModel == null)
            {
                // A null model returns null without calling the server, so callers need to handle
                // a null response.
                return null;
            }

            // The verification data is read on each call rather than kept in a field.
            UserVerificationDTO userVerificationDTO = UserDataService.GetUserVerificationDTO();

            var contactUsDTO = ToDto(contactUsModel);
            contactUsDTO.UserVerfication = userVerificationDTO;
            return await _contactUsServiceClient.ContactUs(contactUsDTO);
        }


        private ContactUsRequestDto ToDto(ContactUsModel contactUsModel)
        {
            // Copies the six form fields only; ContactUs sets the verification data after this
            // returns.
            return new ContactUsRequestDto
            {
                Name = contactUsModel.Name,
                AssociationName = contactUsModel.AssociationName,
                PropertyAddress = contactUsModel.PropertyAddress,
                eMail = contactUsModel.eMail,
                Telephone = contactUsModel.Telephone,
                Details = contactUsModel.Details,
            };
        }
    }
}
