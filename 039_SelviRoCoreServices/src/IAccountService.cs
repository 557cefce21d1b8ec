/*
 * Declares asynchronous account operations: deleting the current account, adding an account,
 * switching to or listing additional properties, and reading ledger details between two dates.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SelviRo.Core.Models;

namespace SelviRo.Core.Services
{
    public interface IAccountService
    {
        Task<AccountDeletionResposeModel> DeleteCurrentAccount();
        Task<bool> SwitchAccount(AdditionalProperty additionalProperty);
        Task<bool> AddAccount(Account account);
        Task<List<AdditionalProperty>> GetAdditionalProperties();
        Task<AccountInformationResponseModel> GetAccountLedgerDetails(DateTime fromDate, DateTime toDate);
    }
}
