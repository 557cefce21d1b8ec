/*
 * Declares the account operations that AccountServiceClient implements: deleting, switching and
 * adding an account, listing switchable properties, and reading ledger lines between two dates.
 */
using System.Threading.Tasks;
using SelviRo.Common.DTOs.Account;
using SelviRo.Core.DTOs;
using System;

namespace SelviRo.Common.ServiceClients
{
    public interface IAccountServiceClient
    {
        Task<AccountDeletionResposeDTO> DeleteAccount();
        Task<UserDto> SwitchAccount(SwitchAccountRequestDTO switchAccountRequestDto);
        Task<AdditionalAccountResponseDTO> AddAccount(AdditionalAccountRequestDTO addNewRequestDto);
        Task<SwitchAccountDetailesResponseDTO> GetAdditionalProperties();
        Task<AccountInformationResponseDTO> GetAccountLedgerDetails(DateTime fromDate, DateTime toDate);
    }
}
