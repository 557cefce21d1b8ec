/*
 * Request body naming one request by ID, with UserVerficationDTO created in the constructor so it
 * starts non-null.
 */
using SelviRo.Core.DTOs;

namespace SelviRo.AccRequests.DTOs
{
    public class ACCRequestDTO : IRequestDto
    {

        public ACCRequestDTO()
        {
            UserVerficationDTO = new UserVerificationDTO();
        }

        public string RequestID { get; set; }
        public UserVerificationDTO UserVerficationDTO { get; set; }


    }
}
