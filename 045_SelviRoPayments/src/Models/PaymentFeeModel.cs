/*
 * Holds the fee and totals returned for a payment, plus SOAP error details and a status, and
 * exposes its validation and exception message lists only through the IResponseDTO interface.
 */
using SelviRo.Core.DTOs;
using SelviRo.Core.Models;
using System.Collections.Generic;

namespace SelviRo.Payments.Models
{
    public class PaymentFeeModel : IPaymentFeeModel, IResponseDTO
    {
        /// <summary>
        /// Neither list is initialized, so both stay null until a caller assigns them through
        /// IResponseDTO.
        /// </summary>
        private List<ValidationMessage> validationMessages;
        private List<ExceptionMessage> exceptionMessages;

        public int Status { get; set; }

        public int VelberelPaymentToken { get; set; }

        public decimal Fee { get; set; }

        public SoapMessageErrors Errors { get; set; }

        public int ConfirmationNumber { get; set; }

        public string DepositDate { get; set; }

        public decimal PaymentFee { get; set; }

        public decimal DepositFee { get; set; }

        /// <summary>
        /// Total amount of Payment.
        /// PaymentAmount, DepositFee and Recurring Fee
        /// </summary>
        public decimal TotalPaymentAmount { get; set; }
        
        /// <summary>
        /// Total amount to be deposited to security deposit
        /// </summary>
        public decimal TotalSecDepositAmt { get; set; }

        /// <summary>
        /// This is an explicit interface implementation, so these lists can be reached only through
        /// an IResponseDTO reference, not on the class itself.
        /// </summary>
        List<ValidationMessage> IResponseDTO.ValidationMessages 
        { 
            get { return this.validationMessages; } 
            set { this.validationMessages = value; } 
        }

        List<ExceptionMessage> IResponseDTO.ExceptionMessages 
        { 
            get { return this.exceptionMessages; } 
            set { this.exceptionMessages = value; } 
        }
    }
}
