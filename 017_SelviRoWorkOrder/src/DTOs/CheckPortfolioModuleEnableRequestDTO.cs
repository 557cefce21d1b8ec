/*
 * Request carrying only UserVerficationDTO, which starts null here.
 */
using SelviRo.Core.DTOs;

namespace SelviRo.WorkOrder.DTOs
{
    public class CheckPortfolioModuleEnableRequestDTO : IRequestDto
    {
        public UserVerificationDTO UserVerficationDTO { get; set; }
    }
}
