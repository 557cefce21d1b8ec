/*
 * Runs the work order screens through the shared AppFixture, signing in as one of two seeded
 * accounts and asserting on screen text, view models and the rows in the fixture's store. One
 * account's association has the portfolio module, which adds the category and maintenance item
 * steps and the vendor details; the other opens the plain new-order form directly. New orders,
 * notes and attachments are found in the store by WorkOrderID, while Item picks rows by their
 * one-based position on the current screen. Files to attach are written to the temp folder and
 * handed to the picker by path.
 */
using SelviRo.WorkOrder.ViewModels;
using Xamarin.Forms;
using Xunit;

namespace SelviRo.Tests.WorkOrders;

/// <summary>A resident's work orders as the phone shows them: list, new orders, details, notes and attachments.</summary>
[Collection("app")]
public class WorkOrdersTests
{
    /// <summary>
    /// A small PNG used as attachment content; its length is compared with the FileSize the store
    /// records.
    /// </summary>
    private static readonly byte[] Png = Convert.FromBase64String(
        "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4z8AAAAMBAQDJ/pLvAAAAAElFTkSuQmCC");

    /// <summary>
    /// The same instance is shared by every test class in the "app" collection.
    /// </summary>
    private readonly AppFixture _app;

    public WorkOrdersTests(AppFixture app)
    {
        _app = app;
    }

    // Jane's association has the portfolio module, Carol's has not.
    private async Task OpenWorkOrdersAsync(bool portfolio = true)
    {
        // The default signs in to the account with the portfolio module.
        if (portfolio)
        {
            await _app.SignInAsync("jane.owner@example.com", "Maple#2026");
        }
        else
        {
            await _app.SignInAsync("carol.condo@example.com", "Cedar#2026");
        }
        _app.Tap("Menu");
        _app.Tap("Work Orders");
    }

    /// <summary>
    /// Writes the bytes to a new temp file whose name ends with the given name, so the picked file
    /// keeps that name and extension; the returned path is what Answer passes to the picker.
    /// Because this method is named File, the body spells out System.IO.File in full.
    /// </summary>
    private static string File(string name, byte[] bytes)
    {
        var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + "-" + name);
        System.IO.File.WriteAllBytes(path, bytes);
        return path;
    }

    /// <summary>
    /// Every row of the table whose WorkOrderID equals the given id, or an empty list when none
    /// match.
    /// </summary>
    private List<Newtonsoft.Json.Linq.JObject> Rows(string table, int workOrderId) =>
        _app.Store.Table(table).Where(r => (int)r["WorkOrderID"] == workOrderId).ToList();

    [Fact]
    public async Task The_list_shows_the_accounts_work_orders_with_their_status()
    {
        await OpenWorkOrdersAsync();

        var screen = _app.Screen();
        Assert.Contains("[WorkOrdersPage]", screen);
        // A list row shows the id, description and category as label | value pairs.
        Assert.Contains("5103 | Description | Street light out | Category | Electrical", screen);
        Assert.Contains("Kitchen sink leaking", screen);
        Assert.Contains("Status | Closed", screen);
        // Orders that are not in this account's list must not show.
        Assert.DoesNotContain("Sprinkler head broken", screen);
        Assert.DoesNotContain("Elevator button stuck", screen);
    }

    [Fact]
    public async Task Picking_a_homeowner_item_shows_who_is_responsible_and_returns_to_the_list()
    {
        await OpenWorkOrdersAsync();
        _app.Tap("New Work Order");

        _app.Pick("Category", "Plumbing");
        _app.Pick("Maintenance Item", "Water heater");
        // Picking a homeowner's item shows the responsibility text before Continue, and Continue
        // then leads to the maintenance item page instead of the form.
        Assert.Contains("homeowner's to repair or replace", _app.Screen());
        _app.Tap("Continue");

        var screen = _app.Screen();
        Assert.Contains("[NewWorkOrderMaintenanceItemPage]", screen);
        Assert.Contains("Water heater", screen);
        _app.Tap("OK");
        Assert.Contains("[WorkOrdersPage]", _app.Screen());
    }

    [Fact]
    public async Task A_new_work_order_with_an_attachment_is_stored_and_listed_with_the_servers_id()
    {
        // The account without the module gets the form at once, with no category step.
        await OpenWorkOrdersAsync(portfolio: false);
        _app.Tap("New Work Order");
        Assert.Contains("[NewWorkOrderPage]", _app.Screen());

        _app.Type("Short Description", "Lobby door slams");
        _app.Type("Describe the problem", "The lobby door closer slams the door shut.");
        _app.Tap("Add Attachment");
        _app.Answer("Gallery");
        _app.Answer(File("door.png", Png));
        // Submit stores the order and its attachment, then shows a confirmation that waits for OK
        // before the list comes back.
        _app.Tap("Submit");
        Assert.Contains("Your work order was submitted.", _app.Screen());
        _app.Answer("OK");

        var order = _app.Store.Table("workorders").Single(o => (string)o["WorkOrderDescription"] == "Lobby door slams");
        var id = (int)order["WorkOrderID"];
        Assert.Equal(2001, (int)order["PropertyID"]);
        Assert.Equal("The lobby door closer slams the door shut.", (string)order["Note"]);
        Assert.Single(Rows("workorderattachments", id));
        // The list shows the id the store assigned, read back from the stored row.
        Assert.Contains($"WO # | {id} | Description | Lobby door slams | Issue Date", _app.Screen());
        Assert.Contains("Status | Open", _app.Screen());
    }

    [Fact]
    public async Task The_details_show_the_order_and_the_info_popup_its_contact_data()
    {
        await OpenWorkOrdersAsync();
        // The second row is order 5102, which the note and attachment tests below also use.
        _app.Item(2);

        var screen = _app.Screen();
        Assert.Contains("[WorkOrderDetailsPage]", screen);
        Assert.Contains("Fence panel blown down", screen);
        Assert.Contains("In Progress", screen);
        Assert.Contains("Fencing contractor booked", screen);

        // The info glyph opens the popup with the order's contact data.
        _app.Tap("glyph");
        screen = _app.Screen();
        Assert.Contains("[WorkOrderDetailsPopup]", screen);
        Assert.Contains("Hill Country Fencing", screen);
        Assert.Contains("12 Maple Ave, Austin, TX", screen);
        Assert.Contains("5125550111", screen);
    }

    [Fact]
    public async Task A_note_opens_on_its_own_page()
    {
        await OpenWorkOrdersAsync();
        // The third order, then its second note.
        _app.Item(3);
        _app.Item(2);

        var screen = _app.Screen();
        Assert.Contains("[WorkOrderNotePage]", screen);
        Assert.Contains("01/13/2026", screen);
        Assert.Contains("Lone Star Plumbing will come on Friday", screen);
    }

    [Fact]
    public async Task An_added_note_is_stored_and_shows_in_the_details()
    {
        await OpenWorkOrdersAsync();
        _app.Item(2);
        _app.Tap("Add Note");
        _app.Type("Add note text here", "Please also check the gate latch.");
        _app.Tap("Save");

        Assert.Contains("[WorkOrderDetailsPage]", _app.Screen());
        // Notes are listed as date | text, so the leading separator ties the match to a note row.
        Assert.Contains("| Please also check the gate latch.", _app.Screen());
        Assert.Contains(Rows("workordernotes", 5102), n => (string)n["Note"] == "Please also check the gate latch.");
    }

    [Fact]
    public async Task An_attachment_added_to_an_existing_order_is_stored_and_listed()
    {
        await OpenWorkOrdersAsync();
        _app.Item(2);
        _app.Tap("Attachments");
        _app.Tap("Add Attachment");
        _app.Answer("Gallery");
        _app.Answer(File("latch.png", Png));

        // The filter on WorkOrderImageID above 3 keeps the new upload apart from the seeded
        // attachment; Single fails if more than one row matches.
        var added = Rows("workorderattachments", 5102).Single(a => (int)a["WorkOrderImageID"] > 3);
        Assert.Equal(Png.Length, (int)added["FileSize"]);
        // The new file is listed second, after the order's seeded attachment.
        Assert.Contains($"2. {added["FileName"]} |", _app.Screen());
    }

    [Fact]
    public async Task A_photo_attachment_opens_in_the_attachment_page()
    {
        await OpenWorkOrdersAsync();
        _app.Item(3);
        _app.Tap("Attachments");
        _app.Item(1);

        var screen = _app.Screen();
        Assert.Contains("sink-leak.png [AttachmentPage]", screen);
        Assert.Contains("<Download>", screen);
    }

    [Fact]
    public async Task Submit_waits_for_a_short_description_and_three_characters_of_details_in_either_order()
    {
        await OpenWorkOrdersAsync(portfolio: false);
        _app.Tap("New Work Order");

        // Each condition is checked alone: first a short description with two characters of
        // details, then three characters of details with an empty description; both leave Submit
        // disabled.
        _app.Type("Describe the problem", "ab");
        _app.Type("Short Description", "Lobby door");
        Assert.Throws<InvalidOperationException>(() => _app.Tap("Submit"));
        _app.Type("Short Description", "");
        _app.Type("Describe the problem", "abc");
        Assert.Throws<InvalidOperationException>(() => _app.Tap("Submit"));
        _app.Type("Short Description", "Lobby door");
        // Submit goes through once both are filled.
        _app.Tap("Submit");

        Assert.Contains("Your work order was submitted.", _app.Screen());
        _app.Answer("OK");
    }

    [Fact]
    public async Task A_portfolio_order_records_the_picked_category_and_item()
    {
        await OpenWorkOrdersAsync();
        _app.Tap("New Work Order");
        // Continue stays disabled until a category and an item are picked.
        Assert.Throws<InvalidOperationException>(() => _app.Tap("Continue"));
        _app.Pick("Category", "Grounds");
        _app.Pick("Maintenance Item", "Irrigation");
        _app.Tap("Continue");
        Assert.Contains("Irrigation", _app.Screen());
        _app.Type("Short Description", "Sprinkler runs at noon");
        _app.Type("Describe the problem", "The sprinkler by the pool runs every day at noon.");
        _app.Tap("Submit");
        _app.Answer("OK");

        var order = _app.Store.Table("workorders").Single(o => (string)o["WorkOrderDescription"] == "Sprinkler runs at noon");
        // The picked item is stored by its id, with the category name beside it.
        Assert.Equal(22, (int)order["MaintenanceItemID"]);
        Assert.Equal("Grounds", (string)order["CategoryName"]);
        Assert.Contains("[WorkOrdersPage]", _app.Screen());
        Assert.Contains("Sprinkler runs at noon | Category | Grounds | Item | Irrigation", _app.Screen());
    }

    [Fact]
    public async Task Open_orders_are_red_and_closed_ones_grey()
    {
        await OpenWorkOrdersAsync();

        // Keyed by the decrypted id string: both the open and the in-progress order are red, the
        // closed one #444.
        var orders = _app.ViewModel<WorkOrdersViewModel>().WorkOrders.ToDictionary(o => o.DecryptedWorkOrderId, o => o.StatusColor);
        Assert.Equal(Color.Red, orders["5103"]);
        Assert.Equal(Color.Red, orders["5102"]);
        Assert.Equal(Color.FromHex("#444"), orders["5101"]);
    }

    [Fact]
    public async Task More_shows_vendor_and_category_only_with_the_portfolio_module()
    {
        await OpenWorkOrdersAsync();
        _app.Item(2);
        // Tapping more expands the details and turns the link into less.
        _app.Tap("more");
        Assert.Contains("Hill Country Fencing", _app.Screen());
        Assert.Contains("<less>", _app.Screen());
        Assert.Contains("Perimeter fence", _app.Screen());

        // Signing in again as the other account in the same test; its order shows contact fields
        // such as Home Phone but no vendor.
        await OpenWorkOrdersAsync(portfolio: false);
        _app.Item(1);
        _app.Tap("more");
        var screen = _app.Screen();
        Assert.Contains("Home Phone", screen);
        Assert.DoesNotContain("Capitol Elevator", screen);
    }

    [Fact]
    public async Task A_closed_order_offers_no_add_note()
    {
        await OpenWorkOrdersAsync();
        _app.Item(3);

        Assert.Contains("Closed", _app.Screen());
        Assert.DoesNotContain("Add Note", _app.Screen());
    }

    [Fact]
    public async Task Cancelling_a_filled_form_asks_first()
    {
        await OpenWorkOrdersAsync(portfolio: false);
        _app.Tap("New Work Order");
        _app.Type("Short Description", "Lobby door");

        // With a field filled, Cancel asks first: No keeps the form, Yes goes back to the list.
        _app.Tap("Cancel");
        Assert.Contains("Do you want to cancel? What you entered will not be saved.", _app.Screen());
        _app.Answer("No");
        Assert.Contains("[NewWorkOrderPage]", _app.Screen());
        _app.Tap("Cancel");
        _app.Answer("Yes");
        Assert.Contains("[WorkOrdersPage]", _app.Screen());
    }

    [Fact]
    public async Task An_attachment_the_server_refuses_keeps_the_form_open()
    {
        await OpenWorkOrdersAsync(portfolio: false);
        _app.Tap("New Work Order");
        _app.Type("Short Description", "Mailbox lock");
        _app.Type("Describe the problem", "The mailbox lock is jammed.");
        _app.Tap("Add Attachment");
        _app.Answer("Browse");
        // An empty PDF picked through Browse is refused by the store, while the order itself is
        // saved.
        _app.Answer(File("empty.pdf", Array.Empty<byte>()));
        _app.Tap("Submit");

        Assert.Contains("The attachment could not be saved.", _app.Screen());
        _app.Answer("OK");
        Assert.Contains("[NewWorkOrderPage]", _app.Screen());
        // The order row exists after the refused upload, with no attachment rows.
        var order = _app.Store.Table("workorders").Single(o => (string)o["WorkOrderDescription"] == "Mailbox lock");
        Assert.Empty(Rows("workorderattachments", (int)order["WorkOrderID"]));

        // Submitting again sends the attachment again, not a second work order.
        _app.Tap("Submit");
        Assert.Contains("The attachment could not be saved.", _app.Screen());
        _app.Answer("OK");
        // Single with a predicate fails if the second Submit stored another order with this
        // description.
        Assert.Single(_app.Store.Table("workorders"), o => (string)o["WorkOrderDescription"] == "Mailbox lock");
    }
}
