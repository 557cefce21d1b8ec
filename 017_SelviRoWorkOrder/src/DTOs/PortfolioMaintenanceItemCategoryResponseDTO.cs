/*
 * Maintenance item categories; the constructor creates both message lists empty, and
 * ListPortfolioMaintenanceItemCategory stays null until assigned, so check it before iterating.
 */
using SelviRo.Core.DTOs;
using System.Collections.Generic;

namespace SelviRo.WorkOrder.DTOs
{
    public class PortfolioMaintenanceItemCategoryResponseDTO : IResponseDTO
    {
        public PortfolioMaintenanceItemCategoryResponseDTO()
        {
            ValidationMessages = new List<ValidationMessage>();
            ExceptionMessages = new List<ExceptionMessage>();
        }

        public List<PortfolioMaintenanceItemCategory> ListPortfolioMaintenanceItemCategory { get; set; }
        public List<ValidationMessage> ValidationMessages { get; set; }
        public List<ExceptionMessage> ExceptionMessages { get; set; }
    }
}
