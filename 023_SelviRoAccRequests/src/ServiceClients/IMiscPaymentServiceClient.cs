/*
 * Async contract for misc payments: read the terms, the fee list and the gateway settings, then
 * save the confirmed payments.
 */
using SelviRo.AccRequests.DTOs;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SelviRo.AccRequests.ServiceClients
{
    public interface IMiscPaymentServiceClient
    {
        Task<PolicyAgreementResponseDTO> GetPolicyAgreement();
        Task<MiscPaymentResponeDTO> GetAllMiscPayment();
        Task<RevoPayResponseDTO> GetRevoPayDetail();
        /// <summary>
        /// Takes the same list that MiscPaymentSaveRequestDTO carries as ListConfirmMiscPayment.
        /// </summary>
        Task<MiscPaymentSaveResponseDTO> SaveMiscPayment(List<ConfirmMiscPayment> listConfirmMiscPayments);
    }
}
