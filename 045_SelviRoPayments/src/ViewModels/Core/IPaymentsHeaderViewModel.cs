/*
 * Header data: property address and account number texts, and a command for adding an account.
 */
using System.Windows.Input;

namespace SelviRo.Payments.ViewModels.Core
{
    public interface IPaymentsHeaderViewModel
    {
        string HeaderPropertyAddress { get; }

        string HeaderAccountNumber { get; }

        ICommand OnAddAccountTapped { get; }
    }
}
