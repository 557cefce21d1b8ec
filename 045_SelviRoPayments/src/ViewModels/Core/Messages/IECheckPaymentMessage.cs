/*
 * Payment detail message for e-checks: adds account type, routing and account numbers, and a
 * read-only request Model.
 */
using SelviRo.Payments.Models;
using SelviRo.Payments.Models.ECheck;

namespace SelviRo.Payments.ViewModels.Core.Messages
{
    public interface IECheckPaymentMessage: IPaymentDetailMessage
    {
        AccountTypeModel BankAccountType { get; set; }

        IECheckRequestModel Model { get; }

        string RoutingNumber { get; set; }

        string BankAccountNumber { get; set; }
    }
}
