/*
 * Category list request carrying only UserVerficationDTO, which starts null.
 */
using SelviRo.Core.DTOs;

namespace SelviRo.WorkOrder.DTOs
{
    public class PortfolioMaintenanceItemCategoryRequestDTO : IRequestDto
    {
        public UserVerificationDTO UserVerficationDTO { get; set; }
    }
}
