/*
 * Prepares recurring-payment requests and shapes the replies for the app, sending every call
 * through RecurringPaymentServiceClient. Requests are mapped from models with AutoMapper, and the
 * fixed amount is zeroed when either balance checkbox is set. New recurring payments have their
 * sensitive fields encrypted through the injected IEncryptionService. The view reply is decrypted
 * through the static EncryptionService. The payment list is re-sorted newest first.
 */
using AutoMapper;
using SelviRo.Core.Services;
using SelviRo.Core.Utility;
using SelviRo.Payments.DTOs;
using SelviRo.Payments.Models;
using SelviRo.Payments.ServiceClients;
using System.Linq;
using System.Threading.Tasks;

namespace SelviRo.Payments.Services
{
    public class RecurringPaymentService : ServiceBase, IRecurringPaymentService
    {
        private readonly IMapper _mapperService;
        private readonly IRecurringPaymentServiceClient _recurringPaymentServiceClient;
        private readonly IEncryptionService _encryptionService;

        public RecurringPaymentService(
            IUserDataService userDataService,
            IRecurringPaymentServiceClient recurringPaymentServiceClient,
            IMapper mapperService,
            IEncryptionService encryptionService
        ) : base(userDataService)
        {
            _recurringPaymentServiceClient = recurringPaymentServiceClient;
            _mapperService = mapperService;
            _encryptionService = encryptionService;
        }

        public async Task<PaymentResponseModel> GetRecurringPaymentView()
        {
            var dto = await _recurringPaymentServiceClient.GetRecurringPaymentView();
            var model = _mapperService.Map<PaymentResponseModel>(dto);
            return DecryptResponse(model);
        }

        public async Task<RecurringPayments> GetRecurringPaymentList()
        {
            var dto = await _recurringPaymentServiceClient.GetRecurringPaymentList();
            var model = _mapperService.Map<RecurringPayments>(dto);
            // Sorting is skipped for a null model, a null list or a list with one entry; two or
            // more entries are ordered by CreatedDate, descending.
            if (model?.RecurringPaymentList is not null && model.RecurringPaymentList.Count > 1)
            {
                var sortedList = model.RecurringPaymentList.OrderByDescending(x => x.CreatedDate);
                // A new list is assigned instead of clearing the old one because OrderByDescending
                // is lazy and reads the original list only during AddRange; clearing the old list
                // first would leave the result empty.
                model.RecurringPaymentList = new();
                model.RecurringPaymentList.AddRange(sortedList);
            }

            return model;
        }

        public async Task<bool> DeleteRecurringPayment(string paymentId)
        {
            var responseDto = await _recurringPaymentServiceClient.DeleteRecurringPayment(paymentId);
            // Only the Deleted flag is returned; any other content of the reply is dropped.
            return responseDto.Deleted;
        }

        public async Task<RecurringPaymentDetail> GetRecurringPaymentByID(string paymentId)
        {
            var responseDto = await _recurringPaymentServiceClient.GetRecurringPaymentById(paymentId);
            // Only the nested RecurringPaymentEditDTO of the reply is mapped into the detail
            // model.
            return _mapperService.Map<RecurringPaymentDetail>(responseDto.RecurringPaymentEditDTO);
        }

        public async Task<RecurringPaymentResponse> SaveExistingRecurringPayment(RecurringPaymentRequest request)
        {
            var requestDto = _mapperService.Map<RecurringPaymentRequestDTO>(request);
            // Paying the assessment or current balance replaces the fixed amount with "0";
            // SubledgerPayments is kept here, unlike in SaveRecurringPayment.
            if (requestDto.PayAssessmentBalanceCheckBoxChecked || requestDto.PayCurrentBalanceCheckBoxChecked)
            {
                requestDto.Amount = "0";
            }

            var responseDto = await _recurringPaymentServiceClient.SaveExistingRecurringPayment(requestDto);

            // Only Saved is taken from the reply; Result is set to an empty string and no messages
            // are copied.
            var model = new RecurringPaymentResponse
            {
                Result = string.Empty,
                Saved = responseDto.Saved,
            };
            return model;
        }

        public async Task<RecurringPaymentResponse> SaveRecurringPayment(RecurringPaymentRequest request)
        {
            var requestDto = _mapperService.Map<RecurringPaymentRequestDTO>(request);
            // When either balance checkbox is set, the amount goes out as "0" and
            // SubledgerPayments is set to null.
            if (requestDto.PayAssessmentBalanceCheckBoxChecked || requestDto.PayCurrentBalanceCheckBoxChecked)
            {
                requestDto.Amount = "0";
                requestDto.SubledgerPayments = null;
            }

            // EncryptRequest runs after the balance adjustments and changes the mapped DTO in
            // place before it is posted.
            var responseDto = await _recurringPaymentServiceClient.SaveRecurringPayment(EncryptRequest(requestDto));

            // Result, Saved and both message lists are copied so the caller can show the server's
            // feedback.
            var model = new RecurringPaymentResponse
            {
                Result = responseDto.Result,
                Saved = responseDto.Saved,
                ValidationMessages = responseDto.ValidationMessages,
                ExceptionMessages = responseDto.ExceptionMessages,
            };
            return model;
        }

        /// <summary>
        /// Decrypts the same three fields as PaymentService.DecryptResponse, through the static
        /// EncryptionService rather than the injected one.
        /// </summary>
        private PaymentResponseModel DecryptResponse(PaymentResponseModel model)
        {
            model.AccountNumber = EncryptionService.DecryptData(model.AccountNumber);
            model.BillingEmail = EncryptionService.DecryptData(model.BillingEmail);
            model.BillingPhone = EncryptionService.DecryptData(model.BillingPhone);
            return model;
        }

        /// <summary>
        /// Encrypts the same five fields as PaymentService.EncryptRequest, in place and skipping
        /// null or empty ones, but with _encryptionService.Encrypt instead of the static
        /// EncryptionService.EncryptData.
        /// </summary>
        private RecurringPaymentRequestDTO EncryptRequest(RecurringPaymentRequestDTO dto)
        {
            if (!IsIt.NullOrEmpty(dto.AccountNumber))
            {
                dto.AccountNumber = _encryptionService.Encrypt(dto.AccountNumber);
            }
            if (!IsIt.NullOrEmpty(dto.ConfirmAccountNumber))
            {
                dto.ConfirmAccountNumber = _encryptionService.Encrypt(dto.ConfirmAccountNumber);
            }
            if (!IsIt.NullOrEmpty(dto.Email))
            {
                dto.Email = _encryptionService.Encrypt(dto.Email);
            }
            if (!IsIt.NullOrEmpty(dto.Phone))
            {
                dto.Phone = _encryptionService.Encrypt(dto.Phone);
            }
            if (!IsIt.NullOrEmpty(dto.RoutingNumber))
            {
                dto.RoutingNumber = _encryptionService.Encrypt(dto.RoutingNumber);
            }
            return dto;
        }
    }
}
