/*
 * Request and response shapes for looking up a maintenance item's responsibility by id: the
 * request carries the id as a string plus user verification, and the response returns a
 * PortfolioUsageMaintenanceItem with message lists.
 */
using SelviRo.Core.DTOs;
using System.Collections.Generic;


namespace SelviRo.WorkOrder.DTOs
{
    public class ResponsibilityOfMaintenanceItemByIDRequestDTO : IRequestDto
    {
        public string numMaintenanceItemID { get; set; }

        public UserVerificationDTO UserVerficationDTO { get; set; }
    }

    public class ResponsibilityOfMaintenanceItemByIDResponseDTO : IResponseDTO
    {
        /// <summary>
        /// Both message lists start empty rather than null.
        /// </summary>
        public ResponsibilityOfMaintenanceItemByIDResponseDTO()
        {
            ValidationMessages = new List<ValidationMessage>();
            ExceptionMessages = new List<ExceptionMessage>();
        }

        public PortfolioUsageMaintenanceItem PortfolioUsageMaintenanceItem { get; set; }


        public List<ValidationMessage> ValidationMessages { get; set; }
        public List<ExceptionMessage> ExceptionMessages { get; set; }
    }
}
