/*
 * List request whose filters, the dates included, are all strings; with no constructor,
 * UserVerficationDTO stays null unless assigned.
 */
using SelviRo.Core.DTOs;

namespace SelviRo.WorkOrder.DTOs
{
    public class BoardWorkOrderRequestDTO : IRequestDto
    {
        public string numAssocID { get; set; }
        public string numWorkOrderStatusID { get; set; }
        public string txtContactType { get; set; }
        public string numWorkOrderTypeID { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public UserVerificationDTO UserVerficationDTO { get; set; }
    }
}
