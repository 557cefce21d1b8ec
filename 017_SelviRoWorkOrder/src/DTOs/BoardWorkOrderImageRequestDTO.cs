/*
 * Request for one board work order image by ID; the constructor sets UserVerficationDTO to an
 * empty, non-null instance.
 */
using SelviRo.Core.DTOs;

namespace SelviRo.WorkOrder.DTOs
{
    public class BoardWorkOrderImageRequestDTO : IRequestDto
    {
        public BoardWorkOrderImageRequestDTO()
        {
            this.UserVerficationDTO = new UserVerificationDTO { };
        }
        public string ID { get; set; }
        public UserVerificationDTO UserVerficationDTO { get; set; }
    }
}
