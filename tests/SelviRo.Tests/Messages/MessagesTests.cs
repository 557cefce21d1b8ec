/*
 * These tests drive the app through the shared "app" fixture the way a resident would: tapping,
 * typing, answering dialogs and reading the rendered screen text. They then check that text, the
 * badge count and the fixture's in-memory server tables. Every test starts with SignInAsync.
 * OpenMenu and OpenItem navigate by the text on screen. Ask and Fee-style calls reach view models
 * and services on the app's thread through Run or the container. Printed captures console output,
 * which is where a browser launch shows up. SignInAgainAsync carries messages sent by one user
 * over the sign-in of another.
 */
using System.Text.RegularExpressions;
using Badge.Plugin;
using Newtonsoft.Json.Linq;
using SelviRo.AIBot.ViewModels;
using SelviRo.Core.Exceptions;
using SelviRo.Core.Services;
using SelviRo.MessageCenter.Models;
using SelviRo.MessageCenter.Services;
using SelviRo.News.ViewModels;
using Xamarin.Forms;
using Xunit;

namespace SelviRo.Tests.Messages;

/// <summary>The message center, the AI assistant, the news and HOAst, as a resident uses them.</summary>
[Collection("app")]
public class MessagesTests
{
    private const string Jane = "jane.owner@example.com";
    private const string JanePassword = "Maple#2026";
    /// <summary>
    /// Shared fixture from the "app" collection, so these tests run one at a time against the same
    /// app and server store.
    /// </summary>
    private readonly AppFixture _app;

    public MessagesTests(AppFixture app)
    {
        _app = app;
    }

    [Fact]
    public async Task The_message_center_lists_inbox_and_sent_messages_refreshes_and_badges_the_unread_count()
    {
        await _app.SignInAsync(Jane, JanePassword);

        OpenMenu("Message Center");

        // Only inbox messages addressed to Jane are listed, so a message addressed elsewhere must
        // be absent.
        var inbox = _app.Screen();
        Assert.Contains("New pool gate code", inbox);
        Assert.Contains("Annual meeting agenda", inbox);
        Assert.DoesNotContain("Elevator maintenance", inbox);
        // Of the listed inbox messages, one is unread, so the badge shows 1.
        Assert.Equal(1, CrossBadge.Current.Count);
        _app.Tap("Sent");
        Assert.Contains("Broken sprinkler head", _app.Screen());

        // Adds a message addressed to Jane's login (101) with an empty ReadBy list, so it is
        // unread. "MessageID" names the key field the store fills in.
        _app.Store.Add("messages", JObject.FromObject(new
        {
            AssociationID = 1, NoteID = 5100, FromWebLoginID = (int?)null, FromName = "Maple Grove Homeowners Association Management",
            ToWebLoginID = 101, ToName = "Jane Owner", PropertyID = 1001, Subject = "Gutter cleaning", Message = "Gutters are cleaned on Monday.",
            Created = DateTime.Now, ReadBy = new int[0]
        }), "MessageID");
        // Switching back to the Inbox before refreshing makes the refresh reload the list being
        // asserted on.
        _app.Tap("Inbox");
        _app.Phone.Commands.Refresh();

        Assert.Contains("Gutter cleaning", _app.Screen());
        // The refresh also updates the badge: the earlier unread message plus this one gives 2.
        Assert.Equal(2, CrossBadge.Current.Count);
    }

    [Fact]
    public async Task A_message_opens_with_its_image_in_the_viewer_and_a_document_in_the_launcher_and_is_then_read()
    {
        await _app.SignInAsync(Jane, JanePassword);
        OpenMenu("Message Center");

        // Item 1 of the inbox is the pool gate message, which is unread until opened.
        _app.Item(1);
        Assert.Contains("the pool gate code changes on December 15", _app.Screen());
        _app.Tap("Attachments");
        _app.Item(1);

        var viewer = _app.Screen();
        Assert.Contains("[AttachmentViewerPage]", viewer);
        Assert.Contains("pool-gate-notice.png", viewer);
        // An image attachment is loaded from a stream into the viewer page rather than handed to
        // an external app.
        Assert.Contains("image: StreamImageSource", viewer);
        // Opening the first message marked it read, so the server reports no unread inbox
        // messages.
        Assert.Equal(0, (await Messages().GetMessageCount()).InboxCount);

        // The first Back leaves the viewer and the second leaves the message, returning to the
        // inbox list.
        _app.Back();
        _app.Back();
        OpenItem("Annual meeting agenda");
        _app.Tap("Attachments");
        _app.Item(1);
        // Not an image: written to a file the launcher opens, the message stays on screen.
        Assert.Contains("[MessageDetailsPage]", _app.Screen());
        // The bytes written to temp.txt must equal the Base64 content the server stored for that
        // attachment.
        var stored = _app.Store.Table("messageattachments").Single(a => (string)a["FileName"] == "annual-meeting-agenda.txt");
        Assert.Equal(Convert.FromBase64String((string)stored["Base64"]), File.ReadAllBytes(Path.Combine(Xamarin.Essentials.FileSystem.AppDataDirectory, "temp.txt")));
    }

    [Fact]
    public async Task A_new_message_with_a_photo_is_stored_and_shows_in_the_sent_list_and_the_board_members_inbox()
    {
        var photo = Path.Combine(Path.GetTempPath(), "selviro-leak.png");
        // Writes the bytes of the embedded string to a temp file, which the gallery answer below
        // selects as the photo.
        File.WriteAllBytes(photo, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGNgYGAAAAAEAAH2FzhVAAAAAElFTkSuQmCC"));
        await _app.SignInAsync(Jane, JanePassword);
        OpenMenu("Message Center");

        _app.Tap("New Message");
        _app.Type("Subject", "Water leak at the mailbox");
        _app.Type("Message", "Hi");
        // A two-letter body is too short, so Send stays disabled until the longer text is typed.
        Assert.Contains("<Send> (disabled)", _app.Screen());
        _app.Type("Message", "Water is leaking beside the mailboxes. Photo attached.");
        _app.Tap("Add Attachment");
        // The first answer picks the gallery as the source and the second gives the file path it
        // returns.
        _app.Answer("Gallery");
        _app.Answer(photo);
        _app.Tap("Send");
        _app.Answer("OK");
        _app.Tap("Sent");

        Assert.Contains("Water leak at the mailbox", _app.Screen());
        var sent = _app.Store.Table("messages").Single(m => (string)m["Subject"] == "Water leak at the mailbox");
        // A new message has no recipient login, unlike a reply, and it reaches the board member's
        // inbox below.
        Assert.Null((int?)sent["ToWebLoginID"]);
        // Exactly one attachment row points at the new message's id.
        Assert.Single(_app.Store.Table("messageattachments"), a => (int)a["MessageID"] == (int)sent["MessageID"]);

        // Bob's sign-in keeps the messages and attachments Jane just created (see
        // SignInAgainAsync).
        await SignInAgainAsync("bob.board@example.com", "Board#2026");
        OpenMenu("Message Center");
        Assert.Contains("Water leak at the mailbox", _app.Screen());
    }

    [Fact]
    public async Task A_reply_goes_back_to_the_sender_and_shows_in_the_sent_list()
    {
        await _app.SignInAsync(Jane, JanePassword);
        OpenMenu("Message Center");
        _app.Item(1);

        _app.Tap("Reply");
        _app.Type("Message", "Thank you, I got the new code.");
        _app.Tap("Send");
        _app.Answer("OK");
        _app.Back();
        _app.Tap("Sent");

        Assert.Contains("New pool gate code", _app.Screen());
        // A reply records the id of the message it answers as the string "1", and goes to that
        // message's sender by name.
        var reply = _app.Store.Table("messages").Single(m => (string)m["OriginalMessageId"] == "1");
        Assert.Equal("Thank you, I got the new code.", (string)reply["Message"]);
        Assert.Equal("Maple Grove Homeowners Association Management", (string)reply["ToName"]);
    }

    [Fact]
    public async Task The_background_sync_puts_the_unread_count_on_the_badge()
    {
        await _app.SignInAsync("bob.board@example.com", "Board#2026");
        // The sync service is taken from the app's container so the badge job runs as the app
        // would run it, outside any page.
        var sync = (BackGroundSync)_app.App.Container.Resolve(typeof(BackGroundSync));

        await sync.AppBadgeMessageCountThread();
        // Settle lets the work the job started finish before the badge is read.
        await _app.Settle();

        Assert.Equal(1, CrossBadge.Current.Count);
    }

    [Fact]
    public async Task The_assistant_answers_from_the_associations_own_data_and_ends_its_session()
    {
        await _app.SignInAsync(Jane, JanePassword);
        OpenMenu("Ask the AI");
        // Opening the assistant creates exactly one server session.
        Assert.Single(_app.Store.Table("aisessions"));

        Ask("What day is trash picked up?");

        Assert.Contains("Tuesday mornings", _app.Screen());
        _app.Back();
        await _app.Settle();
        // Leaving the page ends the session, and after Settle the session table is empty again.
        Assert.Empty(_app.Store.Table("aisessions"));
    }

    [Fact]
    public async Task The_news_lists_the_running_messages_of_the_association_and_searches_them()
    {
        await _app.SignInAsync(Jane, JanePassword);

        OpenMenu("News");

        var news = _app.Screen();
        Assert.Contains("Holiday lights contest", news);
        Assert.Contains("Trash pickup moves to Tuesday", news);
        // These titles must not appear, because the list holds only the running news of the
        // association.
        Assert.DoesNotContain("Summer pool schedule", news);
        Assert.DoesNotContain("Fire alarm test", news);
        // The search filters the loaded list as text is typed: "trash" keeps the trash pickup item
        // and drops the holiday item.
        _app.Type("Search News", "trash");
        news = _app.Screen();
        Assert.Contains("Trash pickup moves to Tuesday", news);
        Assert.DoesNotContain("Holiday lights contest", news);
    }

    [Fact]
    public async Task News_given_as_a_link_shows_the_page_fetched_from_it()
    {
        await _app.SignInAsync(Jane, JanePassword);
        OpenMenu("News");

        OpenItem("Clubhouse renovation update");

        var html = ((HtmlWebViewSource)_app.ViewModel<NewsDetailsViewModel>().ViewSource).Html;
        // News given as a link shows the fetched page as is: the HTML starts with that page's own
        // doctype and title.
        Assert.StartsWith("<!DOCTYPE html><html><head><title>Clubhouse renovation</title>", html);
        Assert.Contains("reopens for reservations on February 1", html);
    }

    [Fact]
    public async Task The_HOAst_page_shows_the_configured_texts_and_opens_the_voting_address()
    {
        await _app.SignInAsync(Jane, JanePassword);
        OpenMenu("HOAst");
        Assert.Contains("election is open", _app.Screen());

        // The tap opens the browser, which the app reports by writing "[browser] <address>" to the
        // console.
        var opened = Printed(() => _app.Tap("Vote online"));

        Assert.Contains("[browser] https://vote.example.org/mgha/ballot", opened);
    }

    [Fact]
    public async Task The_server_refuses_a_message_body_that_is_too_short_and_the_service_reports_it()
    {
        await _app.SignInAsync(Jane, JanePassword);
        var messages = Messages();

        // "Hi" is refused and "Hello there" accepted. GetIfRequestWasSuccessful tells the two
        // apart from the returned DTOs.
        var refused = await messages.SendMessage(new SendMessageDto { Subject = "Hello", Message = "Hi" });
        var accepted = await messages.SendMessage(new SendMessageDto { Subject = "Hello", Message = "Hello there" });

        Assert.False(messages.GetIfRequestWasSuccessful(refused));
        Assert.True(messages.GetIfRequestWasSuccessful(accepted));
        // An accepted message comes back with a numeric NoteID.
        Assert.True(int.TryParse(accepted.NoteID, out _));
    }

    [Fact]
    public async Task A_news_search_matches_the_dates_only_of_news_that_show_them_and_fragments_are_wrapped_as_a_page()
    {
        await _app.SignInAsync(Jane, JanePassword);
        OpenMenu("News");

        // Dates are searchable only for news that displays them. The trash pickup news shows no
        // end date, so it drops out.
        _app.Type("Search News", "End Date: 12/31/2030");
        var news = _app.Screen();
        Assert.Contains("Holiday lights contest", news);
        Assert.DoesNotContain("Trash pickup moves to Tuesday", news);
        OpenItem("Holiday lights contest");

        var html = ((HtmlWebViewSource)_app.ViewModel<NewsDetailsViewModel>().ViewSource).Html;
        // A fragment of HTML is wrapped in a full page with a viewport meta tag, unlike fetched
        // pages.
        Assert.StartsWith("<!DOCTYPE html><html><head><meta name='viewport'", html);
        Assert.Contains("<b>holiday lights contest</b>", html);
    }

    /// <summary>
    /// Resolved afresh from the app's container on each call.
    /// </summary>
    private IMessageCenterService Messages() => (IMessageCenterService)_app.App.Container.Resolve(typeof(IMessageCenterService));

    /// <summary>Opens the Menu tab and taps its entry with this title.</summary>
    private void OpenMenu(string title)
    {
        _app.Tap("Menu");
        _app.Tap(title);
    }

    /// <summary>Taps the list item whose line starts with (or, for the menu, is) this text.</summary>
    private void OpenItem(string text)
    {
        // Matches lines of the form "<n>. <text>" and takes the first whose text contains the
        // argument. For example, "  2. Annual meeting agenda" yields item 2. Throws if no line
        // matches.
        var line = _app.Screen().Split('\n').Select(l => Regex.Match(l, @"^\s*(\d+)\. (.*)$")).First(m => m.Success && m.Groups[2].Value.Contains(text));
        _app.Item(int.Parse(line.Groups[1].Value));
    }

    private void Ask(string question)
    {
        var chat = _app.ViewModel<AIBotViewModel>();
        // Setting Input and executing the command run on the app's thread through Run, as the
        // bound UI would.
        _app.Run(() =>
        {
            chat.Input = question;
            chat.SendMessageCommand.Execute(null);
        });
    }

    private async Task SignInAgainAsync(string email, string password)
    {
        // The tables are copied before signing in because signing in can replace the seed data,
        // losing what the first user created.
        var messages = _app.Store.Table("messages").ToList();
        var attachments = _app.Store.Table("messageattachments").ToList();
        await _app.SignInAsync(email, password);
        // Holding Store.Sync makes the clear and refill of both tables one step for any code that
        // locks the same object.
        lock (_app.Store.Sync)
        {
            _app.Store.Table("messages").Clear();
            _app.Store.Table("messages").AddRange(messages);
            _app.Store.Table("messageattachments").Clear();
            _app.Store.Table("messageattachments").AddRange(attachments);
        }
    }

    /// <summary>
    /// Runs the action with Console.Out redirected and returns what it printed.
    /// </summary>
    private static string Printed(Action action)
    {
        var console = Console.Out;
        var printed = new StringWriter();
        Console.SetOut(printed);
        try
        {
            action();
        }
        finally
        {
            // Restored in finally so a failing action does not leave later tests writing to this
            // StringWriter.
            Console.SetOut(console);
        }
        return printed.ToString();
    }
}
