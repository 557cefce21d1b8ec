/*
 * Joins the confirmation, recurring and subledger message contracts and adds one fee flag.
 */
namespace SelviRo.Payments.ViewModels.Core.Messages
{
    public interface IPaymentDetailMessage : IPaymentConfirmationMessage, IRecurringPaymentMessage, ISubledgerMessage
    {
        bool IsECheckFeeTurnOffForRecurPayMent { get; set; }
    }
}
