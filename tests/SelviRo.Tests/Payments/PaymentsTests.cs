/*
 * These tests exercise payments on the phone for two accounts: Jane's property 1001, which has the
 * eCheck and card forms with sub-ledgers and Payabli card pages, and Carol's property 2001, which
 * has a single amount and RevoPay card pages. A one-time payment goes from the form through the
 * bank or card details to the VerificationPage, then a Yes to the ConfirmationPage. Results are
 * checked in the store's payments, ledger and recurringpayments tables through the Payments, Plans
 * and Balance helpers. Approving wraps the steps that need the card gateway to accept a charge,
 * and SignInJaneAfterAsync lets a test change seed data before signing in.
 */
using Newtonsoft.Json.Linq;
using PaymentGateways;
using Xunit;

namespace SelviRo.Tests.Payments;

/// <summary>
/// Payments as an owner makes them on the phone: the Payments tab, the balance and ledger, one-time eCheck and card
/// payments (Payabli for Maple Grove, RevoPay for Cedar Point) and recurring plans. The card gateway stand-in declines
/// unless a test approves it; approving tests decline again when they end.
/// </summary>
[Collection("app")]
public class PaymentsTests
{
    private readonly AppFixture _app;

    public PaymentsTests(AppFixture app)
    {
        _app = app;
    }

    // Sign-in lands on the Dashboard tab; the Payments tab comes next.
    private async Task SignInJaneAsync()
    {
        await _app.SignInAsync("jane.owner@example.com", "Maple#2026");
        _app.Tap("Payments");
    }

    private async Task SignInCarolAsync()
    {
        await _app.SignInAsync("carol.condo@example.com", "Cedar#2026");
        _app.Tap("Payments");
    }

    /// <summary>Signs Jane in after changing the server's seed data (SignInAsync would reset it).</summary>
    private async Task SignInJaneAfterAsync(Action change)
    {
        // Resets first, applies the change to the fresh data, then signs in through the UI so the
        // change is not overwritten.
        await _app.ResetAsync();
        change();
        _app.Type("Email", "jane.owner@example.com");
        _app.Type("Password", "Maple#2026");
        _app.Tap("Sign In");
        await _app.Settle();
    }

    /// <summary>
    /// Throws if a payment row has no PropertyID, since the value is cast to a non-nullable int.
    /// </summary>
    private List<JObject> Payments(int propertyId) =>
        _app.Store.Table("payments").Where(p => (int)p["PropertyID"] == propertyId).ToList();

    /// <summary>
    /// Rows flagged Deleted are left out, so a deleted plan counts as gone whether it is flagged or
    /// removed. Rows without a PropertyID never match.
    /// </summary>
    private List<JObject> Plans(int propertyId) =>
        _app.Store.Table("recurringpayments").Where(p => (int?)p["PropertyID"] == propertyId && (bool?)p["Deleted"] != true).ToList();

    /// <summary>
    /// The balance is the sum of all ledger amounts for the property. Charges are positive and
    /// payments negative, so paying everything gives 0.
    /// </summary>
    private decimal Balance(int propertyId) =>
        _app.Store.Table("ledger").Where(l => (int)l["PropertyID"] == propertyId).Sum(l => (decimal)l["Amount"]);

    /// <summary>Jane's one-time eCheck form up to the bank details: 370 to assessments, 50 to amenity deposits.</summary>
    private async Task JanesECheckDetailsAsync()
    {
        await SignInJaneAsync();
        _app.Tap("eCheck");
        _app.Type("Assessments", "370");
        _app.Type("Amenity deposits", "50");
        // Using the property address fills the billing address, so only the bank details remain.
        _app.Toggle("Same as Property Address");
        _app.Tap("Proceed to eCheck Details");
    }

    private void TypeBank(string routing, string account)
    {
        _app.Type("Bank Routing Number", routing);
        _app.Type("Confirm Bank Routing Number", routing);
        _app.Type("Bank Account Number", account);
        _app.Type("Confirm Bank Account Number", account);
    }

    private static async Task Approving(Func<Task> test)
    {
        // Decline runs in finally, so a failing test still leaves the gateway declining for the
        // next test.
        PaymentGateway.Approve();
        try
        {
            await test();
        }
        finally
        {
            PaymentGateway.Decline();
        }
    }

    [Fact]
    public async Task The_payments_tab_offers_the_payment_options_of_the_owners_account()
    {
        await SignInJaneAsync();

        var screen = _app.Screen();
        Assert.Contains("[PaymentsPage]", screen);
        // The active tab is marked with asterisks, so this also checks that Payments is the
        // selected tab.
        Assert.Contains("tabs: Dashboard | *Payments* | Calendar | Documents | Menu", screen);
        Assert.Contains("12 Maple Ave", screen);
        Assert.Contains("MG-1001", screen);
        Assert.Contains("<eCheck>", screen);
        Assert.Contains("<Credit Card>", screen);
        Assert.Contains("<Recurring Payments>", screen);
    }

    [Fact]
    public async Task An_account_whose_payments_are_blocked_gets_no_payments_tab()
    {
        await SignInJaneAfterAsync(() => _app.Store.Table("properties").Single(p => (int)p["PropertyID"] == 1001)["IsPaymentBlocked"] = true);

        // Only the "tabs:" line is checked, since "Payments" could appear elsewhere on the screen.
        Assert.DoesNotContain("Payments", _app.Screen().Split('\n').Single(l => l.StartsWith("tabs:")));
    }

    [Fact]
    public async Task The_payment_form_shows_the_balance_and_sub_ledgers_the_server_computes_from_the_ledger()
    {
        // Adds a 75.00 charge on sub-ledger 2, which raises amenity deposits from 50 to 125 and
        // the total due from 420 to 495.
        await SignInJaneAfterAsync(() => _app.Store.Add("ledger", new JObject
        {
            ["PropertyID"] = 1001, ["SubledgerID"] = 2, ["Trandate"] = DateTime.Today, ["Descr"] = "Clubhouse deposit",
            ["Amount"] = 75.0m, ["TranDescr"] = "Charge", ["TranTypeID"] = 1
        }, "PropertyTranId"));
        _app.Tap("Payments");
        _app.Tap("eCheck");

        var screen = _app.Screen();
        Assert.Contains("[GeneralInfoPage]", screen);
        Assert.Contains("Balance Due Today\n$495.00", screen);
        Assert.Contains("1. Balance $370.00 | Assessments", screen);
        Assert.Contains("2. Balance $125.00 | Amenity deposits", screen);
        // Nothing to pay yet: the total of the sub-ledger amounts is what is paid.
        Assert.Contains("<Proceed to eCheck Details> (disabled)", screen);
        _app.Type("Assessments", "370");
        // The newline right after the button shows the "(disabled)" suffix is gone.
        Assert.Contains("<Proceed to eCheck Details>\n", _app.Screen());
    }

    [Fact]
    public async Task Without_sub_ledgers_the_form_offers_the_balance_due_as_the_amount()
    {
        await SignInCarolAsync();
        _app.Tap("eCheck");

        var screen = _app.Screen();
        Assert.Contains("Balance Due Today\n$620.00", screen);
        // With no sub-ledgers the amount field is prefilled with the whole 620.00 due.
        Assert.Contains("Payment Amount *\n[$620.00]", screen);
        Assert.DoesNotContain("Parking", screen);
    }

    [Fact]
    public async Task A_one_time_eCheck_is_verified_submitted_confirmed_and_posted_to_the_ledger()
    {
        await JanesECheckDetailsAsync();
        TypeBank("021000021", "000123456789");
        _app.Tap("Submit Payment");

        var verify = _app.Screen();
        Assert.Contains("[VerificationPage]", verify);
        // 370 plus 50 is 420. The eCheck fee is a flat 1.95 here, giving a total of 421.95.
        Assert.Contains("Payment Amount\n$420.00", verify);
        Assert.Contains("Convenience Fee\n$1.95", verify);
        Assert.Contains("Total Amount\n$421.95", verify);
        // Only the last four digits of the account number are shown.
        Assert.Contains("Bank Account: XXXX-6789", verify);

        await Approving(async () =>
        {
            _app.Tap("Submit Payment");
            _app.Answer("Yes");
        });

        // The newest payment is the one with the highest confirmation number.
        var payment = Payments(1001).OrderByDescending(p => (int)p["ConfirmationNumber"]).First();
        var confirmation = _app.Screen();
        Assert.Contains("[ConfirmationPage]", confirmation);
        Assert.Contains($"Confirmation Number\n{payment["ConfirmationNumber"]}", confirmation);
        Assert.Contains("XXXX-6789", confirmation);
        Assert.Equal(420m, (decimal)payment["Amount"]);
        // The assessments part is posted as -370 on sub-ledger 1, with a description naming the
        // last four digits and the confirmation number.
        Assert.Contains(_app.Store.Table("ledger"), l => (int)l["PropertyID"] == 1001 && (int)l["SubledgerID"] == 1 && (decimal)l["Amount"] == -370m
                                                          && (string)l["Descr"] == $"Online payment - bank account ending 6789 #{payment["ConfirmationNumber"]}");
        // The whole 420 was paid, so the ledger sums to zero and the form below shows $0.00.
        Assert.Equal(0m, Balance(1001));

        _app.Tap("Close");
        _app.Tap("eCheck");
        Assert.Contains("Balance Due Today\n$0.00", _app.Screen());
    }

    [Fact]
    public async Task The_eCheck_form_refuses_a_routing_number_it_knows_is_bad_and_waits_for_every_field()
    {
        await JanesECheckDetailsAsync();
        _app.Type("Bank Routing Number", "021000021");
        _app.Type("Confirm Bank Routing Number", "021000021");
        _app.Type("Bank Account Number", "000123456789");
        // The confirmation of the account number is still empty, so Submit stays disabled.
        Assert.Contains("<Submit Payment> (disabled)", _app.Screen());

        TypeBank("511000025", "000123456789");
        _app.Tap("Submit Payment");

        // This routing number is refused by the app itself, before anything reaches the server.
        Assert.Contains("invalid Bank Routing Number", _app.Screen());
        _app.Answer("OK");
        // After the alert the routing field is cleared.
        Assert.Contains("Bank Routing Number *\n[]", _app.Screen());
        Assert.DoesNotContain(Payments(1001), p => (DateTime)p["Date"] > DateTime.Today);
    }

    [Fact]
    public async Task The_server_refuses_a_routing_number_whose_check_digit_is_wrong()
    {
        await JanesECheckDetailsAsync();
        // Differs from the accepted 021000021 only in its last digit. The app accepts it, but the
        // server refuses it after the Yes.
        TypeBank("021000022", "000123456789");
        _app.Tap("Submit Payment");
        _app.Tap("Submit Payment");
        _app.Answer("Yes");

        var screen = _app.Screen();
        Assert.Contains("[VerificationPage]", screen);
        Assert.Contains("The bank routing number is not valid.", screen);
        // Nothing was posted, so the 420 balance is untouched.
        Assert.Equal(420m, Balance(1001));
    }

    [Fact]
    public async Task A_one_time_card_payment_through_Payabli_is_declined_unless_the_gateway_approves()
    {
        await SignInJaneAsync();
        _app.Tap("Credit Card");
        _app.Type("Assessments", "100");
        _app.Toggle("Same as Property Address");
        _app.Tap("Proceed to Credit Card Details");
        Assert.Contains("[OneTimePayabliPage]", _app.Screen());

        // The gateway declines by default, so the first card entry ends in an error alert and the
        // page stays open for a retry.
        _app.Phone.Commands.Card("4111111111111111", "12/28", "123");
        Assert.Contains("Something went wrong", _app.Screen());
        _app.Answer("OK");
        Assert.Contains("[OneTimePayabliPage]", _app.Screen());

        await Approving(async () =>
        {
            _app.Phone.Commands.Card("4111111111111111", "12/28", "123");
            var verify = _app.Screen();
            Assert.Contains("[VerificationPage]", verify);
            Assert.Contains("Card: XXXX-1111", verify);
            // the card fee, 2.95% of the payment
            Assert.Contains("Convenience Fee\n$2.95", verify);
            Assert.Contains("Total Amount\n$102.95", verify);

            _app.Tap("Submit Payment");
            _app.Answer("Yes");
        });

        var payment = Payments(1001).OrderByDescending(p => (int)p["ConfirmationNumber"]).First();
        Assert.Equal("Credit Card", (string)payment["Method"]);
        Assert.Equal(100m, (decimal)payment["Amount"]);
        Assert.Contains($"Confirmation Number\n{payment["ConfirmationNumber"]}", _app.Screen());
        // The 100 card payment lowers the 420 balance to 320.
        Assert.Equal(320m, Balance(1001));
    }

    [Fact]
    public async Task A_one_time_card_payment_through_RevoPay_is_confirmed_when_the_gateway_approves()
    {
        await Approving(async () =>
        {
            await SignInCarolAsync();
            _app.Tap("Credit Card");
            _app.Type("Payment Amount", "150");
            _app.Toggle("Same as Property Address");
            _app.Tap("Proceed to Credit Card Details");
            Assert.Contains("[OneTimeCreditCardDetailPage]", _app.Screen());

            _app.Phone.Commands.Card("5555555555554444", "11/29", "321");
            var verify = _app.Screen();
            Assert.Contains("Card: XXXX-4444", verify);
            Assert.Contains("Expires: 11/29", verify);
            // 3.25% of 150, set when the card was saved
            Assert.Contains("Convenience Fee\n$4.88", verify);

            _app.Tap("Submit Payment");
            _app.Answer("Yes");
        });

        var payment = Payments(2001).OrderByDescending(p => (int)p["ConfirmationNumber"]).First();
        Assert.Contains($"Confirmation Number\n{payment["ConfirmationNumber"]}", _app.Screen());
        Assert.Equal(4.88m, (decimal)payment["Fee"]);
        Assert.Equal(620m - 150m, Balance(2001));
    }

    [Fact]
    public async Task A_declined_RevoPay_card_shows_the_decline_and_takes_no_payment()
    {
        await SignInCarolAsync();
        _app.Tap("Credit Card");
        _app.Toggle("Same as Property Address");
        _app.Tap("Proceed to Credit Card Details");
        // No amount is typed, so the prefilled balance is used. The gateway is not approved here,
        // so the charge is declined.
        _app.Phone.Commands.Card("5555555555554444", "11/29", "321");
        _app.Tap("Submit Payment");
        _app.Answer("Yes");

        Assert.Contains("The card was declined.", _app.Screen());
        // Carol's only payment is the one already in the seed data; the declined card added none.
        Assert.Single(Payments(2001));
        Assert.Equal(620m, Balance(2001));
    }

    [Fact]
    public async Task The_eCheck_fee_is_the_associations_and_a_recurring_eCheck_fee_can_be_waived()
    {
        await SignInCarolAsync();
        // Payabli's fee depends on payment type and frequency: a 2.50 one-time eCheck fee, no fee
        // on a recurring eCheck, and a 3.25% card fee when no type is given.
        var payabliFee = await Fee("ECheck", "OneTime", "100");
        Assert.Equal("2.50", (string)payabliFee["Fee"]);
        Assert.Equal("0.00", (string)(await Fee("ECheck", "Recurring", "100"))["Fee"]);
        Assert.Equal("3.25", (string)(await Fee(null, "OneTime", "100"))["Fee"]);
        // The current balance (-1) is what a balance payment's fee is worked out on.
        Assert.Equal("20.15", (string)(await Fee(null, "OneTime", "-1"))["Fee"]);
        // For a zero amount the response carries Status "0" instead of a fee.
        Assert.Equal("0", (string)(await Fee(null, "OneTime", "0"))["Status"]);
    }

    private Task<JObject> Fee(string type, string frequency, string amount) => _app.Run(async () =>
    {
        // The service is called directly inside Run, using the signed-in account's property from
        // AppCache.
        var payabli = (SelviRo.Payments.Services.IPayabliService)_app.App.Container.Resolve(typeof(SelviRo.Payments.Services.IPayabliService));
        var response = await payabli.Fee(new SelviRo.Payments.Models.Payabli.FeeRequest
        {
            PropertyId = SelviRo.Core.Services.AppCache.CurrentUserVerificationDTO.PropertyID,
            PaymentType = type,
            PaymentFrequency = frequency,
            PaymentAmount = amount
        });
        return JObject.FromObject(response);
    });

    [Fact]
    public async Task The_recurring_payments_list_shows_the_accounts_plans()
    {
        await SignInCarolAsync();
        _app.Tap("Recurring Payments");

        var screen = _app.Screen();
        Assert.Contains("[RecurringPaymentsPage]", screen);
        // Carol's quarterly card plan pays the current balance and lists its four payment dates.
        Assert.Contains("1. Payment Date | 01/05/2027, 04/05/2027, 07/05/2027, 10/05/2027 | Created | 03/02/2026 | Amount | Current balance | Pay By | Credit Card", screen);
        // A monthly plan on another account must not appear in Carol's list.
        Assert.DoesNotContain("Day 10 of every month", screen);
    }

    // new frequency
    [Fact]
    public async Task A_recurring_eCheck_paying_the_current_balance_is_set_up_with_its_frequency()
    {
        await SignInCarolAsync();
        _app.Tap("Recurring Payments");
        _app.Tap("eCheck");
        // A prompt is answered before the recurring form opens.
        _app.Answer("Continue");
        _app.Toggle("Pay Current Balance");
        _app.Tap("Semi-Annual Payment");
        Assert.Contains("[NewFrequencyPage]", _app.Screen());
        // "*" selects the date field on the frequency page, and the chosen date becomes the plan's
        // first payment date.
        _app.Date("*", new DateTime(2027, 1, 20));
        _app.Tap("Submit");
        // The selected frequency is marked by the filled radio image beside its label.
        Assert.Contains("image: radioOn48x48.png\nSemi-Annual Payment", _app.Screen());
        _app.Toggle("Same as Property Address");
        _app.Tap("Proceed to eCheck Details");
        TypeBank("111000025", "4455667788");
        _app.Tap("Verify and Submit Payment");
        Assert.Contains("Frequency: Semi-Annual", _app.Screen());
        _app.Tap("Submit Payment");
        _app.Answer("Yes");

        Assert.Contains("[ConfirmationPage]", _app.Screen());
        var plan = Plans(2001).Single(p => (string)p["PaymentType"] == "eCheck");
        // Semi-annual is stored as "S", and paying the current balance is a flag instead of an
        // amount.
        Assert.Equal("S", (string)plan["Frequency"]);
        Assert.True((bool)plan["PayCurrentBalance"]);
        Assert.Equal(new DateTime(2027, 1, 20), (DateTime)plan["PaymentDate1"]);
        Assert.Equal("4455667788", (string)plan["AccountNumber"]);
        // A recurring plan's confirmation number is the plan's Id.
        Assert.Contains($"Confirmation Number\n{plan["Id"]}", _app.Screen());
    }

    [Fact]
    public async Task A_recurring_card_plan_through_Payabli_is_set_up_on_the_approved_card()
    {
        await Approving(async () =>
        {
            await SignInJaneAsync();
            _app.Tap("Recurring Payments");
            _app.Tap("Credit Card");
            _app.Type("Payment Amount", "185");
            _app.Tap("Monthly Payment");
            // Picks day 20 of the month for the monthly plan.
            _app.Pick("*", "20");
            _app.Tap("Submit");
            _app.Toggle("Same as Property Address");
            _app.Tap("Proceed to Credit Card Details");
            _app.Phone.Commands.Card("4000056655665556", "08/28", "123");
            Assert.Contains("Card: XXXX-5556", _app.Screen());
            _app.Tap("Submit Payment");
            _app.Answer("Yes");
        });

        Assert.Contains("[ConfirmationPage]", _app.Screen());
        var plan = Plans(1001).Single(p => (string)p["PaymentType"] == "Credit Card");
        Assert.Equal(20, (int)plan["Day"]);
        Assert.Equal(185m, (decimal)plan["Amount"]);
        // The amount goes to the assessments sub-ledger, and the stored method id must point at a
        // card the gateway has kept.
        Assert.Equal("Assessments", (string)plan["SubledgerDescription"]);
        Assert.NotNull(PaymentGateway.Find((string)plan["StoredMethodId"]));
    }

    // edit frequency
    [Fact]
    public async Task A_recurring_plan_is_opened_changed_and_deleted()
    {
        await SignInJaneAsync();
        _app.Tap("Recurring Payments");
        _app.Item(1);
        var details = _app.Screen();
        Assert.Contains("[RecurringECheckPaymentPage]", details);
        // Jane's seeded monthly plan opens with its amount 185.00 in the field. The field's name,
        // PaymentAmount, is not shown as text but is how Type finds it below.
        Assert.Contains("[185.00]", details);
        Assert.DoesNotContain("PaymentAmount", details);
        Assert.Contains("MODIFY - MONTHLY PAYMENT", details);

        _app.Tap("MODIFY - MONTHLY PAYMENT");
        Assert.Contains("[EditFrequencyPage]", _app.Screen());
        _app.Pick("*", "15");
        _app.Tap("Submit");
        _app.Type("PaymentAmount", "200");
        _app.Tap("Save");
        _app.Answer("OK");

        // Jane has one plan, and the edit changed its amount and day in place.
        var plan = Plans(1001).Single();
        Assert.Equal(200m, (decimal)plan["Amount"]);
        Assert.Equal(15, (int)plan["Day"]);
        // The list row shows the new day and amount.
        Assert.Contains("Day 15 of every month | Created | 12/20/2025 | Amount | $200.00", _app.Screen());

        _app.Item(1);
        _app.Tap("Delete");
        _app.Answer("Yes");
        _app.Answer("OK");

        // After the delete, Jane has no plans left and the list no longer shows the row.
        Assert.Empty(Plans(1001));
        Assert.Contains("[RecurringPaymentsPage]", _app.Screen());
        Assert.DoesNotContain("Day 15 of every month", _app.Screen());
    }
}
