/*
 * End-to-end tests of the board's review menus, run through the shared app fixture. Most tests
 * sign in as the board member, open a review entry and drive the phone with taps, picks and
 * typing. Each test then reads the rendered screen text. Where a test saves something, it also
 * checks the fixture's in-memory store tables that the server reads and writes. OpenAsBob is the
 * common first step, Photo makes a file to upload, and AccRequest reads a request's stored status.
 * The xUnit "app" collection gives every class in it the same fixture and keeps those classes from
 * running in parallel.
 */
using Newtonsoft.Json.Linq;
using SelviRo.Core.ViewModels;
using SelviRo.BoardOverview.ViewModels.Violations;
using Xunit;

namespace SelviRo.Tests.Board;

/// <summary>The board's reviews of its association's violations, work orders and ACC requests, as Bob works them.</summary>
[Collection("app")]
public class BoardReviewTests
{
    /// <summary>
    /// The shared fixture: it drives the phone, renders the screen text and holds the backing
    /// store. xUnit injects the same instance into every class of the "app" collection.
    /// </summary>
    private readonly AppFixture _app;

    public BoardReviewTests(AppFixture app)
    {
        _app = app;
    }

    /// <summary>
    /// Signs in with the board member's credentials, opens the side menu and taps the given entry,
    /// so the test starts on that review page.
    /// </summary>
    private async Task OpenAsBob(string menuItem)
    {
        await _app.SignInAsync("bob.board@example.com", "Board#2026");
        _app.Tap("Menu");
        _app.Tap(menuItem);
    }

    private static string Photo()
    {
        // A fresh GUID makes each call's file name unique, so repeated calls never overwrite an
        // earlier upload. The caller deletes the file.
        var path = Path.Combine(Path.GetTempPath(), $"review-{Guid.NewGuid():N}.png");
        // The file's bytes are a fixed base64 payload; the attachment test then expects its size
        // to be listed as 1 KB.
        File.WriteAllBytes(path, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4z8AAAAMBAQDJ/pLvAAAAAElFTkSuQmCC"));
        return path;
    }

    /// <summary>
    /// Single throws if the request id is missing or appears twice, so a changed seed fails here
    /// and not in a later assert.
    /// </summary>
    private JObject AccRequest(int requestId) => _app.Store.Table("accrequests").Single(r => (int)r["RequestID"] == requestId);

    [Fact]
    public async Task The_violations_review_lists_the_associations_open_violations_by_fine_stage()
    {
        await OpenAsBob("Violations Review");

        var screen = _app.Screen();
        Assert.Contains("[BoardOverviewViolationsPage]", screen);
        // The first view lists the open violations, and rows are numbered by their position on
        // screen.
        Assert.Contains("1. MG-1003 | Helen Marsh | 7 Birch Ct", screen);
        Assert.Contains("2. MG-1001 | Jane Owner | 12 Maple Ave", screen);
        // Switching the view picker reloads the list with the violations that are waiting for fine
        // approval.
        _app.Pick("View", "Violations Pending Fine Approval");
        screen = _app.Screen();
        Assert.Contains("1. MG-1004 | Dana Newcomb | 24 Maple Ave", screen);
        Assert.Contains("2. MG-1002 | Bob Board | 18 Maple Ave", screen);
        _app.Pick("View", "Violations w/Active Fines");
        // The fine line sits behind the row's "more" toggle, so it is only on screen after that
        // tap.
        _app.Tap("more");
        screen = _app.Screen();
        Assert.Contains("Level - Fine Notice / Fine Started : 11/01/2026 / Roof - Black streaks on the shingles Fine Amt : $100", screen);
        // MG-1002 is listed under pending approval, so it must not also show among the active
        // fines.
        Assert.DoesNotContain("MG-1002", screen);
        // Association 2's balcony violation has active fines too, but it is not Bob's board.
        Assert.DoesNotContain("CP-2001", screen);
    }

    [Fact]
    public async Task A_violation_shows_its_details_notes_and_attachments_and_opens_one()
    {
        await OpenAsBob("Violations Review");
        // Item numbers are 1-based screen positions; item 2 of the first view is the MG-1001
        // violation.
        _app.Item(2);

        var screen = _app.Screen();
        Assert.Contains("[BoardOverviewViolationDetailsPage]", screen);
        Assert.Contains("01/14/2026", screen);
        Assert.Contains("Lawn and landscaping - Grass over 8 inches", screen);
        Assert.Contains("MG-1001", screen);
        Assert.Contains("12 Maple Ave", screen);
        Assert.Contains("Our mower is in the shop", screen);
        // Item 2 on the details page is a note row, which opens the note page; Back returns to the
        // details.
        _app.Item(2);
        Assert.Contains("[ViolationViewNotePage]", _app.Screen());
        _app.Back();
        _app.Tap("Attachments");
        Assert.Contains("courtesy-notice.pdf", _app.Screen());
        // The opened file's name is followed by the tag of the page now in front, which is how the
        // screen dump marks navigation.
        _app.Item(1);
        Assert.Contains("front-lawn.png [AttachmentPage]", _app.Screen());
    }

    [Fact]
    public async Task The_work_orders_review_lists_the_associations_orders_and_the_open_ones()
    {
        await OpenAsBob("Work Orders Review");

        var screen = _app.Screen();
        Assert.Contains("[BoardWorkOrdersPage]", screen);
        // The later-created 5103 sits above 5101, which is fifth and last.
        Assert.Contains("2. WO # | 5103 | Created | 02/18/2026", screen);
        Assert.Contains("5. WO # | 5101 | Created | 01/12/2026", screen);
        Assert.Contains("Location | Common lawn by 18 Maple Ave | Status | Scheduled", screen);
        // Order 6201 must stay off the list that this board sees.
        Assert.DoesNotContain("6201", screen);
        // Toggling Open filters the list: 5101 drops out and 5102 then moves up to fourth.
        _app.Toggle("Open");
        screen = _app.Screen();
        Assert.Contains("4. WO # | 5102", screen);
        Assert.DoesNotContain("5101", screen);
    }

    [Fact]
    public async Task The_filter_popup_offers_the_lookups_and_filters_by_location_and_type()
    {
        await OpenAsBob("Work Orders Review");
        // "glyph" is the icon button that opens the filter popup.
        _app.Tap("glyph");

        var screen = _app.Screen();
        Assert.Contains("[BoardWorkOrderDetailsFilterPopUp]", screen);
        // Each picker line shows its current value in brackets, followed by all its choices; all
        // three pickers start at All.
        Assert.Contains(": [All] of All | Open | In Progress | Scheduled | Closed | Cancelled", screen);
        Assert.Contains(": [All] of All | Homeowner Unit | Common Area", screen);
        Assert.Contains(": [All] of All | Electrical | Grounds | Plumbing", screen);
        _app.Pick("Location", "Common Area");
        _app.Pick("Type", "Grounds");
        // Picks only change the popup; Refresh applies them and reloads the list.
        _app.Tap("Refresh");

        screen = _app.Screen();
        Assert.Contains("1. WO # | 5104", screen);
        // No second row means 5104 is the only common-area grounds order.
        Assert.DoesNotContain("2. WO #", screen);
    }

    [Fact]
    public async Task A_date_range_without_orders_shows_none_and_reset_brings_them_back()
    {
        await OpenAsBob("Work Orders Review");
        _app.Tap("glyph");
        // A one-day range in which the seed has no orders.
        _app.Date("From", new DateTime(2026, 2, 5));
        // The same day as From moves To a day on.
        _app.Date("To", new DateTime(2026, 2, 5));
        Assert.Contains("[date 02/06/2026]", _app.Screen());
        _app.Tap("Refresh");
        Assert.Contains("No data found", _app.Screen());

        _app.Tap("glyph");
        // Reset clears the filter and reloads the full list, so the oldest order is fifth again.
        _app.Tap("Reset");
        Assert.Contains("5. WO # | 5101", _app.Screen());
    }

    [Fact]
    public async Task A_work_orders_details_show_its_header_and_more_details()
    {
        await OpenAsBob("Work Orders Review");
        // Item 3 on the list is order 5104.
        _app.Item(3);

        var screen = _app.Screen();
        Assert.Contains("[BoardWorkOrderDetailsPage]", screen);
        Assert.Contains("5104", screen);
        Assert.Contains("Scheduled", screen);
        Assert.Contains("Created By Bob Board On 02/10/2026", screen);
        // On the details page, the glyph opens the popup with the order's further details.
        _app.Tap("glyph");
        screen = _app.Screen();
        Assert.Contains("[WorkOrderDetailsPopUp]", screen);
        Assert.Contains("Common lawn by 18 Maple Ave Austin TX 78704", screen);
        // The type and item are HTML: a line each, no tags.
        Assert.Contains($"Grounds{Environment.NewLine}Sprinkler head broken", screen);
        Assert.DoesNotContain("<br>", screen);
        Assert.Contains("Estimate: $95.00", screen);
        Assert.Contains("Green Acres Irrigation", screen);
    }

    [Fact]
    public async Task An_attachment_of_a_work_order_opens_and_an_added_one_is_stored_and_listed()
    {
        await OpenAsBob("Work Orders Review");
        // Item 4 is order 5102, which the stored attachment and note are checked against.
        _app.Item(4);
        _app.Tap("Attachments");
        _app.Item(1);
        Assert.Contains("fence.png [AttachmentPage]", _app.Screen());
        _app.Back();

        var photo = Photo();
        _app.Tap("Add Attachment");
        // Add Attachment asks for a source; answering Gallery and then the file path hands the
        // temp photo to the picker.
        _app.Answer("Gallery");
        _app.Answer(photo);

        // Last is the newest row in the table, the one just uploaded.
        var added = _app.Store.Table("workorderattachments").Last();
        Assert.Equal(5102, (int)added["WorkOrderID"]);
        Assert.Equal(102, (int)added["WebLoginID"]);
        // The upload is listed second, dated today, under the file name the server stored rather
        // than the temp name.
        Assert.Contains($"2. {DateTime.Now:MM/dd/yyyy} | 1 KB | {added["FileName"]}", _app.Screen());
        File.Delete(photo);
    }

    [Fact]
    public async Task A_work_order_note_opens_and_an_added_one_is_stored_and_listed_first()
    {
        await OpenAsBob("Work Orders Review");
        _app.Item(4);
        // Item 1 on the order's details opens its first note.
        _app.Item(1);
        Assert.Contains("[WorkOrderNotePage]", _app.Screen());
        _app.Back();

        _app.Tap("Add Note");
        _app.Type("Add note text here", "Board approved the fence quote.");
        _app.Tap("Save");

        // A saved note goes to the top of the list as item 1, dated today.
        Assert.Contains($"1. {DateTime.Now:MM/dd/yyyy} | Board approved the fence quote.", _app.Screen());
        var note = _app.Store.Table("workordernotes").Last();
        Assert.Equal(5102, (int)note["WorkOrderID"]);
        Assert.Equal(102, (int)note["WebLoginID"]);
    }

    [Fact]
    public async Task The_acc_review_lists_open_requests_and_those_completed_in_the_date_range()
    {
        await OpenAsBob("ACC Review");

        var screen = _app.Screen();
        Assert.Contains("[AccReviewsPage]", screen);
        Assert.Contains("1. Status | Address / Unit | 12 Maple Ave | Description | Exterior paint: Repaint the siding", screen);
        // An open request's row carries its received, committee, response and status fields.
        Assert.Contains("Form Received | 11/30/2026 | To Committee | 12/01/2026 | Response | Auto Approval | 01/14/2027 | Status | Open", screen);
        Assert.Contains("2. Status | Address / Unit | 18 Maple Ave | Description | Patio or deck", screen);
        // A request that is not open must not appear in the open list.
        Assert.DoesNotContain("Windows and doors", screen);
        _app.Tap("COMPLETED");
        // The completed tab starts with a date range that holds no completed requests, so the list
        // stays empty until From is moved back.
        Assert.Contains("No data found", _app.Screen());
        _app.Date("From", new DateTime(2026, 1, 1));
        // The lower-case refresh button applies the new From date.
        _app.Tap("refresh");

        screen = _app.Screen();
        Assert.Contains("1. Status | Address / Unit | 12 Maple Ave | Description | Fence:", screen);
        Assert.Contains("Response | 09/29/2026 | Auto Approval | Status | Approved", screen);
        Assert.Contains("2. Status | Address / Unit | 12 Maple Ave | Description | Landscaping:", screen);
    }

    [Fact]
    public async Task A_requests_details_show_its_notes_the_managers_recommendation_and_committee_notes()
    {
        await OpenAsBob("ACC Review");
        // Item 1 is the open exterior-paint request, stored as request 2.
        _app.Item(1);

        var screen = _app.Screen();
        Assert.Contains("[AccReviewDetailsPage]", screen);
        Assert.Contains("NOTES FOR: 12 Maple Ave", screen);
        Assert.Contains("1. 11/30/2026 09:00 AM | Colour chips will be dropped off at the office this week.", screen);
        // This switches the details to the committee tab, which has the Add Note and Add Decision
        // buttons.
        _app.Tap("Committee Notes");
        screen = _app.Screen();
        // The first committee row is the management company's recommendation.
        Assert.Contains("1. Note Date | Mgmt Co Recommends | 12/01/2026 | Management recommends approval", screen);
        Assert.Contains("| Alice Chair | Agreeable Gray is already on three houses of the street.", screen);
        Assert.Contains("<Add Note>", screen);
        Assert.Contains("<Add Decision>", screen);
    }

    [Fact]
    public async Task An_attachment_of_a_completed_request_opens()
    {
        await OpenAsBob("ACC Review");
        _app.Tap("COMPLETED");
        _app.Date("From", new DateTime(2026, 1, 1));
        // Completed requests only show once From is moved back and refresh is tapped.
        _app.Tap("refresh");
        _app.Item(1);
        _app.Tap("Attachments");
        Assert.Contains("fence-quote.txt", _app.Screen());

        // The attachments list holds both the quote and the survey; item 1 is the survey image,
        // which opens on the attachment page.
        _app.Item(1);

        Assert.Contains("fence-survey.png [AttachmentPage]", _app.Screen());
    }

    [Fact]
    public async Task A_note_opens_with_its_date_writer_and_text()
    {
        await OpenAsBob("ACC Review");
        _app.Item(1);
        _app.Tap("Committee Notes");

        // Item 2 on the committee tab is the committee chair's note; item 1 is the recommendation.
        _app.Item(2);

        var screen = _app.Screen();
        Assert.Contains("[AccReviewNotePage]", screen);
        Assert.Contains("12/03/2026", screen);
        Assert.Contains("Alice Chair", screen);
        // The note text is checked on the page's view model rather than in the screen dump.
        Assert.Contains("Agreeable Gray is already on three houses", _app.ViewModel<SelviRo.BoardOverview.ViewModels.AccReview.AccReviewNoteViewModel>().Note);
    }

    [Fact]
    public async Task A_board_comment_is_stored_as_a_committee_note_and_shows_on_the_request()
    {
        await OpenAsBob("ACC Review");
        _app.Item(1);
        _app.Tap("Committee Notes");
        _app.Tap("Add Note");
        _app.Type("Add note text here", "I agree; the colours are on the palette.");
        _app.Tap("Save");
        // Save raises a confirmation dialog, and OK dismisses it.
        _app.Answer("OK");

        // Committee notes are stored as an array on the board-review row of request 2; Last is the
        // one just saved.
        var note = _app.Store.Table("boardreview-acc").Single(r => (int)r["RequestID"] == 2)["CommitteeNotes"].Last();
        Assert.Equal("Bob Board", (string)note["TxtName"]);
        Assert.Equal("I agree; the colours are on the palette.", (string)note["TxtNote"]);
        // Reopening the request reloads it, so the row shows the note as the server stored it.
        _app.Item(1);
        _app.Tap("Committee Notes");
        Assert.Contains("| Bob Board | I agree; the colours are on the palette.", _app.Screen());
    }

    [Fact]
    public async Task The_committee_decision_is_stored_and_the_owner_sees_the_new_status()
    {
        await OpenAsBob("ACC Review");
        _app.Item(1);
        _app.Tap("Committee Notes");
        _app.Tap("Add Decision");
        _app.Pick("Status", "Approved");
        _app.Type("Add note text here", "Approved as submitted.");
        _app.Tap("Save");
        _app.Answer("OK");

        // Both the status id and the status name are checked, because the store keeps them in
        // separate fields.
        Assert.Equal(3, (int)AccRequest(2)["StatusID"]);
        Assert.Equal("Approved", (string)AccRequest(2)["Status"]);
        // An approved request leaves the open list.
        Assert.DoesNotContain("Exterior paint", _app.Screen());
        // Jane signs in on the same server (SignInAsync would reset its data).
        _app.Tap("Menu");
        _app.Tap("Logout");
        _app.Answer("Yes");
        _app.Type("Email", "jane.owner@example.com");
        _app.Type("Password", "Maple#2026");
        _app.Tap("Sign In");
        _app.Tap("Menu");
        _app.Tap("ACC Requests");
        // The owner's own ACC list shows the board's new status for the same request.
        Assert.Contains("1. Request Date | 11/30/2026 | Request Type | Exterior paint | Status | Approved", _app.Screen());
    }

    [Fact]
    public async Task A_decision_needs_three_characters_and_a_decided_request_takes_no_other()
    {
        await OpenAsBob("ACC Review");
        _app.Item(1);
        _app.Tap("Committee Notes");
        _app.Tap("Add Decision");
        _app.Pick("Status", "Denied");
        _app.Type("Add note text here", "No");
        // With two characters Save stays disabled, because a decision note needs at least three.
        Assert.Contains("<Save> (disabled)", _app.Screen());
        _app.Type("Add note text here", "Denied: the trim colour is not on the palette.");
        _app.Tap("Save");
        _app.Answer("OK");

        // The decided request is now listed first on the completed tab, without any change to the
        // dates.
        _app.Tap("COMPLETED");
        _app.Item(1);
        _app.Tap("Committee Notes");
        _app.Tap("Add Decision");
        var screen = _app.Screen();
        // A decided request reopens with its sent response and a disabled Save, so no second
        // decision can be made.
        Assert.Contains("Note: Response Already Sent", screen);
        Assert.Contains("Denied: the trim colour is not on the palette.", screen);
        Assert.Contains("<Save> (disabled)", screen);
        // The store still holds the first decision.
        Assert.Equal("Denied", (string)AccRequest(2)["Status"]);
    }

    [Fact]
    public async Task A_closed_request_takes_no_board_comment_and_the_server_refuses_one()
    {
        await OpenAsBob("ACC Review");
        _app.Tap("COMPLETED");
        _app.Date("From", new DateTime(2026, 1, 1));
        _app.Tap("refresh");
        // Item 2 on the completed list is a closed request, stored as request 3.
        _app.Item(2);
        _app.Tap("Committee Notes");

        Assert.DoesNotContain("<Add Note>", _app.Screen());
        var details = _app.ViewModel<SelviRo.BoardOverview.ViewModels.AccReview.AccReviewDetailsViewModel>();
        // Calling the view model directly gets past the missing button. AddNote must return false,
        // and the store's note list for request 3 must stay empty.
        Assert.False(await _app.Run(() => details.AddNote("One more word on the flower bed.", 3)));
        Assert.Empty(_app.Store.Table("boardreview-acc").Single(r => (int)r["RequestID"] == 3)["CommitteeNotes"]);
    }

    [Fact]
    public async Task A_resident_who_is_not_on_the_board_has_no_review_entries()
    {
        await _app.SignInAsync("jane.owner@example.com", "Maple#2026");
        _app.Tap("Menu");
        // A plain owner's menu has no review entries.
        Assert.DoesNotContain("Violations Review", _app.Screen());
    }
}
