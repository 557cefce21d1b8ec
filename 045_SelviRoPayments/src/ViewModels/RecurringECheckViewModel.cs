/*
 * Submits a recurring e-check payment. GetRecurringPaymentRequest builds the request from the
 * detail message cached in PaymentsCache plus the bank account and routing numbers entered on this
 * page, and the recurring payment service saves it. On success the cached message receives a
 * confirmation number and a masked account number, and the page moves to ConfirmationPage. On
 * failure an error text is built and thrown, then caught locally, reported, and copied to
 * BadResult. The submit function always returns null.
 */
using SelviRo.Core.Services;
using SelviRo.Core.Utility;
using SelviRo.Payments.Localization;
using SelviRo.Payments.Models;
using SelviRo.Payments.Services;
using SelviRo.Payments.ViewModels.Core;
using SelviRo.Payments.ViewModels.Core.Messages;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace SelviRo.Payments.ViewModels
{
    public class RecurringECheckViewModel : ECheckDetailViewModel,
                                              IECheckDetailViewModel,
                                              IPaymentViewModel,
                                              IPropertyAddressViewModel,
                                              IPaymentOptionsViewModel,
                                              IPaymentsHeaderViewModel
    {
        #region Constructor

        private readonly IRecurringPaymentService _recurringPaymentService;
        private readonly IPayabliService _payabliService;

        /// <summary>
        /// The Payabli service goes to the base class and is also kept in a field here.
        /// </summary>
        public RecurringECheckViewModel(IPaymentService paymentService,
                                        IRecurringPaymentService recurringPaymentService,
                                        SelviRo.Config.Services.IConfigService configService,
                                        IPayabliService payabliService) :
            base(paymentService, configService, payabliService)
        {
            _recurringPaymentService = recurringPaymentService;
            _payabliService = payabliService;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The setter skips notification when the new detail equals the current one.
        /// </summary>
        private RecurringPaymentDetail _paymentDetail;
        public RecurringPaymentDetail PaymentDetail
        {
            get { return _paymentDetail; }
            set
            {
                if (Equals(_paymentDetail, value))
                    return;
                _paymentDetail = value;
                OnPropertyChanged(nameof(PaymentDetail));
            }
        }

        #endregion

        protected override void InitializeValues()
        {
            base.InitializeValues();

            PageTitle = GetPageTitle(PaymentStringResources.Payments_CheckRecurringPayments);
            SubmitButtonText = PaymentStringResources.Payments_VerifyAndSubmitPayment;
        }

        protected override Func<Core.Messages.IPaymentMessage, Task<Core.Messages.IPaymentMessage>> GetSubmitFunc()
        {
            return async (paymentMessage) =>
            {
                // Starts as an empty response so the catch block can still read its message lists
                // if the request build or save throws.
                var response = new RecurringPaymentResponse();
                try
                {
                    var request = GetRecurringPaymentRequest();
                    response = await _recurringPaymentService.SaveRecurringPayment(request);
                    if (response.Saved)
                    {
                        var paymentDetailMessage = PaymentsCache.PaymentDetailMessage;
                        paymentDetailMessage.ConfirmationNumber = GetConfirmationNumber(response.Result);
                        // Masks the account for the confirmation page: "123456789" becomes
                        // "XXXX-6789". A null number, an empty number, or one of three characters
                        // or fewer shows just "XXXX".
                        paymentDetailMessage.ConfirmationAccountLastFour = (PaymentsCache.PaymentDetailMessage is IECheckPaymentMessage orig && !IsIt.NullOrEmpty(orig.BankAccountNumber) && orig.BankAccountNumber.Length > 3) ? "XXXX-" + orig.BankAccountNumber.Substring(orig.BankAccountNumber.Length - 4) : "XXXX";
                        PaymentsCache.PaymentDetailMessage = paymentDetailMessage;

                        await NavigationService.NavigateAsync("ConfirmationPage");
                    }
                    else
                    {
                        // This message is preferred. The text after the first '|' in Result is
                        // used only when the service yields no message: "x|Account closed" gives
                        // "Account closed".
                        string message = ((ServiceBase)_recurringPaymentService).GetExceptionValidationMessageFromResponse(response);

                        // Needed message was being hidden behind url.
                        if (!string.IsNullOrEmpty(response.Result) && response.Result.Contains("|") && response.Result.Split('|').Length > 1)
                        {
                            if (IsIt.NullOrEmpty(message))
                                message = response.Result.Split('|')[1];

                            // The same segment is also added to the validation messages, so the
                            // catch block shows it and stores it in BadResult.
                            response.ValidationMessages.Add(new SelviRo.Core.DTOs.ValidationMessage { Message = response.Result.Split('|')[1] });
                        }

                        throw new ApplicationException(message);
                    }
                }
                catch (Exception ex)
                {
                    // The shown message is the first validation message if one exists, otherwise
                    // the first exception message, otherwise null for the default text. BadResult
                    // follows the same order.
                    ExceptionHandlingSvc.HandleException(ex,
                                                         GetExceptionSource(nameof(RecurringECheckViewModel),
                                                                            nameof(GetSubmitFunc)),
                                                         true,
                                                         message: IsIt.NullOrEmpty(response.ValidationMessages)
                                                                           ? IsIt.NullOrEmpty(response.ExceptionMessages)
                                                                             ? null
                                                                             : response.ExceptionMessages.First().Message
                                                                           : response.ValidationMessages.First().Message);

                    if (!IsIt.NullOrEmpty(response.ValidationMessages))
                        BadResult = response.ValidationMessages.First().Message;
                    else if (!IsIt.NullOrEmpty(response.ExceptionMessages))
                        BadResult = response.ExceptionMessages.First().Message;
                }
                return null;
            };
        }

        /// <summary>
        /// Every field comes from the cached detail message except the account and routing numbers,
        /// which come from this page's inputs. AccountNumber and ConfirmAccountNumber both take the
        /// one entered value. AccountType needs the cached message to be an IECheckPaymentMessage,
        /// or the cast throws. Amount and Fee use the "N" format, so under an en-US culture 1234.5
        /// becomes "1,234.50". The phone number has its punctuation and spaces stripped, and unlike
        /// the credit card path, email and phone are sent without encryption.
        /// </summary>
        private RecurringPaymentRequest GetRecurringPaymentRequest()
        {
            return new RecurringPaymentRequest
            {
                CustomerID = PaymentsCache.PaymentDetailMessage.CustomerId,
                //E-check data
                AccountNumber = BankAccountNumber.Value,
                ConfirmAccountNumber = BankAccountNumber.Value,
                Amount = PaymentsCache.PaymentDetailMessage.TotalAmount.ToString("N"),

                Fee = PaymentsCache.PaymentDetailMessage.ConvenienceFee.ToString("N"),
                FeeSetupId = PaymentsCache.PaymentDetailMessage.FeeSetupId,
                RoutingNumber = RoutingNumber.Value,
                Account = null,
                AccountType = ((IECheckPaymentMessage)PaymentsCache.PaymentDetailMessage).BankAccountType.AccountTypeID.ToString(),
                FirstName = PaymentsCache.PaymentDetailMessage.FirstName,
                LastName = PaymentsCache.PaymentDetailMessage.LastName,
                BillingAddress = PaymentsCache.PaymentDetailMessage.BillingAddress.Address,
                BillingAddress1 = PaymentsCache.PaymentDetailMessage.BillingAddress.Address,
                City = PaymentsCache.PaymentDetailMessage.BillingAddress.City,
                State = PaymentsCache.PaymentDetailMessage.BillingAddress.State,
                Zip = PaymentsCache.PaymentDetailMessage.BillingAddress.Zip,
                Email = PaymentsCache.PaymentDetailMessage.BillingAddress.Email,
                Phone = PaymentsCache.PaymentDetailMessage.BillingAddress.Phone.Replace("(", "").Replace(")", "").Replace("-", "").Replace(" ", ""),

                //UserInfo
                IPAddress = AppCache.CurrentUserVerificationDTO.IPAddress,

                AssocCode = null,

                Day = PaymentsCache.PaymentDetailMessage.RecurringPaymentDates.Day.ToString(),
                UserAuditLogID = null,
                PaymentType = null,
                ConfirmationNumber = null,
                PaymentAction = null,
                Frequency = PaymentsCache.PaymentDetailMessage.FrequencyId,
                PaymentPlanD1 = PaymentsCache.PaymentDetailMessage.RecurringPaymentDates.PaymentDate1,
                PaymentPlanD2 = PaymentsCache.PaymentDetailMessage.RecurringPaymentDates.PaymentDate2,
                PaymentPlanD3 = PaymentsCache.PaymentDetailMessage.RecurringPaymentDates.PaymentDate3,
                PaymentPlanD4 = PaymentsCache.PaymentDetailMessage.RecurringPaymentDates.PaymentDate4,
                IsRenewPlan = PaymentsCache.PaymentDetailMessage.IsRenewPlan,
                PayAssessmentBalanceCheckBoxChecked = PaymentsCache.PaymentDetailMessage.PayAssessmentBalance,
                PayCurrentBalanceCheckBoxChecked = PaymentsCache.PaymentDetailMessage.PayCurrentBalance,
                SubledgerPayments = PaymentsCache.PaymentDetailMessage.SubledgerPayments,
                IsPayabli = PaymentsCache.PaymentDetailMessage.IsPayabli,
            };
        }
    }
}
