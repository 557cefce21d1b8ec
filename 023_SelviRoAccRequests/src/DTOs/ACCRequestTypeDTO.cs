using System.Collections.Generic;
using SelviRo.Core.DTOs;

namespace SelviRo.AccRequests.DTOs
{
    /// <summary>
    /// Tells the caller how requests are set up: as a custom request, through a form builder, or as
    /// a paid request with a convenience fee.
    /// </summary>
    public class ACCRequestTypeDTO : IResponseDTO
    {
        public bool IsCustomACC { get; set; }
        public bool IsFormBuilder { get; set; }

        /// <summary>
        /// ConvenienceFee has meaning alongside this paid flag.
        /// </summary>
        public bool IsPaidACC  { get; set; }
        public decimal  ConvenienceFee { get; set; }
        public List<ValidationMessage> ValidationMessages { get; set; } = new List<ValidationMessage>();
        public List<ExceptionMessage> ExceptionMessages { get; set; } = new List<ExceptionMessage>();
    }
}
