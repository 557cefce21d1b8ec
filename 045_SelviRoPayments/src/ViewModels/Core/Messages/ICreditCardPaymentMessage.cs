/*
 * Payment detail message for cards: adds a payload dictionary, the fee model, card number, expiry
 * and card company from the CreditCard enum.
 */
using SelviRo.Payments.Models;
using SelviRo.Payments.ViewModels.Enums;
using System.Collections.Generic;

namespace SelviRo.Payments.ViewModels.Core.Messages
{
    public interface ICreditCardPaymentMessage : IPaymentDetailMessage
    {
        IDictionary<string, object> Payload { get; set; }

        IRevoPayFeeModel RevoPayFeeModel { get; set; }

        string CreditCardNumber { get; set; }

        string ExpirationDateMMYY { get; set; }

        CreditCard CreditCardCompany { get; set; }
    }
}
