/*
 * Drives the app through the shared AppFixture as a signed-in owner and checks the violations
 * screens against the rendered screen text, the view models and the fixture's in-memory store.
 * Each test signs in, opens the list through the menu and then picks rows by their one-based
 * position, so the assertions depend on the seeded rows and their newest-first order. The store is
 * read both to get expected bytes for attachments and to confirm what the app wrote back, such as
 * new notes and uploaded files.
 */
using SelviRo.Host.Devices;
using SelviRo.Violations.ViewModels;
using Xunit;

namespace SelviRo.Tests.Violations;

/// <summary>The violations of the signed-in owner's account: list, details, notes and attachments.</summary>
[Collection("app")]
public class ViolationsTests
{
    /// <summary>
    /// Handed in by xUnit as the fixture of the "app" collection, so every test class in that
    /// collection works against the same instance.
    /// </summary>
    private readonly AppFixture _app;

    public ViolationsTests(AppFixture app)
    {
        _app = app;
    }

    /// <summary>Signs in as Jane and opens her violations from the main menu.</summary>
    private async Task OpenJanesViolations()
    {
        // Sign-in has to finish before the taps, since the menu entries are looked up on the
        // screen it leaves open.
        await _app.SignInAsync("jane.owner@example.com", "Maple#2026");
        _app.Tap("Menu");
        _app.Tap("Violations");
    }

    /// <summary>Opens Jane's lawn violation (the second of her list, newest first).</summary>
    private async Task OpenJanesLawnViolation()
    {
        await OpenJanesViolations();
        // Item takes a one-based row number: 2 picks the second row, the violation whose store
        // rows carry ViolationID 1, as the note and upload tests check.
        _app.Item(2);
    }

    /// <summary>
    /// Decodes the Base64 content of the seeded attachment with this filename, giving the expected
    /// bytes for the upload and download comparisons; Single throws if no row or more than one row
    /// has that name.
    /// </summary>
    private byte[] StoredBytes(string fileName) =>
        Convert.FromBase64String((string)_app.Store.Table("violationattachments").Single(a => (string)a["Filename"] == fileName)["AttachmentToBase64String"]);

    [Fact]
    public async Task The_list_shows_the_violations_of_the_owners_own_account()
    {
        await OpenJanesViolations();

        var screen = _app.Screen();
        Assert.Contains("[ViolationsPage]", screen);
        // Keeps only list rows, which the screen text indents by two spaces and numbers as "n. ",
        // so headings and buttons are not counted.
        var rows = screen.Split('\n').Where(line => line.StartsWith("  ") && line.Contains(". ")).ToList();
        Assert.Equal(3, rows.Count);
        // EndsWith on description, date and status checks both the row contents and the
        // newest-first order.
        Assert.EndsWith("Fence repainted without approval | 02/20/2026 | Approved", rows[0]);
        Assert.EndsWith("Lawn and landscaping - Grass over 8 inches | 01/14/2026 | Open", rows[1]);
        Assert.EndsWith("Trash containers visible - Bins left at the curb | 10/03/2025 | Closed", rows[2]);
        // Closed ones carry the closed icon.
        Assert.Contains("<ViolationNew.png>", rows[2]);
        // The icon marks only the closed row, not the open one above it.
        Assert.DoesNotContain("<ViolationNew.png>", rows[1]);
        Assert.DoesNotContain("Boat parked", screen);
        Assert.DoesNotContain("balcony", screen);
    }

    [Fact]
    public async Task Details_show_the_violation_with_its_notes_and_attachments_tabs()
    {
        await OpenJanesLawnViolation();

        var notes = _app.Screen();
        Assert.Contains("[ViolationDetailsPage]", notes);
        Assert.Contains("Lawn and landscaping - Grass over 8 inches", notes);
        Assert.Contains("<Add Note>", notes);
        Assert.Contains("1. 01/16/2026 | Our mower is in the shop", notes);
        // Line breaks in a note are kept as HTML breaks.
        Assert.Contains("Courtesy notice mailed to the owner. / A follow-up inspection", notes);

        _app.Tap("Attachments");
        var attachments = _app.Screen();
        // These sizes come from the seeded attachments; the upload test expects the same 79 Bytes
        // for a copy of front-lawn.png.
        Assert.Contains("1. front-lawn.png | 01/14/2026 | 79 Bytes", attachments);
        Assert.Contains("2. courtesy-notice.pdf | 01/14/2026 | 612 Bytes", attachments);
    }

    [Fact]
    public async Task A_tapped_note_opens_on_its_own_page()
    {
        await OpenJanesLawnViolation();

        _app.Item(1);

        var screen = _app.Screen();
        Assert.Contains("[ViolationViewNotePage]", screen);
        Assert.Contains("01/16/2026", screen);
        Assert.Contains("Homeowner", screen);
        // The note text is read from the view model, and StartsWith allows the stored note to run
        // on past this first sentence.
        Assert.StartsWith("Our mower is in the shop", _app.ViewModel<ViolationViewNoteViewModel>().ViolationNote.Note);
    }

    [Fact]
    public async Task A_note_is_refused_below_three_characters_and_saved_to_the_violation_above()
    {
        await OpenJanesLawnViolation();
        _app.Tap("Add Note");

        _app.Type("note", "ok");
        // Below three characters Save is disabled, and the fixture's Tap throws
        // InvalidOperationException for a disabled control rather than ignoring the tap.
        Assert.Throws<InvalidOperationException>(() => _app.Tap("Save"));
        Assert.Contains("<Save> (disabled)", _app.Screen());

        _app.Type("note", "The lawn was mowed and edged on Saturday.");
        _app.Tap("Save");

        var screen = _app.Screen();
        Assert.Contains("[ViolationDetailsPage]", screen);
        // The saved note is listed first with today's date, ahead of the older notes.
        Assert.Contains("1. " + DateTime.Now.ToString("MM/dd/yyyy") + " | The lawn was mowed and edged on Saturday.", screen);
        // Last() takes the saved note to be the newest row of the table.
        var stored = _app.Store.Table("violationnotes").Last();
        Assert.Equal(1, (int)stored["ViolationID"]);
        Assert.Equal("The lawn was mowed and edged on Saturday.", (string)stored["Note"]);
    }

    [Fact]
    public async Task A_picked_photo_is_uploaded_and_listed()
    {
        // A fresh name per run, so an old file from an earlier run is never picked up; the picker
        // gets the file by its path.
        var photo = Path.Combine(Path.GetTempPath(), "violation-test-" + Guid.NewGuid().ToString("N") + ".png");
        var bytes = StoredBytes("front-lawn.png");
        File.WriteAllBytes(photo, bytes);
        await OpenJanesLawnViolation();
        _app.Tap("Attachments");

        _app.Tap("Add Attachment");
        // Answers follow the prompts in order: first the source, then the file path for the
        // gallery picker.
        _app.Answer("Gallery");
        _app.Answer(photo);

        var added = _app.Store.Table("violationattachments").Last();
        Assert.Equal(1, (int)added["ViolationID"]);
        Assert.Equal(bytes, Convert.FromBase64String((string)added["AttachmentToBase64String"]));
        // The new file is third, after the two seeded ones, and its listed name is taken from the
        // stored row rather than the temp file's name.
        Assert.Contains($"3. {added["Filename"]} | {DateTime.Now:MM/dd/yyyy} | 79 Bytes", _app.Screen());
        File.Delete(photo);
    }

    [Fact]
    public async Task An_image_opens_on_the_attachment_page_and_downloads_the_servers_bytes_a_pdf_goes_to_the_launcher()
    {
        await OpenJanesLawnViolation();
        _app.Tap("Attachments");

        _app.Item(1);
        Assert.Contains("front-lawn.png [AttachmentPage]", _app.Screen());
        // The folder's files are recorded first, so the single new file after Download is the one
        // this tap wrote.
        var before = System.IO.Directory.GetFiles(DownloadService.Folder);
        _app.Tap("Download");
        var downloaded = System.IO.Directory.GetFiles(DownloadService.Folder).Except(before).Single();
        Assert.Equal(StoredBytes("front-lawn.png"), File.ReadAllBytes(downloaded));
        Assert.Contains("front-lawn.png was saved.", _app.Screen());
        _app.Back();
        File.Delete(downloaded);

        _app.Back();
        // The second attachment is the PDF: opening it leaves the details page showing.
        _app.Item(2);
        // A document is not shown in the app: it is written to a file the launcher opens.
        Assert.Contains("[ViolationDetailsPage]", _app.Screen());
        Assert.Equal(StoredBytes("courtesy-notice.pdf"), File.ReadAllBytes(Path.Combine(Xamarin.Essentials.FileSystem.AppDataDirectory, "temp.pdf")));
    }

    [Fact]
    public async Task A_closed_violation_offers_no_add_note()
    {
        await OpenJanesViolations();

        // The third row is the closed violation.
        _app.Item(3);

        var screen = _app.Screen();
        Assert.Contains("Inspection passed; violation closed.", screen);
        Assert.DoesNotContain("Add Note", screen);
        Assert.False(_app.ViewModel<ViolationDetailsViewModel>().IsTabNotEditableViolationsComment);
    }

    [Fact]
    public async Task An_attachment_of_a_kind_the_app_cannot_show_is_refused_with_a_message()
    {
        await OpenJanesViolations();
        // The row is added for ViolationID 1 after the list is open but before the details are, so
        // loading the details picks it up as the third attachment.
        _app.Store.Add("violationattachments", new Newtonsoft.Json.Linq.JObject
        {
            ["ViolationID"] = 1, ["Filename"] = "photos.zip", ["FileSize"] = 3, ["CreatedDate"] = DateTime.Now,
            ["DocType"] = "zip", ["FileExtension"] = "zip", ["AttachmentToBase64String"] = "UEsF"
        }, "ImageLinkID");
        _app.Item(2);
        _app.Tap("Attachments");

        _app.Item(3);

        var screen = _app.Screen();
        // Tapping it leaves the details page open and shows the not-supported text from the string
        // resources.
        Assert.Contains("[ViolationDetailsPage]", screen);
        Assert.Contains(SelviRo.Core.Localization.StringResources.AttachmentNotSupported, screen);
    }
}
