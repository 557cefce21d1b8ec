/*
 * Holds two settable choices: pay the assessment balance or the current balance.
 */
namespace SelviRo.Payments.ViewModels.Core
{
    public interface IPaymentOptionsViewModel
    {
        bool PayAssessmentBalance { get; set; }

        bool PayCurrentBalance { get; set; }

    }
}
