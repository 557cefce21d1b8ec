/*
 * Takes an owner through amenity booking: the amenity list, a day's grid of time slots, the
 * booking wizard, card payment and later cancellation. Each step is checked on the screen dump and
 * on rows of the store's "reservations" table. Tapping a free slot writes a Hold row before the
 * wizard opens. Finishing the wizard turns that row into Approved or Pending, and cancelling or
 * the timer removes it. Property 1001 belongs to the default owner and 2001 to the owner chosen by
 * carol.
 */
using Newtonsoft.Json.Linq;
using PaymentGateways;
using SelviRo.Reservation.Enums;
using SelviRo.Reservation.Models;
using SelviRo.Reservation.Services.Amenities;
using SelviRo.Reservation.ViewModels.Amenities;
using Xunit;

namespace SelviRo.Tests.Reservations;

/// <summary>
/// Amenity reservations as an owner makes them on the phone: the amenities, their calendar of time slots, the booking
/// wizard (free, paid now by card through Payabli for Maple Grove or RevoPay for Cedar Point, paid later), and the
/// owner's reservations. The server computes each day's slots from the amenity's hours and the bookings it holds; the
/// card gateway stand-in declines unless a test approves it.
/// </summary>
[Collection("app")]
public class ReservationsTests
{
    private readonly AppFixture _app;

    public ReservationsTests(AppFixture app)
    {
        _app = app;
    }

    /// <summary>
    /// When carol is true, the owner of the second association signs in; otherwise the default
    /// owner does. Both then follow the same menu path.
    /// </summary>
    private async Task OpenAsync(string menuItem, bool carol = false)
    {
        if (carol)
        {
            await _app.SignInAsync("carol.condo@example.com", "Cedar#2026");
        }
        else
        {
            await _app.SignInAsync("jane.owner@example.com", "Maple#2026");
        }
        _app.Tap("Menu");
        _app.Tap(menuItem);
    }

    /// <summary>The calendar of the amenity (row on the list) on a day, with guests picked.</summary>
    private async Task CalendarAsync(int row, DateTime day, string guests, bool carol = false)
    {
        // Guests must be chosen before a slot can be held, as the guest-count test shows.
        await OpenAsync("Amenity Reservations", carol);
        _app.Item(row);
        _app.Tap("Reserve");
        _app.Date("#1", day);
        _app.Pick("Guests", guests);
    }

    /// <summary>The wizard's first step filled in; Next shows the review step.</summary>
    private void Contact(string phone)
    {
        _app.Toggle("Same as Property");
        _app.Type("Phone", phone);
        _app.Tap("Next");
    }

    private void Accept()
    {
        // The disclosure must be scrolled to its end before the accept toggle counts. Toggling
        // first only shows a warning.
        _app.Phone.Commands.Scroll();
        _app.Toggle("I have read and accept the disclosure");
    }

    /// <summary>
    /// The table is read each time this is called, so holds the app adds or removes are seen.
    /// </summary>
    private List<JObject> Reservations(int propertyId) =>
        _app.Store.Table("reservations").Where(r => (int)r["PropertyID"] == propertyId).ToList();

    /// <summary>
    /// The newest row is the one with the highest Id, which assumes the store hands out rising Ids.
    /// First throws if the property has no rows.
    /// </summary>
    private JObject Newest(int propertyId) => Reservations(propertyId).OrderByDescending(r => (int)r["Id"]).First();

    /// <summary>
    /// The finally block puts the gateway back to declining even when the test fails. The
    /// declined-card test needs declining to be the default in the shared app.
    /// </summary>
    private static async Task Approving(Func<Task> test)
    {
        PaymentGateway.Approve();
        try
        {
            await test();
        }
        finally
        {
            PaymentGateway.Decline();
        }
    }

    [Fact]
    public async Task The_amenity_list_shows_the_associations_amenities_and_searches_them()
    {
        await OpenAsync("Amenity Reservations");

        var screen = _app.Screen();
        Assert.Contains("[AmenitiesPage]", screen);
        // Rows are numbered from 1. Party Room is the other association's amenity.
        Assert.Contains("1. Clubhouse | 100 Maple Ave | Austin, TX 78704 | 5125550100", screen);
        Assert.Contains("3. Tennis Courts", screen);
        Assert.DoesNotContain("Party Room", screen);

        // The search also matches the description, since "kitchen" is not in the name Clubhouse.
        _app.Type("Search Name and Description", "kitchen");
        screen = _app.Screen();
        Assert.Contains("1. Clubhouse", screen);
        Assert.DoesNotContain("Tennis Courts", screen);
    }

    [Fact]
    public async Task The_details_show_the_amenity_with_its_photos_from_the_gallery_and_lead_to_its_calendar()
    {
        await OpenAsync("Amenity Reservations");
        _app.Item(2);

        var screen = _app.Screen();
        Assert.Contains("[AmenityDetailsPage]", screen);
        Assert.Contains("Heated outdoor pool", screen);
        Assert.Contains("(1 of 2)", screen);
        Assert.All(_app.ViewModel<AmenityDetailsViewModel>().ImageSources, photo => Assert.NotNull(photo.PhotoSource));

        _app.Tap("Reserve");
        Assert.Contains("Reserve - Community Pool [AmenityCalendarPage]", _app.Screen());
    }

    [Fact]
    public async Task The_calendar_shows_the_slots_the_bookings_take_and_holds_a_free_one()
    {
        var tomorrow = DateTime.Today.AddDays(1);
        // Row 3 is Tennis Courts. Its day is cut into 30-minute slots from 7:00 AM, and row n
        // starts 30 × (n - 1) minutes later. So row 21 is 5:00 PM and row 24 is 6:30 PM.
        await CalendarAsync(3, tomorrow, "2");

        var screen = _app.Screen();
        Assert.Contains("Max Time: 1H:30M", screen);
        Assert.Contains("1. 7:00 AM | <Reserve>", screen);
        // A taken slot shows the booker's name instead of a Reserve button. The trailing newline
        // stops this from matching a longer line.
        Assert.Contains("21. 5:00 PM - Bob Board\n", screen);
        Assert.Contains("24. 6:30 PM | <Reserve>", screen);

        // Bob's court is taken; on the other court the slot is free there only.
        _app.Pick("Space", "Court 2");
        // With Court 2 picked, the same row is free. Items is zero-based, so Items[20] is row 21.
        Assert.Contains("21. 5:00 PM | <Reserve>", _app.Screen());
        Assert.Equal(Availability.SpaceAvailable, _app.ViewModel<AmenityCalendarViewModel>().Items[20].Availability);

        // Row 3 is 8:00 AM, so the hold starts tomorrow plus eight hours, on space 32, the court
        // just picked.
        _app.Item(3);
        Assert.Contains("[AmenityBookingPage]", _app.Screen());
        var hold = Newest(1001);
        Assert.Equal("Hold", (string)hold["Status"]);
        Assert.Equal(32, (int)hold["SpaceID"]);
        Assert.Equal(tomorrow.AddHours(8), (DateTime)hold["Start"]);
    }

    [Fact]
    public async Task A_slot_booked_after_the_calendar_showed_is_refused_and_not_held()
    {
        var day = DateTime.Today.AddDays(3);
        await CalendarAsync(3, day, "2");
        // This booking goes into the store after the calendar is drawn and covers two slots from
        // 8:00 AM. The screen still offers row 3, so only the server's check can refuse it.
        _app.Store.Add("reservations", new JObject
        {
            ["AmenityID"] = 3, ["SpaceID"] = 31, ["PropertyID"] = 1002, ["Booker"] = "Bob Board", ["Start"] = day.AddHours(8),
            ["Slots"] = 2, ["Guests"] = 2, ["Status"] = "Approved", ["Visibility"] = 2, ["ConfirmationNumber"] = 70099
        });

        _app.Item(3);

        Assert.Contains("This time slot is already booked.", _app.Screen());
        Assert.DoesNotContain(Reservations(1001), r => (string)r["Status"] == "Hold");
    }

    [Fact]
    public async Task A_guest_count_is_required_before_a_slot_is_held()
    {
        await OpenAsync("Amenity Reservations");
        _app.Item(3);
        _app.Tap("Reserve");
        _app.Date("#1", DateTime.Today.AddDays(2));

        // Guests was never picked, so tapping a slot writes no hold.
        _app.Item(1);

        Assert.Contains("Guests count is required.", _app.Screen());
        Assert.DoesNotContain(Reservations(1001), r => (string)r["Status"] == "Hold");
    }

    // a free amenity
    [Fact]
    public async Task A_free_booking_is_confirmed_and_takes_its_time_on_the_calendar()
    {
        var day = DateTime.Today.AddDays(2);
        await CalendarAsync(3, day, "3");
        // Row 5 starts at 9:00 AM. Ending at 10:30 covers three 30-minute slots, which is the
        // Slots value checked below.
        _app.Item(5);
        _app.Pick("End Time", "10:30");
        _app.Pick("Visibility", "Public");
        Contact("5125550111");
        Accept();
        _app.Tap("Confirm");
        // This first OK answers the confirmation. The second OK, after the asserts, closes the
        // confirmed message and returns to the amenity's details.
        _app.Answer("OK");

        Assert.Contains("Your reservation is confirmed. Confirmation #70012.", _app.Screen());
        var booking = Newest(1001);
        Assert.Equal("Approved", (string)booking["Status"]);
        Assert.Equal(3, (int)booking["Slots"]);
        Assert.Equal(3, (int)booking["Guests"]);
        Assert.Equal(2, (int)booking["Visibility"]);
        _app.Answer("OK");

        Assert.Contains("[AmenityDetailsPage]", _app.Screen());
        _app.Tap("Reserve");
        _app.Date("#1", day);
        var screen = _app.Screen();
        // Rows 5 to 7 now show the booker, and row 8 at 10:30 is free, so the end time is
        // exclusive.
        Assert.Contains("5. 9:00 AM - Jane Owner", screen);
        Assert.Contains("7. 10:00 AM - Jane Owner", screen);
        Assert.Contains("8. 10:30 AM | <Reserve>", screen);
    }

    // pay now with Payabli
    [Fact]
    public async Task A_clubhouse_booking_paid_now_by_card_is_charged_with_its_fees_and_waits_for_approval()
    {
        await Approving(async () =>
        {
            await CalendarAsync(1, DateTime.Today.AddDays(6), "20");
            _app.Item(6);
            _app.Pick("End Time", "4:00");
            Contact("5125550111");
            // This closes the prompt asking for a note. Next only works once a note is typed.
            _app.Answer("Ok");
            _app.Type("Notes", "Graduation party; we will use the kitchen.");
            _app.Tap("Next");
            Assert.Contains("Subtotal\n$50.00\nDeposit\n$200.00", _app.Screen());
            Accept();
            _app.Tap("Pay Now");
            _app.Phone.Commands.Card("4111111111111111", "12/29", "123");

            var confirm = _app.Screen();
            // Amount to Pay is the sum of four lines: 50.00 + 200.00 + 1.48 + 5.90 = 257.38.
            Assert.Contains("Payment Fee\n$1.48", confirm);
            Assert.Contains("Deposit Fee\n$5.90", confirm);
            Assert.Contains("Amount to Pay\n$257.38", confirm);

            _app.Tap("Submit");
            _app.Answer("OK");
            Assert.Contains("was sent to the association for approval.", _app.Screen());
            var booking = Newest(1001);
            Assert.Equal("Pending", (string)booking["Status"]);
            Assert.Equal("Paid", (string)booking["PaymentStatus"]);
            Assert.Equal(257.38m, (decimal)booking["Charged"]);
            // PendingCard finds the gateway's record, which must show the same amount the booking
            // stores.
            Assert.Equal(257.38m, PaymentGateway.Find((string)booking["PendingCard"]).Charged);
            Assert.Equal("Graduation party; we will use the kitchen.", (string)booking["Note"]);
        });
    }

    // pay now with RevoPay
    [Fact]
    public async Task A_party_room_charged_by_the_hour_is_paid_by_card_and_completed_at_once()
    {
        await Approving(async () =>
        {
            await CalendarAsync(1, DateTime.Today.AddDays(5), "10", carol: true);
            _app.Item(3);
            _app.Pick("End Time", "3:00");
            Contact("5125550131");
            Accept();
            _app.Tap("Pay Now");
            _app.Phone.Commands.Card("5555555555554444", "11/29", "321");

            var confirm = _app.Screen();
            // Only the last four digits of the card entered are shown.
            Assert.Contains("Card\nEnding in 4444", confirm);
            Assert.Contains("Reservation\n$75.00", confirm);
            Assert.Contains("Amount to Pay\n$180.69", confirm);

            _app.Tap("Submit");
            _app.Answer("OK");
            _app.Answer("OK");
            var done = _app.Screen();
            Assert.Contains("Transaction Completed", done);
            Assert.Contains("Amount Paid: $180.69", done);
            var booking = Newest(2001);
            // This booking is Approved at once, unlike the pending clubhouse booking.
            Assert.Equal("Approved", (string)booking["Status"]);
            Assert.Equal(3, (int)booking["Slots"]);
            Assert.Equal(180.69m, (decimal)booking["Charged"]);
        });
    }

    [Fact]
    public async Task A_declined_card_books_nothing()
    {
        // There is no Approving wrapper here, so the gateway declines.
        await CalendarAsync(1, DateTime.Today.AddDays(5), "10", carol: true);
        _app.Item(3);
        Contact("5125550131");
        Accept();
        _app.Tap("Pay Now");
        _app.Phone.Commands.Card("4111111111111111", "12/29", "123");

        Assert.Contains("Something went wrong", _app.Screen());
        // The slot stays held with no card recorded; the decline does not free it.
        var hold = Newest(2001);
        Assert.Equal("Hold", (string)hold["Status"]);
        Assert.Null(hold["PendingCard"]);
    }

    // pay later
    [Fact]
    public async Task A_booking_paid_later_is_stored_with_its_payment_due()
    {
        await CalendarAsync(1, DateTime.Today.AddDays(6), "20");
        _app.Item(2);
        Contact("5125550111");
        _app.Answer("Ok");
        _app.Type("Notes", "Book club.");
        _app.Tap("Next");
        Accept();
        _app.Tap("Pay Later");
        _app.Answer("Confirm");

        Assert.Contains("was sent to the association for approval.", _app.Screen());
        var booking = Newest(1001);
        Assert.Equal("Pending", (string)booking["Status"]);
        Assert.Equal("Due before the reservation", (string)booking["PaymentStatus"]);
        // Nothing is charged, and the amount owed is stored on the booking.
        Assert.Equal(50m, (decimal)booking["Amount"]);
    }

    [Fact]
    public async Task The_wizard_wants_the_required_note_and_the_disclosure_read_to_the_end()
    {
        await CalendarAsync(1, DateTime.Today.AddDays(6), "20");
        _app.Item(2);
        Contact("5125550111");
        Assert.Contains("Please enter in a note before continuing", _app.Screen());
        _app.Answer("Ok");
        _app.Type("Notes", "Book club.");
        _app.Tap("Next");

        // Toggling before scrolling brings up a warning, and Pay Later stays disabled.
        _app.Toggle("I have read and accept the disclosure");
        Assert.Contains("Please scroll to the bottom of the disclosure to proceed.", _app.Screen());
        _app.Answer("OK");
        Assert.Contains("<Pay Later> (disabled)", _app.Screen());
        Accept();
        Assert.Contains("<Pay Later>", _app.Screen());
        Assert.DoesNotContain("<Pay Later> (disabled)", _app.Screen());
    }

    [Fact]
    public async Task Cancelling_in_the_wizard_or_running_out_of_time_frees_the_slot()
    {
        var day = DateTime.Today.AddDays(4);
        await CalendarAsync(3, day, "2");
        // Row 1 (7:00 AM) is held, then cancelled from the wizard.
        _app.Item(1);
        _app.Tap("Cancel");
        _app.Answer("OK");
        Assert.Contains("Reservation Cancelled.", _app.Screen());
        Assert.DoesNotContain(Reservations(1001), r => (string)r["Status"] == "Hold");
        _app.Answer("OK");

        // The calendar is set up again from the details page, day and guests included.
        _app.Tap("Reserve");
        _app.Date("#1", day);
        _app.Pick("Guests", "2");
        _app.Item(1);
        // Exactly one hold exists before the timer command runs.
        Assert.Single(Reservations(1001), r => (string)r["Status"] == "Hold");
        // The booking timer runs the command when its minutes are up.
        _app.Run(() => _app.ViewModel<AmenityBookingViewModel>().TimerExpiredCommand.Execute(null));
        Assert.Contains("Time expired.", _app.Screen());
        Assert.DoesNotContain(Reservations(1001), r => (string)r["Status"] == "Hold");
    }

    [Fact]
    public async Task My_reservations_are_filtered_by_status_and_searched()
    {
        await OpenAsync("My Reservations");

        var screen = _app.Screen();
        Assert.Contains("[ReservationsPage]", screen);
        Assert.Contains("Conf # | 70005 | Amenity | Clubhouse", screen);
        Assert.Contains("Conf # | 70002 | Amenity | Community Pool", screen);
        Assert.Contains("Status | Completed", screen);
        Assert.DoesNotContain("70006", screen);

        // Filtering to Cancelled numbers the list from 1 again.
        _app.Pick("Filter by Status", "Cancelled");
        screen = _app.Screen();
        Assert.Contains("1. Conf # | 70004", screen);
        Assert.DoesNotContain("70005", screen);

        _app.Pick("Filter by Status", "All Reservations");
        // Search ignores case: "court" matches Tennis Courts.
        _app.Type("Search Reservations", "court");
        screen = _app.Screen();
        Assert.Contains("1. Conf # | 70003 | Amenity | Tennis Courts | Space | Court 1", screen);
        Assert.DoesNotContain("Clubhouse", screen);
    }

    [Fact]
    public async Task A_reservation_is_shown_and_cancelled_and_its_time_is_free_again()
    {
        await OpenAsync("My Reservations");
        // Searching by confirmation number leaves a single row to open.
        _app.Type("Search Reservations", "70003");
        _app.Item(1);

        var screen = _app.Screen();
        Assert.Contains("[ReservationDetailsPage]", screen);
        Assert.Contains("Amenity\nTennis Courts\nSpace\nCourt 1", screen);
        Assert.Contains("Start/End\n8:00 AM - 9:00 AM", screen);
        Assert.Contains("Reserved By\nJane Owner\n12 Maple Ave", screen);

        _app.Tap("Cancel Reservation");
        _app.Answer("OK");
        // The first OK confirms the cancel. The second returns to the list, where the row now
        // reads Cancelled.
        _app.Answer("OK");
        Assert.Contains("Conf # | 70003 | Amenity | Tennis Courts | Space | Court 1 | Date", _app.Screen());
        Assert.Contains("Status | Cancelled", _app.Screen());

        // Reservation 70003 held 8:00 to 9:00 on Court 1 two days ahead, so row 3 on that day is
        // free again.
        _app.Tap("Menu");
        _app.Tap("Amenity Reservations");
        _app.Item(3);
        _app.Tap("Reserve");
        _app.Date("#1", DateTime.Today.AddDays(2));
        Assert.Contains("3. 8:00 AM | <Reserve>", _app.Screen());
    }

    [Fact]
    public async Task A_reservation_inside_its_cancellation_window_is_not_cancelled()
    {
        await OpenAsync("My Reservations");
        _app.Type("Search Reservations", "70011");
        _app.Item(1);
        Assert.Contains("Deposit Status\nHeld", _app.Screen());

        _app.Tap("Cancel Reservation");
        _app.Answer("OK");

        // The server refuses, and the stored status stays Approved.
        Assert.Contains("not allowed within 48 hours of the reservation start time", _app.Screen());
        Assert.Equal("Approved", (string)_app.Store.Table("reservations").Single(r => (int)r["ConfirmationNumber"] == 70011)["Status"]);
    }

    [Fact]
    public async Task The_reservation_calendar_leads_to_a_days_details()
    {
        await OpenAsync("Reservation Calendar");
        Assert.Contains("[ReservationCalendarPage]", _app.Screen());

        // Tapping the arrow image opens a day's details.
        _app.Tap("GrayArrow.png");

        Assert.Contains("Calendar Details [CalenderDetails]", _app.Screen());
    }
}
