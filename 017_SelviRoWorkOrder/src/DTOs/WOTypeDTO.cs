/*
 * Work order type lookup that mirrors the status types: integer id and description pairs, a
 * response list whose message lists start empty, and a request holding only user verification.
 */
using SelviRo.Core.DTOs;
using System.Collections.Generic;

namespace SelviRo.WorkOrder.DTOs
{
    public class WOTypeDTO
    {
        public int numWorkOrderTypeID { get; set; }
        public string txtDescr { get; set; }
    }
    public class WOTypeReponseDTO
    {
        public List<WOTypeDTO> ListWOTypeDTO { get; set; }
        public List<ValidationMessage> ValidationMessages { get; set; } = new List<ValidationMessage>();
        public List<ExceptionMessage> ExceptionMessages { get; set; } = new List<ExceptionMessage>();
    }

    public class WOTypeRequestDTO
    {
        public WOTypeRequestDTO()
        {
            // Created up front, so the property is not null after construction.
            UserVerficationDTO = new UserVerificationDTO();
        }
        public UserVerificationDTO UserVerficationDTO { get; set; }
    }
}
