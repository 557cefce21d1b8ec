/*
 * Request body for saving misc payments: the confirmed lines plus the user verification.
 */
using SelviRo.Core.DTOs;
using System.Collections.Generic;

namespace SelviRo.AccRequests.DTOs
{
    public class MiscPaymentSaveRequestDTO : IRequestDto
    {
        public List<ConfirmMiscPayment> ListConfirmMiscPayment { get; set; }
        public UserVerificationDTO UserVerficationDTO { get; set; }
    }
}
