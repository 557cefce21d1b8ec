/*
 * Request for the maintenance items of one category, with CategoryID held as a string.
 */
using SelviRo.Core.DTOs;

namespace SelviRo.WorkOrder.DTOs
{
    public class PortfolioMaintenanceItemByAssocRequestDTO : IRequestDto
    {
        public string CategoryID { get; set; }
        public UserVerificationDTO UserVerficationDTO { get; set; }
    }
}
