/*
 * Reports whether the portfolio module is enabled; the constructor creates both message lists, so
 * a fresh response has empty lists and IsPortfolioModuleEnable false.
 */
using SelviRo.Core.DTOs;
using System.Collections.Generic;

namespace SelviRo.WorkOrder.DTOs
{
    public class CheckPortfolioModuleEnableResponseDTO : IResponseDTO
    {
        public CheckPortfolioModuleEnableResponseDTO()
        {
            ValidationMessages = new List<ValidationMessage>();
            ExceptionMessages = new List<ExceptionMessage>();
        }

        public bool IsPortfolioModuleEnable { get; set; }
        public List<ValidationMessage> ValidationMessages { get; set; }
        public List<ExceptionMessage> ExceptionMessages { get; set; }
    }
}
