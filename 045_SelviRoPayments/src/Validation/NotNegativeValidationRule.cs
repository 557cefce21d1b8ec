/*
 * Accepts a string only when ADouble reports success and its value is zero or above. On failure it
 * stores the payment-amount-invalid text in ValidationMessage, and a later passing check does not
 * clear it.
 */
using SelviRo.Core.Localization;
using SelviRo.Core.Utility;
using SelviRo.Core.Validation;

namespace SelviRo.Payments.Validation
{
    public class NotNegativeValidationRule : IValidationRule<string>
    {
        public string ValidationMessage { get; set; }

        public bool Check(string value)
        {
            bool result = value.ADouble(out double val) && val >= 0;

            if (!result)
            {
                ValidationMessage = StringResources.PaymentAmountInvalid;
            }

            return result;
        }
    }
}
