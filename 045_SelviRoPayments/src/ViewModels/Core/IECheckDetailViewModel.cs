/*
 * E-check entry view that merges the payment, address, options and header contracts. It adds
 * validatable fields for business name, bank account number and routing number, each number paired
 * with a confirmation field, and a bank account type chosen from BankAccountTypes.
 */
using SelviRo.Core.Models;
using SelviRo.Payments.Models;
using System.Collections.Generic;
using Xamarin.Forms;

namespace SelviRo.Payments.ViewModels.Core
{
    public interface IECheckDetailViewModel : IPaymentViewModel, IPropertyAddressViewModel, IPaymentOptionsViewModel, IPaymentsHeaderViewModel
    {
        ValidatableObject<string> ValidatableBusinessName { get; set; }

        ValidatableObject<string> BankAccountNumber { get; set; }

        ValidatableObject<string> ConfirmBankAccountNumber { get; set; }

        ValidatableObject<string> ConfirmRoutingNumber { get; set; }

        ValidatableObject<string> RoutingNumber { get; set; }

        List<AccountTypeModel> BankAccountTypes { get; set; }

        AccountTypeModel BankAccountType { get; set; }
    }
}
