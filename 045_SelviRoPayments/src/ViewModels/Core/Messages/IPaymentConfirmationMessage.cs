/*
 * Carries the confirmation number and the last four digits of the account.
 */
namespace SelviRo.Payments.ViewModels.Core.Messages
{
    public interface IPaymentConfirmationMessage
    {
        string ConfirmationAccountLastFour { get; set; }
        string ConfirmationNumber { get; set; }
    }
}
