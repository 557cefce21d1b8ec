/*
 * Sends account operations to the service: listing switchable properties, adding an account,
 * deleting the account, switching account and reading ledger lines. Each method makes a single
 * Post from ServiceClientBase to a ServiceUrls address and returns the reply typed as its response
 * DTO. Request DTOs are passed through unchanged, except in the ledger call, which builds its own
 * request from two dates.
 */
using System.Threading.Tasks;
using SelviRo.Common.DTOs.Account;
using SelviRo.Core.DTOs;
using SelviRo.Core.ServiceClients;

namespace SelviRo.Common.ServiceClients
{
    public class AccountServiceClient : ServiceClientBase, IAccountServiceClient
    {
        public async Task<SwitchAccountDetailesResponseDTO> GetAdditionalProperties()
        {
            return await Post<SwitchAccountDetailesResponseDTO>(ServiceUrls.GetSwitchedAccountDetails);
        }

        public async Task<AdditionalAccountResponseDTO> AddAccount(AdditionalAccountRequestDTO additionalAccountRequestDto)
        {
            return await Post<AdditionalAccountResponseDTO>(ServiceUrls.AddAccountUrl, additionalAccountRequestDto);
        }

        public async Task<AccountDeletionResposeDTO> DeleteAccount()
        {
            return await Post<AccountDeletionResposeDTO>(ServiceUrls.AccountDeleteUrl);
        }

        /// <summary>
        /// Returns a UserDto for the account switched to, the same type the login call returns.
        /// </summary>
        public async Task<UserDto> SwitchAccount(SwitchAccountRequestDTO switchAccountRequestDto)
        {
            return await Post<UserDto>(ServiceUrls.PostSwitchAccountUrl, switchAccountRequestDto);
        }

        /// <summary>
        /// Dates go as month/day/year text using the invariant culture's calendar; for example 3
        /// January 2024 becomes "01/03/2024".
        /// </summary>
        public async Task<AccountInformationResponseDTO> GetAccountLedgerDetails(System.DateTime fromDate, System.DateTime toDate)
        {
            // Fills only the two date strings on the new request; UserVerficationDTO is left unset
            // here.
            return await Post<AccountInformationResponseDTO>(ServiceUrls.GetLedgerDetailsUrl,
                new AccountInformationRequestDTO { FromDate = fromDate.ToString("MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture), ToDate = toDate.ToString("MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture) });
        }
    }
}
