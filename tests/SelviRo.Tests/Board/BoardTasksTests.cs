/*
 * Drives the board's task and action-item screens as a board member and checks the screen text,
 * the store's tables and the files saved to disk. Bytes decodes a stored attachment, and Photo
 * writes those bytes to a temporary png that a test picks from the gallery, so a new attachment
 * can be compared byte for byte after submit. Download taps Download and returns the one file that
 * appeared in DownloadService.Folder, so a test can compare what the app saved with what the store
 * holds. The last test signs in as an owner who is not on the board and checks the menu.
 */
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using SelviRo.BoardOverview.Services.Tasks;
using SelviRo.BoardOverview.ViewModels.ActionItems;
using SelviRo.Core.Exceptions;
using SelviRo.Host.Devices;
using Xunit;

namespace SelviRo.Tests.Board;

/// <summary>The board's tasks and action items, for a board member (Bob) of Maple Grove.</summary>
[Collection("app")]
public class BoardTasksTests
{
    /// <summary>
    /// The app under test, passed in by xUnit through the constructor.
    /// </summary>
    private readonly AppFixture _app;

    public BoardTasksTests(AppFixture app)
    {
        _app = app;
    }

    /// <summary>
    /// Signs in with fixed board credentials, opens the side menu and taps the named entry.
    /// </summary>
    private async Task OpenAsBob(string menuItem)
    {
        await _app.SignInAsync("bob.board@example.com", "Board#2026");
        _app.Tap("Menu");
        _app.Tap(menuItem);
    }

    /// <summary>The messages of the pool gate task (the first of the Maintenance category).</summary>
    private async Task OpenPoolGateMessages()
    {
        await OpenAsBob("Board Tasks");
        // The task list shows one category at a time, so Maintenance is picked before Item(1)
        // opens that category's first task's messages.
        _app.Pick("Category", "Maintenance");
        _app.Item(1);
    }

    private static string Photo(byte[] bytes)
    {
        // Each call writes a new temp file. The "N" Guid format gives 32 hex digits with no
        // hyphens, so paths do not collide, and the caller deletes its file at the end.
        var path = Path.Combine(Path.GetTempPath(), "board-test-" + Guid.NewGuid().ToString("N") + ".png");
        File.WriteAllBytes(path, bytes);
        return path;
    }

    private byte[] Bytes(string table, string fileName) =>
        Convert.FromBase64String((string)_app.Store.Table(table).Single(a => (string)a["FileName"] == fileName)["Base64"]);

    private byte[] Download()
    {
        // The folder is listed before the tap so that Except leaves only files this download
        // created. Single then fails if none or more than one appeared.
        var before = System.IO.Directory.GetFiles(DownloadService.Folder);
        _app.Tap("Download");
        // Dismisses the dialog shown after the download before the file is read.
        _app.Answer("Close");
        return File.ReadAllBytes(System.IO.Directory.GetFiles(DownloadService.Folder).Except(before).Single());
    }

    /// <summary>
    /// The list opens on the first category. Picking Maintenance swaps in that category's tasks
    /// with total and unread message counts, and another association's tasks never appear.
    /// </summary>
    [Fact]
    public async Task The_task_list_shows_one_category_at_a_time_with_its_message_counts()
    {
        await OpenAsBob("Board Tasks");

        var first = _app.Screen();
        Assert.Contains("[BoardOverviewTasksPage]", first);
        Assert.Contains(": [Architectural] of Architectural | Collections | Maintenance", first);
        Assert.Contains("1. Task | Decide on the fence colour appeal | Due Date | 01/08/2027", first);
        Assert.DoesNotContain("pool gate", first);

        _app.Pick("Category", "Maintenance");

        var maintenance = _app.Screen();
        Assert.Contains("1. Task | Replace the pool gate latch | Due Date | 12/01/2026 | Total Msg | 3 | Unread Msg | 2", maintenance);
        Assert.Contains("2. Task | Approve the landscaping contract renewal | Due Date | 01/20/2027 | Total Msg | 1 | Unread Msg | 1", maintenance);
        Assert.DoesNotContain("fence colour", maintenance);
        // The other association's tasks are not Bob's.
        Assert.DoesNotContain("elevator", maintenance);
    }

    /// <summary>
    /// A task's messages are listed newest first, and long ones are cut to a prefix ending in
    /// "...". After the list opens, every message of task 1 has 102 in its ReadBy array.
    /// </summary>
    [Fact]
    public async Task A_tasks_messages_show_newest_first_and_count_as_read()
    {
        await OpenPoolGateMessages();

        var screen = _app.Screen();
        Assert.Contains("[BoardOverviewTaskMessagesPage]", screen);
        Assert.Contains("1. Date | 11/23/2026 09:00:00 AM | By | Bob Board | Subject | Re: Latch quote", screen);
        Assert.Contains("2. Date | 11/22/2026 02:05:00 PM | By | Pat Manager | Subject | Photo of the gate | Message | Photo of the broken latch attached. | Attachment | <pool-gate-latch.png>", screen);
        Assert.Contains("3. Date | 11/20/2026 10:15:00 AM | By | Pat Manager | Subject | Latch quote | Message | The vendor quoted $240 for a self-closing lat...", screen);
        // Assert.All checks each message of BoardTaskId 1 in the store, not only those on the
        // screen.
        Assert.All(_app.Store.Table("board-tasks-messages").Where(m => (int)m["BoardTaskId"] == 1),
            m => Assert.Contains(102, ((JArray)m["ReadBy"]).Select(t => (int)t)));
    }

    /// <summary>
    /// Item 3 opens the full text that the list cut short. Back on the list, the attachment link
    /// opens the in-app page, and the downloaded file equals the stored bytes.
    /// </summary>
    [Fact]
    public async Task A_message_opens_in_full_and_its_attachment_shows_the_servers_file()
    {
        await OpenPoolGateMessages();

        _app.Item(3);
        var message = _app.Screen();
        Assert.Contains("[BoardOverviewTaskMessagePage]", message);
        Assert.Contains("The vendor quoted $240 for a self-closing latch.", message);
        Assert.Contains("Installation can happen next week.", message);

        _app.Back();
        _app.Tap("pool-gate-latch.png");
        Assert.Contains("pool-gate-latch.png [AttachmentPage]", _app.Screen());
        Assert.Equal(Bytes("board-tasks-attachments", "pool-gate-latch.png"), Download());
    }

    /// <summary>
    /// Submit stays disabled with an empty subject even when the message has text. With a subject,
    /// Attention "Manager" is stored as 1 together with the sender's first name. The attachment row
    /// is linked by BoardTaskMsgId and holds the picked photo's bytes.
    /// </summary>
    [Fact]
    public async Task A_new_message_waits_for_its_subject_and_is_stored_with_its_attachment()
    {
        var bytes = Bytes("board-tasks-attachments", "pool-gate-latch.png");
        var photo = Photo(bytes);
        await OpenPoolGateMessages();
        _app.Tap("New Message");

        _app.Type("Subject", "");
        _app.Type("Message", "Latch installed? Please confirm the date.");
        Assert.Contains("<Submit> (disabled)", _app.Screen());

        _app.Type("Subject", "Installation date");
        _app.Pick("Attention", "Manager");
        _app.Tap("Add Attachment");
        _app.Answer("Gallery");
        _app.Answer(photo);
        _app.Tap("Submit");
        _app.Answer("OK");

        var stored = _app.Store.Table("board-tasks-messages").Last();
        Assert.Equal(1, (int)stored["BoardTaskId"]);
        Assert.Equal("Installation date", (string)stored["Subject"]);
        Assert.Equal(1, (int)stored["Attention"]);
        Assert.Equal("Bob", (string)stored["FirstName"]);
        var attachment = _app.Store.Table("board-tasks-attachments").Last();
        Assert.Equal((int)stored["BoardTaskMsgId"], (int)attachment["BoardTaskMsgId"]);
        Assert.Equal(bytes, Convert.FromBase64String((string)attachment["Base64"]));
        var screen = _app.Screen();
        Assert.Contains("[BoardOverviewTaskMessagesPage]", screen);
        // The new message comes first, dated from DateTime.Now, so the check follows the run date.
        Assert.Contains($"1. Date | {DateTime.Now:MM/dd/yyyy}", screen);
        Assert.Contains($"Subject | Installation date | Message | Latch installed? Please confirm the date. | Attachment | <{attachment["FileName"]}>", screen);
        File.Delete(photo);
    }

    /// <summary>
    /// Expanding a Collections task and tapping Violations lists only that task's property's
    /// violations, newest first, each with its status.
    /// </summary>
    [Fact]
    public async Task A_tasks_property_shows_its_own_violations()
    {
        await OpenAsBob("Board Tasks");
        _app.Pick("Category", "Collections");
        _app.Tap("more");

        _app.Tap("Violations");

        var screen = _app.Screen();
        Assert.Contains("[BoardOverviewTaskViolationsPage]", screen);
        Assert.Contains("1. Architectural | Fence repainted without approval | 02/20/2026 | Approved", screen);
        Assert.Contains("2. Landscaping | Lawn and landscaping - Grass over 8 inches | 01/14/2026 | Open", screen);
        Assert.Contains("3. Trash | Trash containers visible - Bins left at the curb | 10/03/2025 | Closed", screen);
        Assert.DoesNotContain("Boat parked", screen);
    }

    /// <summary>
    /// The same holds for a Maintenance task's property: only its own work orders are listed.
    /// </summary>
    [Fact]
    public async Task A_tasks_property_shows_its_own_work_orders()
    {
        await OpenAsBob("Board Tasks");
        _app.Pick("Category", "Maintenance");
        _app.Tap("more");

        _app.Tap("Work Orders");

        var screen = _app.Screen();
        Assert.Contains("[BoardOverviewTaskWorkOrdersPage]", screen);
        Assert.Contains("1. WO # | 5104 | Issued | 02/10/2026 | Due Date | 03/02/2026 | Description | Sprinkler head broken | Status | Scheduled", screen);
        Assert.DoesNotContain("Street light out", screen);
    }

    /// <summary>
    /// Open items show by default with their message counts; completed items and another
    /// association's items are absent, and a category pick narrows the list. Completed Actions
    /// shows no data until a From date is set and refreshed.
    /// </summary>
    [Fact]
    public async Task Action_items_show_open_ones_by_category_and_completed_ones_of_a_date_range()
    {
        await OpenAsBob("Action Items");

        var open = _app.Screen();
        Assert.Contains("[BoardOverviewPortfolioBoardActionItemsPage]", open);
        Assert.Contains("1. Park bench review | Category | Common Area | Status | Pending | Due Date | 12/05/2026 | 1 | 0", open);
        Assert.Contains("2. Clubhouse roof replacement | Category | Purchase Orders | Status | Open | Due Date | 12/31/2026 | 2 | 1", open);
        Assert.Contains("3. Driveway drainage complaint", open);
        Assert.DoesNotContain("Lobby repainting", open);
        Assert.DoesNotContain("Annual budget", open);

        _app.Pick("Category", "Homeowner");
        Assert.DoesNotContain("Park bench", _app.Screen());
        Assert.Contains("1. Driveway drainage complaint", _app.Screen());

        _app.Tap("Completed Actions");
        Assert.Contains("No data found", _app.Screen());
        _app.Date("From", new DateTime(2026, 11, 1));
        _app.Tap("refresh.png");
        var completed = _app.Screen();
        Assert.Contains("1. Fence colour appeal | Category | Homeowner | Status | Completed", completed);
        Assert.Contains("2. Annual budget approval | Category | Finance | Status | Completed", completed);
        _app.Pick("Category", "Homeowner");
        _app.Tap("refresh.png");
        // No refresh follows the Finance pick, yet the Finance item is already listed first.
        _app.Pick("Category", "Finance");
        Assert.Contains("1. Annual budget approval", _app.Screen());

        // A later From date drops the item completed before it and keeps the later one.
        _app.Date("From", new DateTime(2026, 11, 20));
        _app.Tap("refresh.png");
        Assert.DoesNotContain("Fence colour appeal", _app.Screen());
        Assert.Contains("1. Annual budget approval", _app.Screen());
    }

    /// <summary>
    /// Two refreshes run back to back inside one Run call. Regex.Matches must find the item's text
    /// exactly once, so the second load does not add to the first.
    /// </summary>
    [Fact]
    public async Task Completed_action_items_refreshed_twice_at_once_show_each_item_once()
    {
        await OpenAsBob("Action Items");
        _app.Tap("Completed Actions");
        _app.Date("From", new DateTime(2026, 11, 1));
        var actionItems = _app.ViewModel<BoardOverviewPortfolioBoardActionItemsViewModel>();

        _app.Run(() =>
        {
            actionItems.RefreshCompletedItems.Execute(null);
            actionItems.RefreshCompletedItems.Execute(null);
        });

        var completed = _app.Screen();
        Assert.Contains("2. Annual budget approval", completed);
        Assert.Single(Regex.Matches(completed, "Annual budget approval"));
    }

    /// <summary>
    /// The second action item's page shows its description, attachment list and notes. Tapping the
    /// attachment name opens the in-app page, and the download equals the stored bytes.
    /// </summary>
    [Fact]
    public async Task An_action_items_notes_list_its_attachments_which_download_the_servers_file()
    {
        await OpenAsBob("Action Items");
        _app.Item(2);

        var screen = _app.Screen();
        Assert.Contains("[BoardOverviewPortfolioBoardActionItemsUnreadMessagesPage]", screen);
        Assert.Contains("Collect three bids and approve the purchase order for the clubhouse roof.", screen);
        Assert.Contains("| Name | clubhouse-roof.png |", screen);
        Assert.Contains("By | Pat Manager | Subject | Roof photos | Message | Photos of the worn shingles. | Attachment | clubhouse-roof.png", screen);
        Assert.Contains("By | Pat Manager | Subject | Bids received", screen);

        _app.Tap("clubhouse-roof.png");
        Assert.Contains("clubhouse-roof.png [AttachmentPage]", _app.Screen());
        Assert.Equal(Bytes("board-tasks-actionitemattachments", "clubhouse-roof.png"), Download());
    }

    /// <summary>
    /// Tapping a note's subject opens that note on its own page with its date and full text.
    /// </summary>
    [Fact]
    public async Task A_note_opens_on_its_own_page()
    {
        await OpenAsBob("Action Items");
        _app.Item(2);

        _app.Tap("Bids received");

        var screen = _app.Screen();
        Assert.Contains("[PortFolioBoardTaskItemsNotePage]", screen);
        Assert.Contains("12/02/2026", screen);
        Assert.Contains("Three bids are in; the lowest is from Summit Roofing at $48,200.", screen);
    }

    /// <summary>
    /// A two-character note keeps Submit disabled. Once submitted, the row is stored under task 1
    /// with its subject and the member's last name, and the attachment is linked by
    /// PortfolioBoardTaskMsgId with the photo's bytes.
    /// </summary>
    [Fact]
    public async Task A_new_action_item_message_waits_for_three_characters_and_is_stored_with_its_attachment()
    {
        var bytes = Bytes("board-tasks-actionitemattachments", "clubhouse-roof.png");
        var photo = Photo(bytes);
        await OpenAsBob("Action Items");
        _app.Item(2);
        _app.Tap("New Message");

        _app.Type("Subject", "Bid choice");
        _app.Type("Note", "ok");
        Assert.Contains("<Submit> (disabled)", _app.Screen());

        _app.Type("Note", "Go with Summit Roofing; start after the holidays.");
        _app.Tap("Add Attachment");
        _app.Answer("Gallery");
        _app.Answer(photo);
        _app.Tap("Submit");
        _app.Answer("OK");

        var stored = _app.Store.Table("board-tasks-actionitemmessages").Last();
        Assert.Equal(1, (int)stored["PortfolioBoardTaskId"]);
        Assert.Equal("Bid choice", (string)stored["Subject"]);
        Assert.Equal("Board", (string)stored["LastName"]);
        var attachment = _app.Store.Table("board-tasks-actionitemattachments").Last();
        Assert.Equal((int)stored["PortfolioBoardTaskMsgId"], (int)attachment["PortfolioBoardTaskMsgId"]);
        Assert.Equal(bytes, Convert.FromBase64String((string)attachment["Base64"]));
        var screen = _app.Screen();
        Assert.Contains("[BoardOverviewPortfolioBoardActionItemsUnreadMessagesPage]", screen);
        Assert.Contains($"By | Bob Board | Subject | Bid choice | Message | Go with Summit Roofing; start after the holidays. | Attachment | {attachment["FileName"]}", screen);
        File.Delete(photo);
    }

    /// <summary>
    /// An owner who is not on the board sees owner entries such as Violations, but no Board Tasks,
    /// Action Items or Board Overview.
    /// </summary>
    [Fact]
    public async Task An_owner_outside_the_board_has_no_board_entries()
    {
        await _app.SignInAsync("jane.owner@example.com", "Maple#2026");
        _app.Tap("Menu");

        var menu = _app.Screen();
        Assert.Contains("Violations", menu);
        Assert.DoesNotContain("Board Tasks", menu);
        Assert.DoesNotContain("Action Items", menu);
        Assert.DoesNotContain("Board Overview", menu);
    }
}
