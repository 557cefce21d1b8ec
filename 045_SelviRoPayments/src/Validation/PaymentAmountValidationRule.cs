/*
 * Validates a payment amount string: any value passes when the view model says the assessment
 * balance or the current balance is being paid, and otherwise the text must parse as a number of
 * at least 1.
 */
using SelviRo.Core.Localization;
using SelviRo.Core.Utility;
using SelviRo.Payments.ViewModels.Core;
using SelviRo.Core.Validation;

namespace SelviRo.Payments.Validation
{
    public class PaymentAmountValidationRule : IValidationRule<string>
    {
        private readonly IPaymentOptionsViewModel _viewModel;

        public PaymentAmountValidationRule(IPaymentOptionsViewModel viewModel)
        {
            _viewModel = viewModel;
        }
        public string ValidationMessage { get; set; }
        public bool Check(string value)
        {
            // The checks run left to right and stop at the first failure, with CheckCurrency first
            // so its message is set when the text does not parse; for example "0.50" parses above
            // zero but then fails CheckGreaterThan.
            return _viewModel.PayAssessmentBalance || _viewModel.PayCurrentBalance || (CheckCurrency(value) && CheckGreaterThan(value) && CheckRequired(value));
        }
        private bool CheckRequired(string value)
        {
            return !IsIt.NullOrEmpty(value);
        }
        private bool CheckGreaterThan(string value)
        {
            return !IsIt.NullOrEmpty(value) && value.ToDouble() >= 1;
        }
        private bool CheckCurrency(string value)
        {
            bool didPass = IsIt.ADouble(value, out double parsed) && (_viewModel.PayAssessmentBalance || _viewModel.PayCurrentBalance || parsed > 0);
            if (!didPass)
            {
                ValidationMessage = StringResources.PaymentAmountInvalid;
            }
            return didPass;
        }
    }
}
