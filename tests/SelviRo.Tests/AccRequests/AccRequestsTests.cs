using Newtonsoft.Json.Linq;
using Xunit;

namespace SelviRo.Tests.AccRequests;

/// <summary>Architectural (ACC) requests as an owner works them on the phone.</summary>
[Collection("app")]
public class AccRequestsTests
{
    /// <summary>
    /// The one fixture shared by the whole "app" collection, since the app can start only once per
    /// run.
    /// </summary>
    private readonly AppFixture _app;

    public AccRequestsTests(AppFixture app)
    {
        _app = app;
    }

    /// <summary>
    /// SignInAsync resets the store before signing in, so each test that opens the list starts from
    /// seed data. Jane is the default user.
    /// </summary>
    private async Task OpenListAsync(string email = "jane.owner@example.com", string password = "Maple#2026")
    {
        await _app.SignInAsync(email, password);
        _app.Tap("Menu");
        _app.Tap("ACC Requests");
    }

    /// <summary>Opens a request of Jane's list by its row (1 Exterior paint, 2 Fence, 3 Landscaping).</summary>
    private async Task OpenRequestAsync(int row)
    {
        await OpenListAsync();
        // Item counts from 1 over the lists on screen, so row 1 is the newest request.
        _app.Item(row);
    }

    private static string Photo()
    {
        // A new file name on every call keeps attachments from different tests apart.
        var path = Path.Combine(Path.GetTempPath(), $"acc-{Guid.NewGuid():N}.jpg");
        // 3000 bytes in total; the byte cast wraps values 0..2999 modulo 256. Tests check this as
        // FileSize 3000 and as "2.93 KB".
        File.WriteAllBytes(path, Enumerable.Range(0, 3000).Select(i => (byte)i).ToArray());
        return path;
    }

    /// <summary>
    /// Single throws unless exactly one row carries this RequestID.
    /// </summary>
    private JObject Request(int requestId) =>
        _app.Store.Table("accrequests").Single(r => (int)r["RequestID"] == requestId);

    /// <summary>
    /// The property's row with the highest RequestID, which these tests take to be the request they
    /// just submitted.
    /// </summary>
    private JObject Stored(int propertyId) =>
        _app.Store.Table("accrequests").Where(r => (int)r["PropertyID"] == propertyId).OrderByDescending(r => (int)r["RequestID"]).First();

    /// <summary>Fills Carol's custom form for a hard flooring request, with a photo attached.</summary>
    private void FillHardFlooringForm()
    {
        // Fills the custom form's required fields and adds a photo but leaves the acknowledgements
        // alone, so each caller decides whether to toggle them.
        _app.Pick("ACC Type", "Hard flooring");
        _app.Type("Contractor", "Oak & Stone Floors LLC");
        _app.Type("Scope of work", "Engineered oak on an acoustic underlayment.");
        _app.Tap("Add Attachment");
        _app.Answer("Gallery");
        _app.Answer(Photo());
    }

    [Fact]
    public async Task The_list_shows_the_owners_requests_newest_first_with_type_and_status()
    {
        await OpenListAsync();

        var screen = _app.Screen();
        Assert.Contains("[AccRequestsPage]", screen);
        Assert.Contains("<Add ACC Request>", screen);
        Assert.Contains("1. Request Date | 11/30/2026 | Request Type | Exterior paint | Status | Open", screen);
        Assert.Contains("3. Request Date | 04/02/2026 | Request Type | Landscaping | Status | Closed", screen);
        Assert.DoesNotContain("Patio or deck", screen);
    }

    [Fact]
    public async Task A_new_request_on_the_standard_form_is_stored_with_its_attachment_and_listed()
    {
        await OpenListAsync();
        _app.Tap("Add ACC Request");
        _app.Pick("Select ACC Type", "Roof replacement");
        _app.Type("ACC Request Details", "Replace the shingles with charcoal architectural shingles.");
        _app.Tap("Add Attachment");
        _app.Answer("Gallery");
        _app.Answer(Photo());
        _app.Tap("Submit");
        // Yes confirms the submit and OK dismisses the alert that follows it.
        _app.Answer("Yes");
        _app.Answer("OK");

        var screen = _app.Screen();
        // The list is newest first, so the new request is row 1, dated today in MM/dd/yyyy.
        Assert.Contains("1. Request Date | " + DateTime.Now.ToString("MM/dd/yyyy") + " | Request Type | Roof replacement | Status | Open", screen);
        var row = Stored(1001);
        Assert.Equal("Roof replacement", (string)row["RequestType"]);
        Assert.Contains("ACCType : Roof replacement", (string)row["Description"]);
        Assert.Contains("OtherAccType : Replace the shingles with charcoal architectural shingles.", (string)row["Description"]);
        // Photo() wrote 3000 bytes, so the stored size must match exactly.
        Assert.Equal(3000, (int)row["Attachments"].Single()["FileSize"]);
    }

    [Fact]
    public async Task A_new_request_on_the_custom_template_needs_its_acknowledgements_and_is_stored_with_the_form()
    {
        await OpenListAsync("carol.condo@example.com", "Cedar#2026");
        _app.Tap("Add ACC Request");
        Assert.Contains("Cedar Point Unit Modification Request", _app.Screen());
        FillHardFlooringForm();
        _app.Tap("Submit");
        // Submitting without the acknowledgements is refused with a message. OK closes it and the
        // form stays open for another try.
        Assert.Contains("Acknowledgement1 is required.", _app.Screen());
        _app.Answer("OK");
        _app.Toggle("Work will not begin before written approval from the committee");
        _app.Toggle("Contractors carry liability insurance and will use the service elevator");
        _app.Tap("Submit");
        _app.Answer("Yes");
        _app.Answer("OK");

        Assert.Contains("Request Type | Hard flooring | Status | Open", _app.Screen());
        var row = Stored(2001);
        Assert.Contains("Contractor:Oak & Stone Floors LLC", (string)row["Description"]);
        // Spaces are removed before matching, so "Hard flooring" shows up as "Hardflooring" in the
        // table cell.
        Assert.Contains("<td>Hardflooring</td>", ((string)row["DescriptionHTMLForPDF"]).Replace(" ", ""));
        // The generated form PDF is stored first and the photo after it.
        Assert.Equal(new[] { "pdf", "jpg" }, row["Attachments"].Select(a => (string)a["FileExtension"]));
    }

    [Fact]
    public async Task The_planned_dates_of_a_custom_request_keep_month_and_day_on_a_day_first_phone()
    {
        await OpenListAsync("carol.condo@example.com", "Cedar#2026");
        // Saves the culture so the finally block can restore it. Otherwise the shared app would
        // stay day-first for later tests.
        var culture = _app.Run(() => System.Globalization.CultureInfo.CurrentCulture);
        // en-GB formats dates day first, which is the case under test.
        _app.Run(() => System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("en-GB"));
        try
        {
            _app.Tap("Add ACC Request");
            // Date passes the value as yyyy-MM-dd, independent of the phone's culture.
            _app.Date("Planned completion date", new DateTime(2027, 3, 10));
            _app.Date("Planned start date", new DateTime(2027, 3, 4));
            FillHardFlooringForm();
            _app.Toggle("Work will not begin before written approval from the committee");
            _app.Toggle("Contractors carry liability insurance and will use the service elevator");
            _app.Tap("Submit");
            _app.Answer("Yes");
            _app.Answer("OK");
        }
        finally
        {
            _app.Run(() => System.Globalization.CultureInfo.CurrentCulture = culture);
        }

        var description = (string)Stored(2001)["Description"];
        // 4 March must be stored as 03/04/2027 (month first), not 04/03/2027 as en-GB would print
        // it.
        Assert.Contains("PlannedStartDate : 03/04/2027", description);
        Assert.Contains("PlannedCompletionDate : 03/10/2027", description);
    }

    [Fact]
    public async Task Details_show_status_date_description_notes_and_attachments()
    {
        await OpenRequestAsync(2);

        var screen = _app.Screen();
        Assert.Contains("[AccRequestsDetailsPage]", screen);
        Assert.Contains("09/14/2026", screen);
        Assert.Contains("Approved", screen);
        Assert.Contains("Replace the rear wood fence with a 6 ft cedar privacy fence", screen);
        // The second note line shows the date, time and note text.
        Assert.Contains("2. 09/29/2026 04:05 PM | Approved by the committee.", screen);
        _app.Tap("Attachments");
        Assert.Contains("1. fence-survey.png | 09/14/2026 | 70 Bytes", _app.Screen());
    }

    [Fact]
    public async Task A_note_opens_with_its_date_and_type()
    {
        await OpenRequestAsync(2);
        // With the details open, item 2 is the second note.
        _app.Item(2);

        var screen = _app.Screen();
        Assert.Contains("[AccRequestsNotePage]", screen);
        Assert.Contains("09/29/2026 04:05 PM", screen);
        Assert.Contains("Management", screen);
    }

    [Fact]
    public async Task An_added_note_is_stored_and_shows_in_the_notes()
    {
        await OpenRequestAsync(1);
        _app.Tap("Add Note");
        _app.Type("Note", "Colour chips dropped off at the office today.");
        _app.Tap("Save");

        // The added note becomes number 2, after the single note the request already had.
        Assert.Contains("2. " + DateTime.Now.ToString("MM/dd/yyyy"), _app.Screen());
        Assert.Contains("Colour chips dropped off at the office today.", _app.Screen());
        // Row 1 of Jane's list holds the request with RequestID 2.
        Assert.Equal("Colour chips dropped off at the office today.", (string)Request(2)["Notes"].Last()["Note"]);
    }

    [Fact]
    public async Task An_added_attachment_is_stored_and_listed()
    {
        await OpenRequestAsync(1);
        _app.Tap("Attachments");
        _app.Tap("Add Attachment");
        _app.Answer("Gallery");
        _app.Answer(Photo());

        Assert.Contains("1. file", _app.Screen());
        // 3000 / 1024 ≈ 2.93, so the list shows the size in KB.
        Assert.Contains("2.93 KB", _app.Screen());
        Assert.Equal(3000, (int)Request(2)["Attachments"].Single()["FileSize"]);
    }

    [Fact]
    public async Task An_image_attachment_opens_on_the_attachment_page()
    {
        await OpenRequestAsync(2);
        _app.Tap("Attachments");
        _app.Item(1);

        var screen = _app.Screen();
        Assert.Contains("fence-survey.png [AttachmentPage]", screen);
        Assert.Contains("<Download>", screen);
    }

    [Fact]
    public async Task The_standard_form_refuses_a_missing_type_or_a_too_short_description_and_stores_nothing()
    {
        await OpenListAsync();
        // Counting the rows first lets the test prove that a refused submit posts nothing.
        var before = _app.Store.Table("accrequests").Count;
        _app.Tap("Add ACC Request");
        // "ok" is too short and no type is picked, so both messages must appear at once.
        _app.Type("ACC Request Details", "ok");
        _app.Tap("Submit");

        var screen = _app.Screen();
        Assert.Contains("Description is required.", screen);
        Assert.Contains("ACCType is required.", screen);
        _app.Answer("OK");
        Assert.Equal(before, _app.Store.Table("accrequests").Count);
    }

    [Fact]
    public async Task The_custom_form_requires_its_attachments_and_required_custom_fields()
    {
        await OpenListAsync("carol.condo@example.com", "Cedar#2026");
        _app.Tap("Add ACC Request");
        _app.Tap("Submit");

        var screen = _app.Screen();
        Assert.Contains("Attachments are required.", screen);
        Assert.Contains("Contractor is required.", screen);
        Assert.Contains("Scope of work is required.", screen);
        Assert.Contains("ACCType is required.", screen);
        // A custom field that is not required produces no message, even when it is left empty.
        Assert.DoesNotContain("Neighbours informed is required.", screen);
    }

    [Fact]
    public async Task Cancelling_a_new_request_asks_first_and_stays_on_no()
    {
        await OpenListAsync();
        _app.Tap("Add ACC Request");
        _app.Tap("Cancel");
        // No keeps the new request form open. The second Cancel with Yes then returns to the list.
        _app.Answer("No");
        Assert.Contains("[NewAccRequestPage]", _app.Screen());
        _app.Tap("Cancel");
        _app.Answer("Yes");
        Assert.Contains("[AccRequestsPage]", _app.Screen());
    }

    [Fact]
    public async Task A_closed_request_offers_no_note_or_attachment_and_the_server_refuses_one()
    {
        await OpenRequestAsync(3);

        var screen = _app.Screen();
        Assert.Contains("Closed", screen);
        Assert.DoesNotContain("<Add Note>", screen);
        // The button is hidden, so the test calls the view model directly to show that the server
        // also refuses the note.
        var vm = _app.ViewModel<SelviRo.AccRequests.ViewModels.AccRequestDetailsViewModel>();
        Assert.False(await _app.Run(() => vm.AddNote("One more thing about the flower bed.", 3)));
        // The request still has only its one seeded note.
        Assert.Single(Request(3)["Notes"]);
    }

    [Fact]
    public async Task The_add_button_is_hidden_when_the_association_disables_adding()
    {
        // Reset by hand and change the config before signing in. SignInAsync would reset the store
        // again and undo the change.
        await _app.ResetAsync();
        _app.Store.Table("associations").Single(a => (int)a["AssociationID"] == 1)["Config"]["ACCRequest"]["DisableAddACC"] = true;
        // Signs in field by field, because SignInAsync would reset the store and lose the edited
        // flag.
        _app.Type("Email", "jane.owner@example.com");
        _app.Type("Password", "Maple#2026");
        _app.Tap("Sign In");
        _app.Tap("Menu");
        _app.Tap("ACC Requests");

        Assert.Contains("Exterior paint", _app.Screen());
        Assert.DoesNotContain("<Add ACC Request>", _app.Screen());
    }
}
