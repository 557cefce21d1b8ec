/*
 * Handles sign-in, account switching, added accounts and the account ledger for the signed-in
 * user. Login and SwitchAccount call the server through their service clients. On success they
 * hand the returned user to IAccountHelper.InitializeUser, which stores the user, loads
 * configuration and rebuilds the menu. GetAccountLedgerDetails turns the server's transactions
 * into ledger rows with a running balance and keeps the last result in
 * AccountInformationResponseModel. Remember-me settings and the device token live in AppCache; the
 * token cached here is the one InitializeUser uses for push subscription.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AutoMapper;
using SelviRo.Common.DTOs.Account;
using SelviRo.Common.Models.Login;
using SelviRo.Common.ServiceClients;
using SelviRo.Config.Models;
using SelviRo.Core.Models;
using SelviRo.Core.Models.Accounts;
using SelviRo.Core.Services;
using SelviRo.Core.Utility;

namespace SelviRo.Common.Services
{
    public class AccountService : ServiceBase, IAccountService, Login.ILoginService
    {
        private readonly IEncryptionService _encryptionService;
        private readonly IIPService _ipService;
        private readonly ILoginServiceClient _loginServiceClient;
        private readonly IMapper _mapperService;
        private readonly IAccountHelper _accountHelper;
        private readonly IAccountServiceClient _serviceClient;
        private readonly IEventService _eventService;

        public AccountService(
            IAccountHelper accountHelper,
            IAccountServiceClient serviceClient,
            IMapper mapperService,
            IEncryptionService encryptionService,
            IIPService ipService,
            IUserDataService userDataService,
            ILoginServiceClient loginServiceClient,
            IEventService eventService) : base(userDataService)
        {
            _eventService = eventService;
            _accountHelper = accountHelper;
            _serviceClient = serviceClient;
            _mapperService = mapperService;
            _encryptionService = encryptionService;
            _ipService = ipService;
            _loginServiceClient = loginServiceClient;
        }

        public async Task<AccountDeletionResposeModel> DeleteCurrentAccount()
        {
            AccountDeletionResposeDTO accountDeletionResponse = await _serviceClient.DeleteAccount();
            return _mapperService.Map<AccountDeletionResposeModel>(accountDeletionResponse);
        }

        /// <summary>
        /// Switch to another account for this login
        /// </summary>
        /// <param name="additionalProperty">The property to switch to.</param>
        /// <returns></returns>
        public async Task<bool> SwitchAccount(AdditionalProperty additionalProperty)
        {
            // The selected property is mapped into the request. A null user from the server
            // returns false without touching the current session, and only a returned user
            // triggers InitializeUser.
            SwitchAccountRequestDTO postSwitchAccount = new SwitchAccountRequestDTO {  SwitchAccount = _mapperService.Map<SwitchAccountDTO>(additionalProperty)};
            var userDto = await _serviceClient.SwitchAccount(postSwitchAccount);
            if (userDto == null)
            {
                return false;
            }
            await _accountHelper.InitializeUser(userDto);

            return true;
        }

        /// <summary>
        /// Add another account to this login
        /// </summary>
        /// <param name="account">The account to add</param>
        /// <returns></returns>
        public async Task<bool> AddAccount(Core.Models.Account account)
        {
            AdditionalAccountRequestDTO request = _mapperService.Map<AdditionalAccountRequestDTO>(account);
            AdditionalAccountResponseDTO response = await _serviceClient.AddAccount(request);
            // The result is just the server's Saved flag; this method does not switch to the new
            // account.
            return response.Saved;
        }

        public async Task<List<AdditionalProperty>> GetAdditionalProperties()
        {
            SwitchAccountDetailesResponseDTO response = await _serviceClient.GetAdditionalProperties();
            return _mapperService.Map<List<AdditionalProperty>>(response.LstAddionalProperty);
        }

        /// <summary>
        /// Get the Account Ledger Detail
        /// </summary>
        /// <param name="fromDate">From Date</param>
        /// <param name="toDate">To Date</param>
        /// <returns></returns>
        public async Task<AccountInformationResponseModel> GetAccountLedgerDetails(DateTime fromDate, DateTime toDate)
        {
            // A fresh model replaces the property on every call, so a null server response yields
            // an empty model with default values.
            AccountInformationResponseModel = new AccountInformationResponseModel();
            AccountInformationResponseDTO accountInformationResponse = await _serviceClient.GetAccountLedgerDetails(fromDate, toDate);
            if (accountInformationResponse != null)
            {
                var listLedgerPropertyModel = _mapperService.Map<List<LedgerTransaction>>(accountInformationResponse.ListLedgerPropertyDTO);
                // The running balance starts at the server's previous balance, and each
                // transaction that has an Amount adds to it and stores the new total as its
                // Balance. For example, a previous balance of 100 with amounts 50 then -30 gives
                // balances 150 and 120; rows without an Amount are skipped and keep their mapped
                // Balance.
                var previousBalance = accountInformationResponse.PreviousBalance;
                if (accountInformationResponse.ListLedgerPropertyDTO.Any())
                {
                    foreach (var transaction in listLedgerPropertyModel.Where(transaction => transaction.Amount.HasValue))
                    {
                        if (transaction.Amount.HasValue)
                        {
                            previousBalance += transaction.Amount.Value;
                        }
                        transaction.Balance = previousBalance;
                    }
                }
                // The opening row is inserted at index 0 after the running totals are worked out,
                // so it takes no part in them. It shows the server's previous balance dated the
                // day before fromDate, and the '/' in the format becomes the current culture's
                // date separator.
                listLedgerPropertyModel.Insert(0,
                new LedgerTransaction
                {
                    Description = "Previous Balance Through " + fromDate.AddDays(-1).ToString("MM/dd/yyyy"),
                    Balance = accountInformationResponse.PreviousBalance,
                });
                AccountInformationResponseModel.IsPaymentBlocked = accountInformationResponse.IsPaymentBlocked;
                // At this point previousBalance holds the total after the last transaction, so the
                // model's PreviousBalance is the closing figure, while the opening row keeps the
                // server's starting value.
                AccountInformationResponseModel.PreviousBalance = previousBalance;
                AccountInformationResponseModel.ListLedgerPropertyModel = listLedgerPropertyModel;
                AccountInformationResponseModel.ShowACHActiveFlag = accountInformationResponse.ShowACHActiveFlag;
                return AccountInformationResponseModel;
            }

            return AccountInformationResponseModel;
        }

        /// <summary>
        /// Gets or sets Available Payment types that user is eligible to make payments with.
        /// </summary>
        public PaymentmoduleAvailabilityResponseModel PaymentAvailabilityToShow { get; private set; }

        /// <summary>
        /// Gets or sets an instance of the widget config detail.
        /// </summary>
        public ConfigDetails ConfigDetails { get; set; }

        /// <summary>
        /// Holds the ledger result from the most recent GetAccountLedgerDetails call.
        /// </summary>
        public AccountInformationResponseModel AccountInformationResponseModel { get; private set; }

        /// <summary>
        /// Log In
        /// </summary>
        /// <param name="loginModel">Login model</param>
        public async Task<bool> Login(LoginCriteria loginModel)
        {
            if (loginModel == null)
            {
                return false;
            }

            // ToDto copies the raw values, and the next lines overwrite the email and password and
            // add the client IP, so the request carries the encrypted password, not the typed one.
            var loginCriteria = ToDto(loginModel);
            loginCriteria.EmailAddress = loginModel.EmailAddress.ToLower(); // Save lower case value in DB
            loginCriteria.Password = _encryptionService.Encrypt(loginModel.Password);
            loginCriteria.IPAddress = _ipService.GetIP();
            var userDto = await _loginServiceClient.Login(loginCriteria);
            // A null reply and a reply with IsLoggedIn false both count as a failed sign-in.
            if (userDto == null || !userDto.IsLoggedIn)
            {
                // The server refuses a tenant whose association turned tenant sign-in off with
                // its own code and message; the sign-in page shows that message.
                var refusal = userDto?.ValidationMessages?.FirstOrDefault(m => m.Code == ResponseCodes.TenantSignInsDisabled.GetDescription());
                if (refusal != null)
                {
                    _eventService.Publish(new TenantSignInsDisabledMessage { Message = refusal.Message });
                }
                return false;
            }

            // InitializeUser finishes before true is returned, so the user, configuration and menu
            // are in place when the caller sees success.
            await _accountHelper.InitializeUser(userDto);

            return true;
        }

        public RememberMe GetRememberMeSetting()
        {
            return Core.Services.AppCache.RememberMe;
        }

        public void UpdateRememberMeSettings(RememberMe rememberMe)
        {
            // Only a setting with IsOn true is stored; null or an off setting clears the cache,
            // and GetRememberMeSetting then returns null.
            Core.Services.AppCache.RememberMe = rememberMe != null && rememberMe.IsOn ? rememberMe : null;
        }

        private LoginCriteriaDto ToDto(LoginCriteria loginModel)
        {
            return new LoginCriteriaDto
            {
                EmailAddress = loginModel.EmailAddress,
                Password = loginModel.Password,
            };
        }

        /// <summary>
        /// Static, so it can be called without an AccountService instance;
        /// AccountHelper.InitializeUser reads this token when subscribing to push messages.
        /// </summary>
        public static void CacheDeviceToken(string deviceToken)
        {
            SelviRo.Core.Services.AppCache.DeviceToken = deviceToken;
        }
    }
}
