/*
 * Phone-level tests of the dashboard and the Documents tab, run through the shared app fixture.
 * They sign in as different seeded users and read tile counts, balances and list rows from the
 * screen text with the private parsers at the end. The results are compared with the store's
 * tables or with files written to disk. Data added to the store shows up once the page loads
 * again, which is how the violation count and the future balance are checked.
 */
using Newtonsoft.Json.Linq;
using SelviRo.Host.Devices;
using Xunit;

namespace SelviRo.Tests.Dashboard;

/// <summary>The Dashboard and Documents tabs as the phone shows them.</summary>
[Collection("app")]
public class DashboardTests
{
    private readonly AppFixture _app;

    public DashboardTests(AppFixture app)
    {
        _app = app;
    }

    [Fact]
    public async Task Dashboard_shows_the_account_and_the_counts_the_server_computes_from_its_data()
    {
        await _app.SignInAsync("jane.owner@example.com", "Maple#2026");

        var screen = _app.Screen();
        Assert.Contains("=== Dashboard [DashboardPage]", screen);
        // Carriage returns are stripped, so the check does not depend on the platform's line
        // ending.
        Assert.Contains("Maple Grove Homeowners Association\nMG-1001\n12 Maple Ave", screen.Replace("\r", ""));
        // The violation count is read rather than fixed, and it is the base for the reload check.
        var violations = Count("Violations");
        Assert.Equal(2, Count("Work Orders"));
        Assert.DoesNotContain("Board Overview", screen);

        // A new open violation of Jane's account counts the next time the dashboard loads.
        var copy = (JObject)_app.Store.Table("violations").First(v => (int)v["PropertyID"] == 1001 && (string)v["Status"] == "Open").DeepClone();
        copy["ViolationID"] = 0;
        _app.Store.Add("violations", copy, "ViolationID");
        // Leaving the dashboard and coming back makes it load its counts again.
        _app.Tap("Violations");
        _app.Back();

        Assert.Equal(violations + 1, Count("Violations"));
    }

    [Fact]
    public async Task Dashboard_tiles_open_their_pages()
    {
        await _app.SignInAsync("bob.board@example.com", "Board#2026");
        Assert.Contains("Board Overview", _app.Screen());
        // The board tiles count the association's board tasks and the invoices waiting for this member.
        Assert.Equal(_app.Store.Table("board-tasks").Count(t => (int)t["AssociationID"] == 1), Count("Board Tasks"));
        Assert.Equal(_app.Store.Table("board-invoices").Count(i => (int)i["AssociationID"] == 1 && (string)i["Status"] == "Pending"), Count("Invoice Approval"));

        _app.Tap("Work Orders");
        Assert.Contains("[WorkOrdersPage]", _app.Screen());
        _app.Back();
        _app.Tap("Switch Account");
        Assert.Contains("[SwitchAccountPage]", _app.Screen());
        _app.Back();
        // Tapping the account number opens the account info page.
        _app.Tap("MG-1002");

        Assert.Contains("[AccountInfoPage]", _app.Screen());
    }

    [Fact]
    public async Task The_balance_picker_switches_to_the_balance_due_in_the_associations_future_days()
    {
        // The fixture is reset without signing in, so the future charge is in the ledger before
        // the dashboard first loads.
        await _app.ResetAsync();
        // A charge ten days ahead is outside today's balance but inside the 30-day future window.
        _app.Store.Add("ledger", new JObject
        {
            ["PropertyID"] = 1001, ["SubledgerID"] = 1, ["Trandate"] = DateTime.Today.AddDays(10), ["Descr"] = "Special assessment",
            ["Amount"] = 75.0m, ["TranDescr"] = "Charge", ["TranTypeID"] = 1
        }, "PropertyTranId");
        _app.Type("Email", "jane.owner@example.com");
        _app.Type("Password", "Maple#2026");
        _app.Tap("Sign In");
        var current = Amount("Current Balance Today");

        _app.Pick("Balance", "FUTURE BALANCE");

        // Future balance is current plus 75; for example, a current 120.00 shows as 195.00.
        Assert.Equal(current + 75m, Amount("Future Balance in 30 Days"));
        _app.Pick("Balance", "CURRENT BALANCE");
        Assert.Equal(current, Amount("Current Balance Today"));
    }

    [Fact]
    public async Task Documents_tab_lists_the_associations_top_level_folders_by_name_then_its_files()
    {
        await OpenDocumentsAs("carol.condo@example.com", "Cedar#2026");

        var screen = _app.Screen();
        Assert.Contains("[DocumentsPage]", screen);
        // Compares positions in the screen text to check the listing order.
        Assert.True(screen.IndexOf("Building Notices") < screen.IndexOf("Condominium Declaration"));
        // A folder of another association must not appear.
        Assert.DoesNotContain("Governing Documents", screen);
    }

    [Fact]
    public async Task Opening_a_folder_lists_its_subfolders_and_files()
    {
        await OpenDocumentsAs("jane.owner@example.com", "Maple#2026");

        OpenItem("Governing Documents");
        var screen = _app.Screen();
        Assert.Contains("Bylaws of Maple Grove HOA.pdf", screen);
        OpenItem("Amendments");

        screen = _app.Screen();
        // The header shows a back arrow and the name of the opened folder.
        Assert.Contains("=== <- Amendments [DocumentDetailsPage]", screen);
        Assert.Contains("First Amendment (Parking).pdf | Upload Date | 01/20/2025", screen);
    }

    [Fact]
    public async Task An_image_opens_on_the_attachment_page_and_downloads_the_servers_bytes()
    {
        await OpenDocumentsAs("jane.owner@example.com", "Maple#2026");
        OpenItem("Community Photos");
        // A file left by an earlier run is deleted, so the byte comparison reads this download.
        var target = Path.Combine(DownloadService.Folder, "Pool Opening 2025.png");
        File.Delete(target);

        OpenItem("Pool Opening 2025.png");
        Assert.Contains("[AttachmentPage]", _app.Screen());
        _app.Tap("Download");

        Assert.Contains("Pool Opening 2025.png was saved.", _app.Screen());
        // The saved file must match the stored base64 content byte for byte.
        Assert.Equal(StoredBytes("Pool Opening 2025.png"), File.ReadAllBytes(target));
        _app.Answer("Close");
    }

    [Fact]
    public async Task A_pdf_at_the_top_level_opens_in_the_launcher_with_the_servers_bytes()
    {
        await OpenDocumentsAs("jane.owner@example.com", "Maple#2026");
        // A top-level PDF is written to temp.pdf in the app data folder and handed to the
        // launcher, so the app stays on Documents.
        var launched = Path.Combine(Xamarin.Essentials.FileSystem.AppDataDirectory, "temp.pdf");
        File.Delete(launched);

        OpenItem("Welcome Letter.pdf");

        Assert.Contains("[DocumentsPage]", _app.Screen());
        Assert.Equal(StoredBytes("Welcome Letter.pdf"), File.ReadAllBytes(launched));
    }

    [Fact]
    public async Task A_file_type_the_phone_cannot_open_is_refused_with_a_message()
    {
        await OpenDocumentsAs("jane.owner@example.com", "Maple#2026");
        OpenItem("Governing Documents");

        OpenItem("Clubhouse Floor Plan.dwg");

        Assert.Contains("This attachment type is not supported.", _app.Screen());
        _app.Answer("OK");
    }

    [Fact]
    public async Task Private_folders_show_to_the_associations_board_members_only()
    {
        await OpenDocumentsAs("jane.owner@example.com", "Maple#2026");
        // The owner is not a board member, so the private folder is absent.
        Assert.DoesNotContain("Board Only", _app.Screen());

        await OpenDocumentsAs("bob.board@example.com", "Board#2026");
        OpenItem("Board Only");

        Assert.Contains("Reserve Study 2025.pdf", _app.Screen());
    }

    /// <summary>The count shown under a dashboard tile.</summary>
    private int Count(string title)
    {
        var lines = _app.Screen().Replace("\r", "").Split('\n').ToList();
        return int.Parse(lines[lines.IndexOf($"<{title}>") + 1]);
    }

    /// <summary>The amount shown under a balance caption.</summary>
    private decimal Amount(string caption)
    {
        var lines = _app.Screen().Replace("\r", "").Split('\n').ToList();
        // Parsed as en-US currency, so a line such as $1,234.50 gives 1234.50.
        return decimal.Parse(lines[lines.IndexOf(caption) + 1], System.Globalization.NumberStyles.Currency, System.Globalization.CultureInfo.GetCultureInfo("en-US"));
    }

    private async Task OpenDocumentsAs(string email, string password)
    {
        await _app.SignInAsync(email, password);
        _app.Tap("Documents");
    }

    /// <summary>Taps the list item whose line shows text.</summary>
    private void OpenItem(string text)
    {
        // Only indented lines that start with "N. " count as list items.
        var lines = _app.Screen().Split(Environment.NewLine).Where(l => System.Text.RegularExpressions.Regex.IsMatch(l, @"^\s+\d+\. ")).ToList();
        // When nothing matches, it throws with the whole screen, so the failure shows what was
        // displayed.
        var line = lines.FirstOrDefault(l => l.Contains(text)) ?? throw new InvalidOperationException($"No item shows '{text}':{Environment.NewLine}{_app.Screen()}");
        // The number before the first dot is the item's position, which is passed to Item.
        _app.Item(int.Parse(line.Trim().Split('.')[0]));
    }

    private byte[] StoredBytes(string fileName) =>
        Convert.FromBase64String((string)_app.Store.Table("documentfiles").First(f => (string)f["Description"] == fileName)["Content"]);
}
