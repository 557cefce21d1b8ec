/*
 * Builds the Xamarin.Forms row template for a subledger balance: three labels stacked vertically,
 * showing the item's description, current balance and future balance. Both balances take their
 * text color from the model as well.
 */
using Xamarin.Forms;
using SelviRo.Payments.Models;
using SelviRo.Core.Views;

namespace SelviRo.Dashboard.Views
{
    public partial class DashboardPage : TabbedBasePage
    {
        private sealed partial class BalanceTemplate
        {
            internal static DataTemplate Create()
            {
                // The factory lambda runs for each realized item, so each row gets its own labels
                // bound to that item's context.
                return new DataTemplate(() =>
                {
                    var description = new Label();
                    description.SetBinding(Label.TextProperty, nameof(SubledgerModel.txtDescription));

                    var balance = new Label();
                    balance.SetBinding(Label.TextProperty, nameof(SubledgerModel.formattedBalance));
                    balance.SetBinding(Label.TextColorProperty, nameof(SubledgerModel.balanceColor));

                    var futureBalance = new Label();
                    futureBalance.SetBinding(Label.TextProperty, nameof(SubledgerModel.formattedFutureBalance));
                    futureBalance.SetBinding(Label.TextColorProperty, nameof(SubledgerModel.futureBalanceColor));

                    // StackLayout defaults to vertical orientation, so the labels appear in the
                    // order they are added.
                    return new StackLayout
                    {
                        Children =
                        {
                            description,
                            balance,
                            futureBalance
                        }
                    };
                });
            }
        }
    }
}
