/*
 * Maintenance items for a category; the constructor makes both message lists empty and non-null,
 * while ListPortfolioUsageMaintenanceItem stays null until filled.
 */
using SelviRo.Core.DTOs;
using System.Collections.Generic;

namespace SelviRo.WorkOrder.DTOs
{
    public class PortfolioMaintenanceItemByAssocResponseDTO : IResponseDTO
    {
        public PortfolioMaintenanceItemByAssocResponseDTO()
        {
            ValidationMessages = new List<ValidationMessage>();
            ExceptionMessages = new List<ExceptionMessage>();
        }

        public List<PortfolioUsageMaintenanceItem> ListPortfolioUsageMaintenanceItem { get; set; }
        public List<ValidationMessage> ValidationMessages { get; set; }
        public List<ExceptionMessage> ExceptionMessages { get; set; }
    }
}
