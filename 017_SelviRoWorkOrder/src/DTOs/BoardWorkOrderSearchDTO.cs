/*
 * Same filters as BoardWorkOrderRequestDTO, but typed as int and DateTime, plus an IsUpdateAllowed
 * flag; the constructor starts UserVerficationDTO as an empty instance.
 */
using SelviRo.Core.DTOs;
using System;

namespace SelviRo.WorkOrder.DTOs
{
    public class BoardWorkOrderSearchDTO
    {
        public BoardWorkOrderSearchDTO()
        {
            UserVerficationDTO = new UserVerificationDTO { };
        }
        public int numAssocID { get; set; }
        public int numWorkOrderStatusID { get; set; }
        public string txtContactType { get; set; }
        public int numWorkOrderTypeID { get; set; }
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public bool IsUpdateAllowed { get; set; }
        public UserVerificationDTO UserVerficationDTO { get; set; }
    }
}
