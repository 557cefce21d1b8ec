/*
 * Drives the app through the board's accounts receivable and invoice approval screens and checks
 * both the rendered screen text and the rows in the store exposed by _app. Each test signs in as
 * the same board member, opens a menu entry, then taps, picks, types and answers dialogs by their
 * visible text. Rows reduces the screen dump to numbered list lines, and Invoice and Approver read
 * back what an approve or decline wrote, so a test can assert on the stored record as well as the
 * page. The "app" xUnit collection keeps this class from running in parallel with other classes in
 * that collection.
 */
using Newtonsoft.Json.Linq;
using SelviRo.BoardOverview.Services.InvoiceApproval;
using SelviRo.BoardOverview.ViewModels.AccountReceivable;
using SelviRo.Core.Exceptions;
using Xamarin.Forms;
using Xunit;

namespace SelviRo.Tests.Board;

/// <summary>The board's accounts receivable and invoice approval, for a board member (Bob) of Maple Grove.</summary>
[Collection("app")]
public class BoardReceivablesTests
{
    /// <summary>
    /// The app under test, passed in by xUnit through the constructor; every helper and test goes
    /// through it.
    /// </summary>
    private readonly AppFixture _app;

    public BoardReceivablesTests(AppFixture app)
    {
        _app = app;
    }

    /// <summary>
    /// Signs in with fixed board credentials, then opens the side menu and taps the named entry, so
    /// every test starts signed in on that page.
    /// </summary>
    private async Task OpenAsBob(string menuItem)
    {
        await _app.SignInAsync("bob.board@example.com", "Board#2026");
        _app.Tap("Menu");
        _app.Tap(menuItem);
    }

    /// <summary>The receivables list with the account of 7 Birch Ct (the largest balance, first) opened up.</summary>
    private async Task OpenBirchCourt()
    {
        await OpenAsBob("Accounts Receivable");
        // The list is ordered by balance, so the first "more" on the screen expands the top row,
        // the account with the largest balance.
        _app.Tap("more");
    }

    /// <summary>
    /// Keeps only lines that start with two spaces and contain ". ", which are the numbered list
    /// rows of the screen dump. A line like "  1. a | b" is kept; a page marker such as
    /// "[AccountsReceivablePage]" is dropped.
    /// </summary>
    private List<string> Rows() => _app.Screen().Split('\n').Where(line => line.StartsWith("  ") && line.Contains(". ")).ToList();

    /// <summary>
    /// Reads one row from the "board-invoices" table by InvoiceID; Single throws if the id is
    /// missing or repeated, which fails the test instead of asserting on the wrong row.
    /// </summary>
    private JObject Invoice(int id) => _app.Store.Table("board-invoices").Single(i => (int)i["InvoiceID"] == id);

    /// <summary>
    /// Finds the single entry in the invoice's Approvers array with that ApproverName; Single
    /// throws while the member has no entry, so callers use it only after an approve or decline.
    /// </summary>
    private static JObject Approver(JObject invoice, string name) => ((JArray)invoice["Approvers"]).OfType<JObject>().Single(a => (string)a["ApproverName"] == name);

    /// <summary>
    /// Four accounts of the member's association appear, with the largest balance first. The values
    /// in angle brackets on the top row (violation count, work-order count, collection level and
    /// balance) are the texts that later tests tap to open each detail page.
    /// </summary>
    [Fact]
    public async Task The_receivables_list_shows_each_accounts_balance_from_its_ledger()
    {
        await OpenBirchCourt();

        var rows = Rows();
        Assert.Contains("[AccountsReceivablePage]", _app.Screen());
        Assert.Equal(4, rows.Count);
        Assert.EndsWith("Helen Marsh | Address | 7 Birch Ct | Account | MG-1003 | <less> | Violations | <2> | Work Orders | <1> | Collection/Hold/Resume | <Attorney Referral> | Balance / Last Pay | <$2220.00> | <11/12/2025>", rows[0]);
        Assert.Contains("Jane Owner Mark Owner | Address | 12 Maple Ave | Account | MG-1001", rows[1]);
        Assert.Contains("Dana Newcomb | Address | 24 Maple Ave | Account | MG-1004", rows[2]);
        Assert.Contains("Bob Board | Address | 18 Maple Ave | Account | MG-1002", rows[3]);
        // Cedar Point's accounts are not Maple Grove's board's.
        Assert.DoesNotContain("Cedar Point", _app.Screen());
    }

    /// <summary>
    /// Each Refresh applies the current picks. A level alone keeps two accounts, and adding a hold
    /// reason keeps one, so the two picks combine instead of replacing each other.
    /// FilterButtonColor leaves Silver while a filter is set and returns to Silver after Reset,
    /// which also brings back all four rows.
    /// </summary>
    [Fact]
    public async Task The_filter_popup_narrows_the_list_by_level_and_hold_and_reset_clears_it()
    {
        await OpenAsBob("Accounts Receivable");
        var viewModel = _app.ViewModel<AccountsReceivableViewModel>();

        _app.Tap("glyph");
        Assert.Contains("Homeowner OR Collection Level: [All Levels] of All Levels | Reminder Letter | Late Notice | Demand Letter | Attorney Referral", _app.Screen());
        _app.Pick("Homeowner OR Collection Level", "Reminder Letter");
        _app.Tap("Refresh");
        // Split(" | ")[5] takes the sixth field of each row, which is the account number in every
        // row these tests compare.
        Assert.Equal(new[] { "MG-1001", "MG-1002" }, Rows().Select(r => r.Split(" | ")[5]));
        Assert.NotEqual(Color.Silver, viewModel.FilterButtonColor);

        _app.Tap("glyph");
        _app.Pick("Collection Hold Reason", "Payment Plan");
        _app.Tap("Refresh");
        Assert.Equal(new[] { "MG-1002" }, Rows().Select(r => r.Split(" | ")[5]));

        _app.Tap("glyph");
        _app.Tap("Reset");
        Assert.Equal(4, Rows().Count);
        Assert.Equal(Color.Silver, viewModel.FilterButtonColor);
    }

    /// <summary>
    /// Tapping the top row's violation count "2" opens that account's two violations, newest first;
    /// no violation of another account is listed.
    /// </summary>
    [Fact]
    public async Task An_accounts_violations_open_from_its_count()
    {
        await OpenBirchCourt();

        _app.Tap("2");

        var screen = _app.Screen();
        Assert.Contains("[ViolationsActivityPage]", screen);
        Assert.Contains("1. Date | 03/05/2026 | Violation Type | Pets | Description | Pet waste not picked up - Common area by the pond | Status | Open", screen);
        Assert.Contains("2. Date | 12/28/2025 | Violation Type | Decorations | Description | Holiday lights still up | Status | Closed", screen);
        Assert.DoesNotContain("Lawn", screen);
    }

    /// <summary>
    /// The search narrows the list to one account, and its violation count "3" opens that account's
    /// list. Item 2 shows the violation's notes. The Attachments tab lists files with date and
    /// size, and a png opens in the in-app AttachmentPage.
    /// </summary>
    [Fact]
    public async Task A_violation_of_another_account_shows_its_notes_and_opens_its_attachments()
    {
        await OpenAsBob("Accounts Receivable");
        _app.Type("Name, Address, Account", "MG-1001");
        _app.Tap("more");
        _app.Tap("3");

        _app.Item(2);

        var notes = _app.Screen();
        Assert.Contains("[BoardAccountsReceivableViolationDetailsPage]", notes);
        Assert.Contains("Lawn and landscaping - Grass over 8 inches", notes);
        Assert.Contains("1. 01/16/2026 | Our mower is in the shop; we will have the lawn cut this weekend.", notes);
        _app.Tap("Attachments");
        Assert.Contains("2. courtesy-notice.pdf | 01/14/2026 | 612 Bytes", _app.Screen());

        _app.Item(1);
        Assert.Contains("front-lawn.png [AttachmentPage]", _app.Screen());
    }

    /// <summary>
    /// The work-order count opens that account's work orders. Assert.Single on Rows checks that
    /// exactly one numbered row is shown, matching the count of 1.
    /// </summary>
    [Fact]
    public async Task An_accounts_work_orders_open_from_its_count()
    {
        await OpenBirchCourt();

        _app.Tap("1");

        var screen = _app.Screen();
        Assert.Contains("[WorkOrderActivityPage]", screen);
        Assert.Contains("1. WO# | 5105 | Issued Date | 11/03/2026 | Due Date | 11/24/2026 | Description | Porch light fixture loose | Status | In Progress", screen);
        Assert.Single(Rows());
    }

    /// <summary>
    /// Tapping the collection level opens six history entries, newest first. A hold-release entry
    /// has an empty To field, so its row ends at "To".
    /// </summary>
    [Fact]
    public async Task An_accounts_collection_history_opens_from_its_level()
    {
        await OpenBirchCourt();

        _app.Tap("Attorney Referral");

        var rows = Rows();
        Assert.Contains("[CollectionActivityPage]", _app.Screen());
        Assert.Equal(6, rows.Count);
        Assert.EndsWith("1. Date | 11/30/2026 | User | Maria Lopez | Action | Collection level | From | Demand Letter | To | Attorney Referral", rows[0]);
        Assert.EndsWith("2. Date | 11/27/2026 | User | Maria Lopez | Action | Hold released | From | Dispute Under Review | To", rows[1]);
    }

    /// <summary>
    /// The ledger opens on one year of history. Its first row brings forward the balance through
    /// DateTime.Today.AddYears(-1), so the expected text follows the run date. Under All History
    /// there is no brought-forward row, and the last row's running balance equals the total line.
    /// Rows format amounts with a thousands separator and the total line without, so each assertion
    /// uses its own format.
    /// </summary>
    [Fact]
    public async Task The_ledger_opens_from_the_balance_and_its_history_filter_shows_all_of_it()
    {
        await OpenBirchCourt();

        _app.Tap("$2220.00");
        var year = _app.Screen();
        Assert.Contains("[AccountReceivableLedgerPage]", year);
        Assert.Contains($"1. Description | Previous Balance Through {DateTime.Today.AddYears(-1):MM/dd/yyyy} | Balance |", year);

        _app.Pick("1 Year of History", "All History");

        var all = Rows();
        Assert.DoesNotContain(all, r => r.Contains("Previous Balance"));
        Assert.EndsWith("2. Description | Payment by check | Date | 11/12/2025 | Paid | $185.00 | Balance | $0.00", all[1]);
        Assert.EndsWith("Monthly assessment | Date | 12/01/2026 | Charge | $185.00 | Balance | $2,220.00", all[^1]);
        Assert.Contains("TOTAL BALANCE: $2220.00", _app.Screen());
    }

    /// <summary>
    /// A 100.00 late fee dated two years back lies outside the one-year window, so it can only
    /// enter through the brought-forward balance. The last row and the total both move from 2220.00
    /// to 2320.00.
    /// </summary>
    [Fact]
    public async Task A_years_total_counts_the_balance_brought_forward_as_its_last_row_does()
    {
        await OpenBirchCourt();
        // The row is written straight into the "ledger" table while holding the store's Sync
        // object, so it does not interleave with other code that locks that object. It is added
        // after the list opens and before the balance is tapped, so the ledger that then loads
        // includes it.
        lock (_app.Store.Sync)
        {
            _app.Store.Add("ledger", new JObject
            {
                ["PropertyID"] = 1003, ["SubledgerID"] = 1, ["Trandate"] = DateTime.Today.AddYears(-2), ["Descr"] = "Late fee",
                ["Amount"] = 100.0, ["TranDescr"] = "Charge", ["TranTypeID"] = 1
            }, "PropertyTranId");
        }

        _app.Tap("$2220.00");

        Assert.EndsWith("Balance | $2,320.00", Rows()[^1]);
        Assert.Contains("TOTAL BALANCE: $2320.00", _app.Screen());
    }

    /// <summary>
    /// Both spans are picked back to back inside one Run call. The screen must show the last span
    /// and the 2220.00 total that span alone gives, so the load for the earlier span adds nothing
    /// to the total.
    /// </summary>
    [Fact]
    public async Task A_span_picked_before_the_last_one_loaded_totals_only_the_last()
    {
        await OpenBirchCourt();
        _app.Tap("$2220.00");
        var ledger = _app.ViewModel<AccountReceivableLedgerViewModel>();

        _app.Run(() =>
        {
            ledger.SelectedHistoryFilter = ledger.HistoryFilters[1];
            ledger.SelectedHistoryFilter = ledger.HistoryFilters[^1];
        });

        Assert.Contains("All History", _app.Screen());
        Assert.Contains("TOTAL BALANCE: $2220.00", _app.Screen());
    }

    /// <summary>
    /// Four invoices await this member; one not awaiting them is absent, and a credit memo shows
    /// gross and net amounts. APPROVE asks Yes and then shows OK. The invoice then leaves the list,
    /// three rows remain, and the member's approver entry is stored with IsApproved "Y".
    /// </summary>
    [Fact]
    public async Task The_invoice_list_shows_the_invoices_waiting_for_the_member_and_approves_from_the_list()
    {
        await OpenAsBob("Invoice Approval");

        var rows = Rows();
        Assert.Equal(4, rows.Count);
        Assert.EndsWith("1. Capital Pool Services | $758.50 | DUE | 12/28/2026 | INVOICED | 11/28/2026 | <APPROVE> | <DECLINE>", rows[0]);
        // A credit memo shows the net amount.
        Assert.Contains("2. GreenScape Landscaping LLC | $1,775.00 | Net: | $1,700.00", rows[1]);
        Assert.DoesNotContain("Pool house toilet", _app.Screen());

        _app.Tap("APPROVE");
        _app.Answer("Yes");
        _app.Answer("OK");

        Assert.DoesNotContain("Capital Pool Services", _app.Screen());
        Assert.Equal(3, Rows().Count);
        var invoice = Invoice(7303);
        Assert.Equal("Y", (string)Approver(invoice, "Bob Board")["IsApproved"]);
        // Sam Ortiz had approved it already: two approvals approve it.
        Assert.Equal("Approved", (string)invoice["Status"]);
    }

    /// <summary>
    /// The details page steps through the list order with "&gt;" and "&lt;". On the first invoice
    /// no "&lt;" button is rendered, which the test checks by the absence of "&lt;&lt;&gt;". Show
    /// More reveals the line items, where a credit line ends in CR.
    /// </summary>
    [Fact]
    public async Task Invoice_details_page_to_the_next_and_previous_invoice()
    {
        await OpenAsBob("Invoice Approval");

        _app.Item(1);
        var first = _app.Screen();
        Assert.Contains("[InvoiceApprovalDetailsPage]", first);
        Assert.Contains("Invoice #: CPS-1207", first);
        Assert.DoesNotContain("<<>", first);

        _app.Tap(">");
        var second = _app.Screen();
        Assert.Contains("Invoice #: INV-2291", second);
        Assert.Contains("Net Amount: $1,700.00", second);
        _app.Tap("Show More");
        Assert.Contains("2. GL Account | 6100 | Description | Credit memo CM-118: visit missed on 11/20 | Amount | $75.00 | CR", _app.Screen());

        _app.Tap("<");
        Assert.Contains("Invoice #: CPS-1207", _app.Screen());
    }

    /// <summary>
    /// Approving the third invoice from its details page returns to the list without that invoice.
    /// With only one approval, its stored status stays Pending.
    /// </summary>
    [Fact]
    public async Task An_invoice_approved_from_its_details_leaves_the_members_list_and_lists_the_member_as_approver()
    {
        await OpenAsBob("Invoice Approval");
        _app.Item(3);

        _app.Tap("Approve");
        _app.Answer("Yes");
        _app.Answer("OK");

        Assert.Contains("[InvoiceApprovalsPage]", _app.Screen());
        Assert.DoesNotContain("Lone Star Plumbing", _app.Screen());
        // One approval of two: still pending for the rest of the board.
        Assert.Equal("Pending", (string)Invoice(7302)["Status"]);
        // IBoardInvoiceApprovalService is resolved from the app's own container. The stored "Y"
        // comes back as IsApprovedText "Yes", and the member is the only prior approver.
        var service = (IBoardInvoiceApprovalService)_app.App.Container.Resolve(typeof(IBoardInvoiceApprovalService));
        var approvers = await service.GetPriorApprovers("7302");
        Assert.Equal("Bob Board", approvers.ListInvoiceApprover.Single().ApproverName);
        Assert.Equal("Yes", approvers.ListInvoiceApprover.Single().IsApprovedText);
    }

    /// <summary>
    /// Submit throws InvalidOperationException both with no reason and with whitespace only, so
    /// blank text does not count as a reason. A real reason, once confirmed, sets the invoice to
    /// Declined and stores the reason with IsApproved "N" on the member's entry.
    /// </summary>
    [Fact]
    public async Task A_decline_needs_a_reason_and_stores_it()
    {
        await OpenAsBob("Invoice Approval");
        _app.Tap("DECLINE");

        Assert.Contains("[InvoiceApprovalDeclineReasonPage]", _app.Screen());
        Assert.Throws<InvalidOperationException>(() => _app.Tap("Submit"));
        _app.Type("Decline Reason", "   ");
        Assert.Throws<InvalidOperationException>(() => _app.Tap("Submit"));

        _app.Type("Decline Reason", "Winterization was in the annual contract.");
        _app.Tap("Submit");
        _app.Answer("Yes");
        _app.Answer("OK");

        Assert.Contains("[InvoiceApprovalsPage]", _app.Screen());
        Assert.DoesNotContain("Capital Pool Services", _app.Screen());
        var invoice = Invoice(7303);
        Assert.Equal("Declined", (string)invoice["Status"]);
        Assert.Equal("Winterization was in the annual contract.", (string)Approver(invoice, "Bob Board")["DeclineReason"]);
        Assert.Equal("N", (string)Approver(invoice, "Bob Board")["IsApproved"]);
    }

    /// <summary>
    /// The first invoice has no files, and an alert says so. The second lists a pdf and a png.
    /// </summary>
    [Fact]
    public async Task The_invoice_preview_opens_its_files_and_says_so_when_there_are_none()
    {
        await OpenAsBob("Invoice Approval");
        _app.Item(1);
        _app.Tap("Invoice Preview");
        Assert.Contains("No invoices found.", _app.Screen());
        _app.Answer("OK");

        _app.Tap(">");
        _app.Tap("Invoice Preview");
        Assert.Contains("1. INV-2291.pdf", _app.Screen());
        Assert.Contains("2. entrance-pansies.png", _app.Screen());
        // The tapped pdf is read back from temp.pdf under AppDataDirectory. Deleting the file
        // first ensures the bytes read come from this tap, and they must equal the stored base64
        // decoded.
        var launched = Path.Combine(Xamarin.Essentials.FileSystem.AppDataDirectory, "temp.pdf");
        File.Delete(launched);

        _app.Item(1);

        var stored = _app.Store.Table("board-invoice-attachments").Single(a => (string)a["FileName"] == "INV-2291.pdf");
        Assert.Equal(Convert.FromBase64String((string)stored["AttachmentToBase64String"]), File.ReadAllBytes(launched));
        // The png opens in the in-app AttachmentPage rather than as a file.
        _app.Item(2);
        Assert.Contains("entrance-pansies.png [AttachmentPage]", _app.Screen());
    }

    /// <summary>
    /// The second invoice's vendor has two recent checks, newest first. A check that paid several
    /// invoices shows "Multiple Invoices" in place of an invoice number.
    /// </summary>
    [Fact]
    public async Task A_vendors_recent_payments_list_each_check()
    {
        await OpenAsBob("Invoice Approval");
        _app.Item(2);

        _app.Tap("Recent Vendor Payments");

        var rows = Rows();
        Assert.Equal(2, rows.Count);
        Assert.EndsWith("1. Date | 11/21/2026 | Vendor Name | GreenScape Landscaping LLC | Amount | $1,830.00 | Invoice Number | Multiple Invoices", rows[0]);
        Assert.EndsWith("2. Date | 10/20/2026 | Vendor Name | GreenScape Landscaping LLC | Amount | $1,450.00 | Invoice Number | INV-2240", rows[1]);
    }

    /// <summary>
    /// Tapping "Multiple Invoices" lists each invoice that check paid, with the invoice total and
    /// the amount paid on it.
    /// </summary>
    [Fact]
    public async Task A_payment_of_several_invoices_lists_them()
    {
        await OpenAsBob("Invoice Approval");
        _app.Item(2);
        _app.Tap("Recent Vendor Payments");

        _app.Tap("Multiple Invoices");

        var rows = Rows();
        Assert.Contains("[InvoiceApprovalMultipleInvoicePage]", _app.Screen());
        Assert.EndsWith("1. Invoice | INV-2265 - November landscape maintenance | Invoice Total | $1,450.00 | Amount Paid | $1,450.00", rows[0]);
        Assert.EndsWith("2. Invoice | INV-2266 - Fall leaf removal | Invoice Total | $380.00 | Amount Paid | $380.00", rows[1]);
    }

    /// <summary>
    /// The second invoice has one prior approver, listed with a time to the second and "Yes".
    /// </summary>
    [Fact]
    public async Task An_invoices_prior_approvers_are_listed()
    {
        await OpenAsBob("Invoice Approval");
        _app.Item(2);

        _app.Tap("Prior Approvers");

        Assert.Contains("[InvoiceApprovalPriorApproversPage]", _app.Screen());
        Assert.EndsWith("1. Date/Time | 12/05/2026 09:12:40 AM | Approver | Linda Park | Approved | Yes", Rows().Single());
    }

    /// <summary>
    /// The search filters as text is typed and ignores case. A lowercase street word keeps three
    /// accounts by address, a lowercase part of a name keeps one, and text matching nothing shows
    /// "No data found".
    /// </summary>
    [Fact]
    public async Task The_search_matches_name_address_or_account_and_a_miss_shows_no_data()
    {
        await OpenAsBob("Accounts Receivable");

        _app.Type("Name, Address, Account", "maple");
        Assert.Equal(new[] { "MG-1001", "MG-1004", "MG-1002" }, Rows().Select(r => r.Split(" | ")[5]));
        _app.Type("Name, Address, Account", "marsh");
        Assert.Equal(new[] { "MG-1003" }, Rows().Select(r => r.Split(" | ")[5]));

        _app.Type("Name, Address, Account", "zzz");
        Assert.Contains("No data found", _app.Screen());
    }

    [Fact]
    public async Task Payments_within_the_days_asked_for_split_the_accounts_and_a_paid_off_account_leaves_the_list()
    {
        await OpenAsBob("Accounts Receivable");
        // Dana Newcomb's partial payment of 11/24/2026 is the latest of all.
        var days = (DateTime.Today - new DateTime(2026, 11, 24)).Days;

        _app.Tap("glyph");
        _app.Pick("Partial Payment", "Received");
        _app.Type("Days", days.ToString());
        _app.Tap("Refresh");
        Assert.Equal(new[] { "MG-1004" }, Rows().Select(r => r.Split(" | ")[5]));

        _app.Tap("glyph");
        _app.Pick("Partial Payment", "Not Received");
        _app.Tap("Refresh");
        Assert.Equal(new[] { "MG-1003", "MG-1001", "MG-1002" }, Rows().Select(r => r.Split(" | ")[5]));

        // Letters are not a number of days: the field empties.
        _app.Tap("glyph");
        // Letters typed into Days leave the field empty, which the screen shows as "Days: []".
        _app.Type("Days", "ten");
        Assert.Contains("Days: []", _app.Screen());
        _app.Tap("Reset");

        lock (_app.Store.Sync)
        {
            // A payment of -270.0 dated today is written for property 1004. After RefreshCommand
            // runs, that account is gone and the other three keep their order.
            _app.Store.Add("ledger", new JObject
            {
                ["PropertyID"] = 1004, ["SubledgerID"] = 1, ["Trandate"] = DateTime.Today, ["Descr"] = "Payment by check",
                ["Amount"] = -270.0, ["TranDescr"] = "Payment", ["TranTypeID"] = 2
            }, "PropertyTranId");
        }
        _app.Run(() => _app.ViewModel<AccountsReceivableViewModel>().RefreshCommand.Execute(null));
        Assert.Equal(new[] { "MG-1003", "MG-1001", "MG-1002" }, Rows().Select(r => r.Split(" | ")[5]));
    }

    /// <summary>
    /// The top account's collection history shows this hold released, so filtering by the hold's
    /// reason finds no account.
    /// </summary>
    [Fact]
    public async Task A_released_hold_no_longer_counts()
    {
        await OpenAsBob("Accounts Receivable");

        _app.Tap("glyph");
        _app.Pick("Collection Hold Reason", "Dispute Under Review");
        _app.Tap("Refresh");

        Assert.Contains("No data found", _app.Screen());
    }

    /// <summary>
    /// Answering No to the confirmation keeps all four invoices listed and leaves the Approvers
    /// array with its one earlier entry.
    /// </summary>
    [Fact]
    public async Task An_approval_the_member_cancels_stores_nothing()
    {
        await OpenAsBob("Invoice Approval");

        _app.Tap("APPROVE");
        _app.Answer("No");

        Assert.Equal(4, Rows().Count);
        Assert.Single((JArray)Invoice(7303)["Approvers"]);
    }

    /// <summary>
    /// Going back with a typed reason asks first. No stays on the decline page; Yes returns to the
    /// list, and the invoice is still Pending.
    /// </summary>
    [Fact]
    public async Task Leaving_a_typed_decline_reason_asks_first()
    {
        await OpenAsBob("Invoice Approval");
        _app.Tap("DECLINE");
        _app.Type("Decline Reason", "Too high");

        _app.Back();
        _app.Answer("No");
        Assert.Contains("[InvoiceApprovalDeclineReasonPage]", _app.Screen());

        _app.Back();
        _app.Answer("Yes");
        Assert.Contains("[InvoiceApprovalsPage]", _app.Screen());
        Assert.Equal("Pending", (string)Invoice(7303)["Status"]);
    }

}
