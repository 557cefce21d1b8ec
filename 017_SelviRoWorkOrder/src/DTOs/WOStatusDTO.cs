/*
 * Work order status lookup: the request holds only user verification, and the response holds a
 * list of status records plus message lists.
 */
using SelviRo.Core.DTOs;
using System.Collections.Generic;

namespace SelviRo.WorkOrder.DTOs
{
    public class WOStatusDTO
    {
        public int numWorkOrderStatusID { get; set; }
        public string txtStatusDescr { get; set; }
        /// <summary>
        /// Integer flag kept with each status; this type only carries it.
        /// </summary>
        public int numClosed { get; set; }

    }
    public class WOStatusReponseDTO
    {
        public List<WOStatusDTO> ListWOStatusDTO { get; set; }
        public List<ValidationMessage> ValidationMessages { get; set; } = new List<ValidationMessage>();
        public List<ExceptionMessage> ExceptionMessages { get; set; } = new List<ExceptionMessage>();
    }

    public class WOStatusRequestDTO
    {
        public WOStatusRequestDTO()
        {
            // The constructor creates the verification object, so callers can fill its fields
            // without a null check.
            UserVerficationDTO = new UserVerificationDTO();
        }
        public UserVerificationDTO UserVerficationDTO { get; set; }
    }
}
