/*
 * Drives the signed-in app through its photo galleries, calendar tab and FAQ page, and checks the
 * text dump that Screen returns, or the page's view model where the dump can't show it. Two owners
 * from different associations sign in, so a gallery or event seen by one and not the other shows
 * the data is kept per association. All tests share one app through the "app" collection, which
 * xUnit runs one test at a time, so any global change must be undone before a test ends.
 */
using SelviRo.Host.Devices;
using SelviRo.Photos.ViewModels;
using Xunit;

namespace SelviRo.Tests.PhotosCalendar;

/// <summary>Photo galleries, the calendar tab and the FAQs, worked on the phone's screen.</summary>
[Collection("app")]
public class PhotosCalendarTests
{
    private readonly AppFixture _app;

    public PhotosCalendarTests(AppFixture app)
    {
        _app = app;
    }

    /// <summary>
    /// Label of the month that is offset months away, formatted with the current culture. Today
    /// first moves to the 1st of its month: on the 20th, AddDays(1 - 20) goes back 19 days.
    /// AddMonths then counts from that first day.
    /// </summary>
    private static string Month(int offset) => DateTime.Today.AddDays(1 - DateTime.Today.Day).AddMonths(offset).ToString("MMMM yyyy");

    /// <summary>
    /// Menu entries sit behind the Menu tab, so the tab is tapped before the entry.
    /// </summary>
    private async Task OpenFromMenu(string email, string password, string entry)
    {
        await _app.SignInAsync(email, password);
        _app.Tap("Menu");
        _app.Tap(entry);
    }

    [Fact]
    public async Task Photos_lists_the_association_galleries_in_the_picker()
    {
        await OpenFromMenu("jane.owner@example.com", "Maple#2026", "Photos");

        var screen = _app.Screen();
        Assert.Contains("[PhotosPage]", screen);
        // The picker lists this association's galleries in this order. The next line checks that
        // the other association's gallery is absent.
        Assert.Contains("Select a gallery: [] of Summer Picnic | Pool Renovation | Winter Lights", screen);
        Assert.DoesNotContain("Lobby Makeover", screen);
    }

    [Fact]
    public async Task Choosing_a_gallery_shows_its_photos_and_downloads_the_one_shown()
    {
        await OpenFromMenu("jane.owner@example.com", "Maple#2026", "Photos");

        _app.Pick("Select a gallery", "Summer Picnic");
        var screen = _app.Screen();
        Assert.Contains("[Summer Picnic]", screen);
        Assert.Contains("(1 of 3)", screen);
        Assert.Contains("picnic-lawn.png", screen);
        // The view model holds the bytes of every photo in the gallery, not only the one on
        // screen.
        Assert.All(_app.ViewModel<PhotosViewModel>().Photos, photo => Assert.NotEmpty(photo.PhotoSourceByteArray));

        // Deleting the file first means the Exists check can only pass if this tap wrote it.
        File.Delete(Path.Combine(DownloadService.Folder, "picnic-lawn.png"));
        _app.Tap("Download");
        Assert.Contains("picnic-lawn.png was saved.", _app.Screen());
        Assert.True(File.Exists(Path.Combine(DownloadService.Folder, "picnic-lawn.png")));
    }

    [Fact]
    public async Task A_gallery_without_photos_hides_download_and_share()
    {
        await OpenFromMenu("jane.owner@example.com", "Maple#2026", "Photos");

        _app.Pick("Select a gallery", "Winter Lights");

        var screen = _app.Screen();
        // Angle brackets mark a button in the dump, so this checks that the Download button is
        // gone.
        Assert.DoesNotContain("<Download>", screen);
        Assert.Contains("There are no photos in this gallery.", screen);
    }

    [Fact]
    public async Task Tapping_a_photo_opens_it_with_its_caption()
    {
        // The other owner signs in here, because the Lobby Makeover gallery belongs to that
        // owner's association.
        await OpenFromMenu("carol.condo@example.com", "Cedar#2026", "Photos");
        _app.Pick("Select a gallery", "Lobby Makeover");

        _app.Item(1);

        var screen = _app.Screen();
        Assert.Contains("[PhotoPage]", screen);
        Assert.Contains("The new front desk", screen);
        Assert.Contains("lobby-desk.png", screen);
    }

    [Fact]
    public async Task Calendar_tab_shows_the_month_and_moves_between_months()
    {
        await _app.SignInAsync("jane.owner@example.com", "Maple#2026");
        _app.Tap("Calendar");

        var screen = _app.Screen();
        // Each event asserted below is seeded in only one of this month and next month.
        Assert.Contains(Month(0), screen);
        Assert.Contains("Food truck night", screen);
        Assert.DoesNotContain("Community garage sale", screen);

        _app.Tap("Next");
        screen = _app.Screen();
        Assert.Contains(Month(1), screen);
        Assert.Contains("Community garage sale", screen);
        Assert.DoesNotContain("Food truck night", screen);

        // Two steps back from next month reach the month before the current one.
        _app.Tap("Previous");
        _app.Tap("Previous");
        Assert.Contains("Gutter cleaning", _app.Screen());
    }

    [Fact]
    public async Task The_category_filter_keeps_that_category_and_says_when_none_are_left()
    {
        await _app.SignInAsync("jane.owner@example.com", "Maple#2026");
        _app.Tap("Calendar");

        _app.Pick("All Categories", "Maintenance");
        var screen = _app.Screen();
        Assert.Contains("Street sweeping", screen);
        Assert.DoesNotContain("Food truck night", screen);

        // One month back, Social Events matches nothing, so the empty message shows instead of a
        // blank list.
        _app.Tap("Previous");
        _app.Pick("All Categories", "Social Events");
        Assert.Contains("No events found.", _app.Screen());
    }

    [Fact]
    public async Task Tapping_an_event_shows_its_details()
    {
        await _app.SignInAsync("carol.condo@example.com", "Cedar#2026");
        _app.Tap("Calendar");
        _app.Tap("Next");

        _app.Item(1);

        var screen = _app.Screen();
        Assert.Contains("[EventDetailsPage]", screen);
        Assert.Contains("Fire alarm test", screen);
        Assert.Contains("All floors", screen);
        // The event falls on the 6th of next month: the 1st of this month, plus one month, plus
        // five days.
        var day = DateTime.Today.AddDays(1 - DateTime.Today.Day).AddMonths(1).AddDays(5);
        Assert.Contains($"{day:MM/dd/yyyy} 08:00 AM - 10:00 AM", screen);
    }

    [Fact]
    public async Task On_a_phone_set_to_german_the_month_lists_its_events_and_an_event_shows_its_own_date()
    {
        await _app.SignInAsync("carol.condo@example.com", "Cedar#2026");
        // The culture is read through Run before it is switched, so the finally block can restore
        // it for the tests that follow in the shared collection.
        var german = System.Globalization.CultureInfo.GetCultureInfo("de-DE");
        var culture = _app.Run(() => System.Globalization.CultureInfo.CurrentCulture);
        _app.Run(() => System.Globalization.CultureInfo.CurrentCulture = german);
        try
        {
            _app.Tap("Calendar");
            _app.Tap("Next");
            _app.Item(1);

            var screen = _app.Screen();
            Assert.Contains("Fire alarm test", screen);
            var day = DateTime.Today.AddDays(1 - DateTime.Today.Day).AddMonths(1).AddDays(5);
            // In a custom format "/" stands for the culture's date separator, so under de-DE the
            // expected date uses dots. The time text stays in the AM/PM form.
            Assert.Contains($"{day.ToString("MM/dd/yyyy", german)} 08:00 AM - 10:00 AM", screen);
        }
        finally
        {
            _app.Run(() => System.Globalization.CultureInfo.CurrentCulture = culture);
        }
    }

    [Fact]
    public async Task Faqs_list_the_questions_by_category_and_search_questions_and_answers()
    {
        await OpenFromMenu("jane.owner@example.com", "Maple#2026", "FAQs");

        var screen = _app.Screen();
        Assert.Contains("== Dues and Payments ==", screen);
        Assert.Contains("What are the pool hours?", screen);

        // The search matches answer text too, since the phrase is not in the question shown. Only
        // that question's category is left, so the dues header disappears.
        _app.Type("Search questions", "color samples");
        screen = _app.Screen();
        Assert.Contains("Do I need approval to paint my house?", screen);
        Assert.DoesNotContain("== Dues and Payments ==", screen);

        // Search is emptied first so that only the category filter decides what is listed.
        _app.Type("Search questions", "");
        _app.Pick("All Categories", "Amenities");
        screen = _app.Screen();
        Assert.Contains("How do I reserve the clubhouse?", screen);
        Assert.DoesNotContain("When are dues due?", screen);

        // Clear drops the category filter and brings back the dues question.
        _app.Tap("Clear");
        Assert.Contains("When are dues due?", _app.Screen());
    }

    [Fact]
    public async Task Tapping_a_question_shows_its_answer_in_place()
    {
        await OpenFromMenu("carol.condo@example.com", "Cedar#2026", "FAQs");
        // Answers stay hidden until their question is tapped.
        Assert.DoesNotContain("Quiet hours are 10 PM", _app.Screen());

        _app.Tap("What are the quiet hours?");

        Assert.Contains("Quiet hours are 10 PM to 7 AM every day.", _app.Screen());
    }
}
