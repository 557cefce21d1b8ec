/*
 * Turns the app's payment models into service requests and the replies back into models, sitting
 * between the UI layer and the two service clients. Outgoing bodies get the current user's
 * verification DTO from UserDataService and are mapped with AutoMapper or built by hand. The
 * sensitive fields of a PaymentRequestDTO (account and routing numbers, email, phone) are
 * encrypted before sending, and the payment view reply is decrypted after mapping. Fee and token
 * calls unpack a few reply fields into small models. GetIfRequestWasSuccessful turns a server
 * error string into a validation message before the shared base judges the reply.
 */
using AutoMapper;
using SelviRo.Core.DTOs;
using SelviRo.Core.Exceptions;
using SelviRo.Core.Models;
using SelviRo.Core.Services;
using SelviRo.Core.Utility;
using SelviRo.Payments.DTOs;
using SelviRo.Payments.Models;
using SelviRo.Payments.Models.ECheck;
using SelviRo.Payments.ServiceClients;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SelviRo.Payments.Services
{
    public class PaymentService : ServiceBase, IPaymentService
    {
        private readonly IMapper _mapperService;
        private readonly IRecurringPaymentServiceClient _recurringServiceClient;
        private readonly IPaymentServiceClient _serviceClient;

        public PaymentService(
            IUserDataService userDataService,
            IPaymentServiceClient serviceClient,
            IRecurringPaymentServiceClient recurringServiceClient,
            IMapper mapperService
        ) : base(userDataService)
        {
            _serviceClient = serviceClient;
            _recurringServiceClient = recurringServiceClient;
            _mapperService = mapperService;
        }

        /// <summary>
        /// Decryption runs on the mapped model, not the DTO, so the mapping must carry
        /// AccountNumber, BillingEmail and BillingPhone through unchanged for this to work.
        /// </summary>
        public async Task<PaymentResponseModel> GetPayment()
        {
            var dto = await _serviceClient.GetPaymentView();
            var model = _mapperService.Map<PaymentResponseModel>(dto);
            return DecryptResponse(model);
        }

        public async Task<ECheckPaymentResponseModel> SaveECheckPayment(IECheckRequestModel requestModel)
        {
            // The verification DTO is written onto the caller's model before mapping, so the
            // mapper can copy it into PaymentRequestDTO; the caller's model stays changed
            // afterwards.
            requestModel.UserVerficationDTO = UserDataService.GetUserVerificationDTO();
            var requestDto = _mapperService.Map<PaymentRequestDTO>(requestModel);
            // Encryption changes the mapped DTO in place, so its sensitive fields are already
            // ciphertext when SavePayment posts it.
            var encryptedRequestDto = EncryptRequest(requestDto);
            var responseDto = await _serviceClient.SavePayment(encryptedRequestDto);
            var model = _mapperService.Map<ECheckPaymentResponseModel>(responseDto);
            return model;
        }

        public async Task<CreditCardPaymentResponseModel> SaveCreditCardPayment(ICreditCardPaymentModel payment)
        {
            // ToPaymentRequestDto both builds and encrypts the body; AutoMapper is used here only
            // for the reply.
            var requestDto = ToPaymentRequestDto(payment);
            var responseDto = await _serviceClient.OneTimeCCPayment(requestDto);
            return _mapperService.Map<CreditCardPaymentResponseModel>(responseDto);
        }

        public async Task<ConvenienceFeeResponseModel> GetPaymentConvenienceFee()
        {
            var responseDto = await _serviceClient.GetPaymentConvenienceFee();
            var model = _mapperService.Map<ConvenienceFeeResponseModel>(responseDto);
            return model;
        }

        /// <summary>
        /// Errors are written to the console and rethrown unchanged, so callers still receive the
        /// original exception.
        /// </summary>
        public async Task<PaymentOptionsModel> GetPaymentOptions()
        {
            try
            {
                var responseDto = await _serviceClient.GetPaymentOptionsToHomeOwner();
                var model = _mapperService.Map<PaymentOptionsModel>(responseDto);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }

        public async Task<DTOs.PayLeaseServiceResponseDTO> GetPayLeaseServiceRULOneTime()
        {
            return await _serviceClient.GetPayLeaseServiceRULOneTime();
        }

        /// <summary>
        /// The amount is sent in "F" format, two decimals in the current culture, so 25 becomes
        /// "25.00". The returned Fee is turned into a string for the model, and FeeSetupId is
        /// copied alongside it; ICreditCardPaymentModel later carries a FeeSetupId into the payment
        /// request.
        /// </summary>
        public async Task<IRevoPayFeeModel> GetRevoPayFee(double paymentAmount, string cardType)
        {
            var revoPayFeeModel = new RevoPayFeeModel();
            try
            {
                var calcRevoPaymentFeeResponseDTO =  await _serviceClient.CalcRevoPaymentFee(new CalcRevoPaymentFeeRequestDTO
                {
                    PayingAmount = paymentAmount.ToString("F"),
                    CardType = cardType,
                    UserVerficationDTO = UserDataService.GetUserVerificationDTO()
                });
                revoPayFeeModel.Fee = calcRevoPaymentFeeResponseDTO.Fee.ToString();
                revoPayFeeModel.FeeSetupId = calcRevoPaymentFeeResponseDTO.FeeSetupId;
                return revoPayFeeModel;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }

        /// <summary>
        /// CompanyId is filled from the reply's txtMgmtCode field.
        /// </summary>
        public async Task<IRevoPayTokenModel> GetRevoPayToken()
        {
            var revoPayTokenDetailResponseDTO = await _recurringServiceClient.GetRevoPayTokenDetail();
            return new RevoPayTokenModel { RevoPayToken = revoPayTokenDetailResponseDTO.RevoPayToken, CompanyId = revoPayTokenDetailResponseDTO.txtMgmtCode };
        }

        /// <summary>
        /// Saves the card as a token (id, last four digits, expiry) together with the amount in "F"
        /// format. The reply comes back as an IRevoPayFeeModel holding Fee, Result and
        /// VelberelToken, with FeeSetupId left unset.
        /// </summary>
        public async Task<IRevoPayFeeModel> SaveRevoPayToken(double payingAmount, string tokenId, string cardLastFourDigit, string expiration)
        {
            var saveRevopayTokenDetailsResponseDTO = await _recurringServiceClient.SaveRevoPayTokenDetail(new SaveRevopayTokenDetailsRequestDTO
            {
                PayingAmount = payingAmount.ToString("F"),
                TokenID = tokenId,
                CardlastFourDigit = cardLastFourDigit,
                Expire = expiration,
                UserVerficationDTO = UserDataService.GetUserVerificationDTO()
            });
            return new RevoPayFeeModel { Fee = saveRevopayTokenDetailsResponseDTO.Fee, Result = saveRevopayTokenDetailsResponseDTO.Result, VelberelToken = saveRevopayTokenDetailsResponseDTO.VelberelToken };
        }

        /// <summary>
        /// False also covers an AssociationAccessException, which PaymentServiceClient.IsAICustomer
        /// turns into a non-AI reply.
        /// </summary>
        public async Task<bool> GetIsAiCustomer()
        {
            var responseDto = await _serviceClient.IsAICustomer();
            return responseDto.Is_AI_Customer;
        }

        public async Task<CCRecurringPaymentResponseDTO> SaveCreditCardRecurringPayment(CCRecurringPaymentRequestDTO request)
        {
            // Overwrites any verification DTO the caller put on the request with the current
            // user's one.
            request.UserVerficationDTO = UserDataService.GetUserVerificationDTO();
            var response = await _recurringServiceClient.SaveCreditCardRecurringPayment(request);
            return response;
        }

        /// <summary>
        /// Builds the one-time card request by hand. Amounts use "F" format, the identity fields
        /// are left null, and the token, stored method, IsPayabli and IsAiCustomer are copied from
        /// the model. The returned DTO is already encrypted, so callers must not encrypt it again.
        /// </summary>
        private PaymentRequestDTO ToPaymentRequestDto(ICreditCardPaymentModel model)
        {
            var userVerificationDTO = UserDataService.GetUserVerificationDTO();
            var dto = new PaymentRequestDTO
            {
                Amount = model.PaymentAmount.ToString("F"),
                AssocCode = null,
                ConfirmationNumber = null,
                CustomerID = null,
                Fee = model.ConvenienceFee.ToString("F"),
                FeeSetupId = model.FeeSetupId,
                FirstName = model.FirstName,
                IPAddress = userVerificationDTO.IPAddress,
                LastName = model.LastName,
                PaymentAction = null,
                PaymentID = null,
                PaymentType = null,
                SubledgerPayments = model.SubledgerPayments,
                TokenID = model.Token,
                UserAuditLogID = null,
                UserVerficationDTO = userVerificationDTO,
                StoredMethodId = model.StoredMethodId,
                IsPayabli = model.IsPayabli,
                IsAiCustomer = model.IsAiCustomer,
            };

            // With IsBillingSameAsProperty set, the address, city, state, zip, email and phone
            // come from PropertyAddress; otherwise they come from BillingAddress. BillingAddress
            // and BillingAddress1 both get the same street line. The chosen address object must
            // not be null, or this throws.
            if (model.IsBillingSameAsProperty)
            {
                dto.BillingAddress = model.PropertyAddress.Address;
                dto.BillingAddress1 = model.PropertyAddress.Address;
                dto.City = model.PropertyAddress.City;
                dto.State = model.PropertyAddress.State;
                dto.Zip = model.PropertyAddress.Zip;

                dto.Email = model.PropertyAddress.Email;
                dto.Phone = model.PropertyAddress.Phone;
            }
            else
            {
                dto.BillingAddress = model.BillingAddress.Address;
                dto.BillingAddress1 = model.BillingAddress.Address;
                dto.City = model.BillingAddress.City;
                dto.State = model.BillingAddress.State;
                dto.Zip = model.BillingAddress.Zip;

                dto.Email = model.BillingAddress.Email;
                dto.Phone = model.BillingAddress.Phone;
            }

            // Whenever BillingAddress has a phone, it replaces the phone chosen above, even when
            // the property address was used. Parentheses, spaces and hyphens are stripped, so
            // "(555) 123-4567" becomes "5551234567".
            if (!IsIt.NullOrEmpty(model.BillingAddress) && !IsIt.NullOrEmpty(model.BillingAddress.Phone))
            {
                dto.Phone = model.BillingAddress.Phone.Replace("(", "").Replace(")", "").Replace(" ", "").Replace("-", "");
            }

            // Encryption comes last so it sees the stripped phone and the final email.
            return EncryptRequest(dto);
        }

        /// <summary>
        /// Each of the three fields goes to DecryptData even when null or empty, whereas
        /// EncryptRequest skips such fields.
        /// </summary>
        private static PaymentResponseModel DecryptResponse(PaymentResponseModel model)
        {
            model.AccountNumber = EncryptionService.DecryptData(model.AccountNumber);
            model.BillingEmail = EncryptionService.DecryptData(model.BillingEmail);
            model.BillingPhone = EncryptionService.DecryptData(model.BillingPhone);
            return model;
        }

        /// <summary>
        /// Encrypts in place and returns the same instance. Null or empty fields are skipped, so
        /// they stay null or empty instead of being turned into ciphertext.
        /// </summary>
        private static PaymentRequestDTO EncryptRequest(PaymentRequestDTO dto)
        {
            if (!IsIt.NullOrEmpty(dto.AccountNumber))
            {
                dto.AccountNumber = EncryptionService.EncryptData(dto.AccountNumber);
            }
            if (!IsIt.NullOrEmpty(dto.ConfirmAccountNumber))
            {
                dto.ConfirmAccountNumber = EncryptionService.EncryptData(dto.ConfirmAccountNumber);
            }
            if (!IsIt.NullOrEmpty(dto.Email))
            {
                dto.Email = EncryptionService.EncryptData(dto.Email);
            }
            if (!IsIt.NullOrEmpty(dto.Phone))
            {
                dto.Phone = EncryptionService.EncryptData(dto.Phone);
            }
            if (!IsIt.NullOrEmpty(dto.RoutingNumber))
            {
                dto.RoutingNumber = EncryptionService.EncryptData(dto.RoutingNumber);
            }
            return dto;
        }
        /// <summary>
        /// Acts only on a payment response that was not saved and whose Result starts with "error|"
        /// or "errors|". The text between the first and second '|' becomes a validation message
        /// with code "0099", so "error|Card declined" adds "Card declined". The message list is
        /// created first if it is null or empty. The base implementation then makes the final
        /// decision and sees the added message.
        /// </summary>
        public override bool GetIfRequestWasSuccessful(IResponseModel response)
        {
            var paymentResponse = response as IPaymentResponseModel;
            if (paymentResponse is not null && !paymentResponse.Saved && !IsIt.NullOrEmpty(paymentResponse.Result))
            {
                if (paymentResponse.Result.StartsWith("error|") ||
                        paymentResponse.Result.StartsWith("errors|"))
                {
                    if (IsIt.NullOrEmpty(response.ValidationMessages))
                    {
                        response.ValidationMessages = new List<ValidationMessage>();
                    }

                    response.ValidationMessages.Add(new ValidationMessage
                    {
                        Message = paymentResponse.Result.Split('|')[1],
                        Code = "0099",
                    });
                }
            }

            return base.GetIfRequestWasSuccessful(response);
        }

        public async Task<ConvenienceFeeResponseDTO> GetOneTimeAiECheckFee(double paymentAmount)
        {
            // Asks for the one-time fee and copies Fee and FeeSetupId from the SoapMessagePayment
            // reply into a ConvenienceFeeResponseDTO.
            var feeModel = await _serviceClient.GetAiECheckFee(paymentAmount, true);
            return new ConvenienceFeeResponseDTO { ConvenienceFee = feeModel.Fee, FeeSetupId = feeModel.FeeSetupId };
        }

        public async Task<ConvenienceFeeResponseDTO> GetRecurringAiECheckFee(double paymentAmount)
        {
            // Same as GetOneTimeAiECheckFee but with isOneTime false, for recurring eCheck fees.
            var feeModel = await _serviceClient.GetAiECheckFee(paymentAmount, false);
            return new ConvenienceFeeResponseDTO { ConvenienceFee = feeModel.Fee, FeeSetupId = feeModel.FeeSetupId };
        }
    }
}
