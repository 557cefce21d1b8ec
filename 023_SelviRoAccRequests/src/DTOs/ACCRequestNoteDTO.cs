/*
 * Request body for adding a note to a request by ID, with UserVerficationDTO created in the
 * constructor. UserID stays 0 unless set.
 */
using SelviRo.Core.DTOs;

namespace SelviRo.AccRequests.DTOs
{
    public class ACCRequestNoteDTO : IRequestDto
    {
        public ACCRequestNoteDTO()
        {
            UserVerficationDTO = new UserVerificationDTO();
        }
        public string Note { get; set; }
        public string RequestID { get; set; }
        public UserVerificationDTO UserVerficationDTO { get; set; }
        public int UserID { get; set; }
    }


}
