using SelviRo.Host.Devices;
using Xunit;

namespace SelviRo.Tests.Dashboard;

/// <summary>The Documents tab (and, once it joins the build, the Dashboard tab) as the phone shows them.</summary>
[Collection("app")]
public class DashboardTests
{
    private readonly AppFixture _app;

    public DashboardTests(AppFixture app)
    {
        _app = app;
    }

    [Fact]
    public async Task Documents_tab_lists_the_associations_top_level_folders_by_name_then_its_files()
    {
        await OpenDocumentsAs("carol.condo@example.com", "Cedar#2026");

        var screen = _app.Screen();
        Assert.Contains("[DocumentsPage]", screen);
        Assert.True(screen.IndexOf("Building Notices") < screen.IndexOf("Condominium Declaration"));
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
        Assert.Contains("=== <- Amendments [DocumentDetailsPage]", screen);
        Assert.Contains("First Amendment (Parking).pdf | Upload Date | 01/20/2025", screen);
    }

    [Fact]
    public async Task An_image_opens_on_the_attachment_page_and_downloads_the_servers_bytes()
    {
        await OpenDocumentsAs("jane.owner@example.com", "Maple#2026");
        OpenItem("Community Photos");
        var target = Path.Combine(DownloadService.Folder, "Pool Opening 2025.png");
        File.Delete(target);

        OpenItem("Pool Opening 2025.png");
        Assert.Contains("[AttachmentPage]", _app.Screen());
        _app.Tap("Download");

        Assert.Contains("Pool Opening 2025.png was saved.", _app.Screen());
        Assert.Equal(StoredBytes("Pool Opening 2025.png"), File.ReadAllBytes(target));
        _app.Answer("Close");
    }

    [Fact]
    public async Task A_pdf_at_the_top_level_opens_in_the_launcher_with_the_servers_bytes()
    {
        await OpenDocumentsAs("jane.owner@example.com", "Maple#2026");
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
        Assert.DoesNotContain("Board Only", _app.Screen());

        await OpenDocumentsAs("bob.board@example.com", "Board#2026");
        OpenItem("Board Only");

        Assert.Contains("Reserve Study 2025.pdf", _app.Screen());
    }

    private async Task OpenDocumentsAs(string email, string password)
    {
        await _app.SignInAsync(email, password);
        _app.Tap("Documents");
    }

    /// <summary>Taps the list item whose line shows text.</summary>
    private void OpenItem(string text)
    {
        var lines = _app.Screen().Split(Environment.NewLine).Where(l => System.Text.RegularExpressions.Regex.IsMatch(l, @"^\s+\d+\. ")).ToList();
        var line = lines.FirstOrDefault(l => l.Contains(text)) ?? throw new InvalidOperationException($"No item shows '{text}':{Environment.NewLine}{_app.Screen()}");
        _app.Item(int.Parse(line.Trim().Split('.')[0]));
    }

    private byte[] StoredBytes(string fileName) =>
        Convert.FromBase64String((string)_app.Store.Table("documentfiles").First(f => (string)f["Description"] == fileName)["Content"]);
}
