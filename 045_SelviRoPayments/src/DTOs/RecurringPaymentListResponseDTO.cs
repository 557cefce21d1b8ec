/*
 * Response wrapping a list of recurring payment rows. The constructor creates that list and both
 * message lists empty, so a result with no payments is an empty list, not null.
 */
using SelviRo.Core.DTOs;
using System.Collections.Generic;

namespace SelviRo.Payments.DTOs
{
    public class RecurringPaymentListResponseDTO:IResponseDTO
    {
        public List<ValidationMessage> ValidationMessages { get; set; } = new List<ValidationMessage>();
        public List<ExceptionMessage> ExceptionMessages { get; set; } = new List<ExceptionMessage>();
        public RecurringPaymentListResponseDTO()
        {
            ValidationMessages = new List<ValidationMessage>();
            ExceptionMessages = new List<ExceptionMessage>();
            RecurringPaymentList = new List<RecurringPaymentListItemDTO>();
        }
        public List<RecurringPaymentListItemDTO> RecurringPaymentList { get; set; }
    }

}
