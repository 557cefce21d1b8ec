// Stand-in for the app's REST backend: amenity reservations. The association's amenities (table
// amenities) with their hours, spaces, prices and rules; each day's time slots computed from the
// hours and the bookings (table reservations; the seed places a booking by a day offset from today
// and a start time, so the data stays current); holding a slot while the booking wizard runs, paying
// for it with a card the gateway stand-in (stubs/PaymentGateways) keeps and charges, completing and
// cancelling it; and the owner's reservations.
using System.Globalization;
using Newtonsoft.Json.Linq;
using PaymentGateways;
using SelviRo.Core.Services;

namespace SelviRo.Server.Areas;

public static class ReservationsEndpoints
{
    private const string Hold = "Hold";
    private const string Pending = "Pending";
    private const string Approved = "Approved";
    private const string Cancelled = "Cancelled";
    private const string Completed = "Completed";
    // The ids of ReservationStatus (All is 0).
    private static readonly string[] StatusNames = { "All", Pending, Approved, Cancelled, Completed };
    // AmenityVisibility: Private 1, Public 2, Optional 3. ChargeBy: Space 0, Time 1.
    private const int Private = 1;
    private const int Public = 2;
    private const int Optional = 3;
    private const int ChargeByTime = 1;
    // Availability of a time slot.
    private const int Available = 0;
    private const int Unavailable = 1;
    private const int SpaceAvailable = 2;
    private const int SlotPublic = 3;
    private const int SlotPrivate = 4;
    private static readonly CultureInfo UsCulture = CultureInfo.GetCultureInfo("en-US");

    public static void Map(RouteGroupBuilder api, Store store)
    {
        api.MapGet("api/Amenities", (HttpRequest request) => WithCaller(request, store, caller =>
            Json.Ok(new JArray(Amenities(store, caller).OrderBy(a => (string)a["Name"]).Select(Amenity)))));

        api.MapGet("api/Amenities/{id}", (HttpRequest request, string id) => WithCaller(request, store, caller =>
        {
            var amenity = FindAmenity(store, caller, id);
            return amenity == null ? NotFound() : Json.Ok(Amenity(amenity));
        }));

        api.MapGet("api/Amenities/{amenityId:int}/Spaces/{spaceId:int}/Calendar/{year:int}/{month:int}/{day:int}",
            (HttpRequest request, int amenityId, int spaceId, int year, int month, int day) => WithCaller(request, store, caller =>
            {
                var amenity = FindAmenity(store, caller, amenityId.ToString());
                if (amenity == null)
                {
                    return NotFound();
                }
                if (!TryDate(year, month, day, out var date))
                {
                    return Json.Error(StatusCodes.Status400BadRequest, "The date is not valid.");
                }
                return Json.Ok(Calendar(store, amenity, SpaceOrFirst(amenity, spaceId), date));
            }));

        api.MapPost("api/Amenities/{amenityId:int}/Spaces/{spaceId:int}/Calendar/{year:int}/{month:int}/{day:int}/Validate",
            (HttpRequest request, int amenityId, int spaceId, int year, int month, int day, int hour, int minute) => WithCaller(request, store, async caller =>
            {
                var amenity = FindAmenity(store, caller, amenityId.ToString());
                if (amenity == null)
                {
                    return NotFound();
                }
                var body = await Json.Read(request) ?? new JObject();
                var start = TryDate(year, month, day, out var date) ? date.AddHours(hour).AddMinutes(minute) : DateTime.MinValue;
                return Json.Ok(Messages(SlotRefusal(store, amenity, spaceId, start, (int?)body["Guests"] ?? 0)));
            }));

        // Holds a slot for the booking wizard: refused when the slot can't be booked.
        api.MapPost("api/Amenities/{amenityId:int}/Bookings", (HttpRequest request, int amenityId) => WithCaller(request, store, async caller =>
        {
            var amenity = FindAmenity(store, caller, amenityId.ToString());
            if (amenity == null)
            {
                return NotFound();
            }
            var body = await Json.Read(request) ?? new JObject();
            var start = TryDate((int?)body["Year"] ?? 0, (int?)body["Month"] ?? 0, (int?)body["Day"] ?? 0, out var date)
                ? date.AddHours((int?)body["Hour"] ?? 0).AddMinutes((int?)body["Minute"] ?? 0)
                : DateTime.MinValue;
            var spaceId = (int?)body["SpaceId"] ?? 0;
            JObject hold;
            lock (store.Sync)
            {
                var refused = SlotRefusal(store, amenity, spaceId, start, (int?)body["Guests"] ?? 0);
                if (refused != null)
                {
                    return Json.Error(StatusCodes.Status409Conflict, refused);
                }
                hold = store.Add("reservations", new JObject
                {
                    ["AmenityID"] = amenity["Id"],
                    ["SpaceID"] = spaceId,
                    ["PropertyID"] = caller.PropertyId,
                    ["WebLoginID"] = caller.WebLoginId,
                    ["Booker"] = $"{caller.User["FirstName"]} {caller.User["LastName"]}",
                    ["Start"] = start,
                    ["Slots"] = 1,
                    ["Guests"] = (int?)body["Guests"] ?? 1,
                    ["Status"] = Hold,
                    ["Visibility"] = (int)amenity["Visibility"] == Public ? Public : Private,
                    ["HoldExpires"] = DateTime.Now.AddMinutes(TimerMinutes(amenity)),
                    ["ConfirmationNumber"] = 0
                });
            }
            return Json.Ok(Booking(amenity, hold));
        }));

        api.MapPost("api/Amenities/{amenityId:int}/Bookings/{bookingId:int}/Validate", (HttpRequest request, int amenityId, int bookingId) => WithCaller(request, store, async caller =>
        {
            var body = await Json.Read(request) ?? new JObject();
            var hold = FindHold(store, caller, amenityId, bookingId);
            var amenity = FindAmenity(store, caller, amenityId.ToString());
            if (hold == null || amenity == null)
            {
                return Json.Ok(Messages("Your hold on this time slot has expired. Please start the reservation again."));
            }
            var slots = Math.Max(1, (int?)body["Slots"] ?? 1);
            lock (store.Sync)
            {
                var refused = BookingRefusal(store, amenity, hold, (int?)body["SpaceId"] ?? 0, slots, (int?)body["Guests"] ?? 0);
                if (refused == null)
                {
                    // The hold grows (or shrinks) to the time chosen, so no one else takes it meanwhile.
                    hold["Slots"] = slots;
                }
                return Json.Ok(Messages(refused));
            }
        }));

        // Completes a held booking: its length, guests and visibility, the booker, and the payment
        // made for it now (charged here), or its payment left for later.
        api.MapPut("api/Amenities/{amenityId:int}/Spaces/{spaceId:int}/Calendar/{year:int}/{month:int}/{day:int}/Bookings/{bookingId:int}",
            (HttpRequest request, int amenityId, int spaceId, int year, int month, int day, int bookingId) => WithCaller(request, store, async caller =>
            {
                var body = await Json.Read(request) ?? new JObject();
                var amenity = FindAmenity(store, caller, amenityId.ToString());
                var hold = FindHold(store, caller, amenityId, bookingId);
                if (amenity == null || hold == null)
                {
                    return Json.Error(StatusCodes.Status400BadRequest, "Your hold on this time slot has expired. Please start the reservation again.");
                }
                if (!TryDate(year, month, day, out var date) || Start(hold).Date != date || (int?)body["SpaceId"] != spaceId)
                {
                    return Json.Error(StatusCodes.Status400BadRequest, "The reservation does not match the calendar it was made on.");
                }
                var slots = Math.Max(1, (int?)body["Slots"] ?? 1);
                lock (store.Sync)
                {
                    var refused = BookingRefusal(store, amenity, hold, spaceId, slots, (int?)body["Guests"] ?? 0)
                                  ?? PaymentRefusal(amenity, hold, body, slots);
                    if (refused != null)
                    {
                        return Json.Error(StatusCodes.Status400BadRequest, refused);
                    }
                    var price = Price(amenity, slots);
                    var deposit = (decimal?)amenity["DepositAmount"] ?? 0;
                    if (hold["PendingCard"] != null && (bool?)body["PayLaterClicked"] != true)
                    {
                        var total = price + (decimal)hold["PendingPaymentFee"] + deposit + (decimal)hold["PendingDepositFee"];
                        if (!PaymentGateway.Charge((string)hold["PendingCard"], total, out var declined))
                        {
                            return Json.Error(StatusCodes.Status402PaymentRequired, declined);
                        }
                        hold["PaymentStatus"] = "Paid";
                        hold["PaymentFee"] = hold["PendingPaymentFee"];
                        hold["DepositFee"] = hold["PendingDepositFee"];
                        hold["DepositStatus"] = deposit > 0 ? "Held" : null;
                        hold["Charged"] = total;
                    }
                    else
                    {
                        hold["PaymentStatus"] = price > 0 ? "Due before the reservation" : "No charge";
                        hold["DepositStatus"] = deposit > 0 ? "Due before the reservation" : null;
                    }
                    hold["Amount"] = price;
                    hold["DepositAmount"] = deposit;
                    hold["SpaceID"] = spaceId;
                    hold["Slots"] = slots;
                    hold["Guests"] = body["Guests"];
                    hold["Visibility"] = (int)amenity["Visibility"] == Optional ? (int?)body["Visibility"] ?? Private : (int)amenity["Visibility"];
                    hold["Note"] = body["Note"];
                    hold["FirstName"] = body["FirstName"];
                    hold["LastName"] = body["LastName"];
                    hold["Email"] = body["EmailAddress"];
                    hold["Phone"] = body["PhoneNumber"]?["Number"];
                    hold["BillingAddress"] = body["BillingAddress"];
                    hold["Status"] = (bool?)amenity["AutoApproved"] == true ? Approved : Pending;
                    hold.Remove("HoldExpires");
                    if ((int?)hold["ConfirmationNumber"] is null or 0)
                    {
                        hold["ConfirmationNumber"] = NextConfirmationNumber(store);
                    }
                }
                var booking = Booking(amenity, hold);
                booking["ConfirmationMessage"] = (string)hold["Status"] == Approved
                    ? $"Your reservation is confirmed. Confirmation #{hold["ConfirmationNumber"]}."
                    : $"Your reservation request #{hold["ConfirmationNumber"]} was sent to the association for approval.";
                return Json.Ok(booking);
            }));

        // Releases a hold (cancel in the wizard, or its timer ran out).
        api.MapDelete("api/Amenities/{amenityId:int}/Bookings/{bookingId:int}", (HttpRequest request, int amenityId, int bookingId) => WithCaller(request, store, caller =>
        {
            var amenity = FindAmenity(store, caller, amenityId.ToString());
            var booking = amenity == null ? null : store.Table("reservations").FirstOrDefault(r =>
                (int)r["Id"] == bookingId && (int)r["AmenityID"] == amenityId && (int)r["PropertyID"] == caller.PropertyId);
            if (booking == null)
            {
                return NotFound();
            }
            if ((string)booking["Status"] != Hold)
            {
                return Json.Error(StatusCodes.Status409Conflict, "This reservation is complete; cancel it from My Reservations.");
            }
            lock (store.Sync)
            {
                store.Table("reservations").Remove(booking);
            }
            return Json.Ok(Booking(amenity, booking));
        }));

        // RevoPay: the card the form tokenized pays for the held booking; the fees are worked out
        // and the charge is made when the booking is submitted.
        api.MapPost("api/Amenities/{amenityId:int}/Bookings/{bookingId:int}/Payment", (HttpRequest request, int amenityId, int bookingId) => WithCaller(request, store, async caller =>
        {
            var body = await Json.Read(request) ?? new JObject();
            var hold = FindHold(store, caller, amenityId, bookingId);
            var card = PaymentGateway.Find(((int?)body["TokenId"] ?? 0).ToString());
            var refused = hold == null ? "Your hold on this time slot has expired."
                : (string)body["PropertyId"] != caller.PropertyId.ToString() ? "The payment is not for this account."
                : card == null ? PaymentGateway.Declined
                : null;
            var amount = (decimal?)body["PaymentAmount"] ?? 0;
            var deposit = (decimal?)body["DepositAmount"] ?? 0;
            if (refused == null && amount + deposit <= 0)
            {
                refused = "There is nothing to pay for this reservation.";
            }
            if (refused != null)
            {
                return Json.Ok(new JObject { ["Status"] = 0, ["Errors"] = new JObject { ["ErrorsList"] = new JArray(refused) } });
            }
            var caught = Pend(store, caller, hold, card, amount, deposit);
            return Json.Ok(new JObject
            {
                ["Status"] = 1,
                ["VelberelPaymentToken"] = hold["PaymentToken"],
                ["ConfirmationNumber"] = hold["ConfirmationNumber"],
                ["PaymentFee"] = caught.PaymentFee,
                ["DepositFee"] = caught.DepositFee,
                ["TotalPaymentAmount"] = amount + caught.PaymentFee,
                ["TotalSecDepositAmt"] = deposit + caught.DepositFee,
                ["DepositDate"] = deposit > 0 ? Start(hold).ToString("MM/dd/yyyy", UsCulture) : null,
                ["Errors"] = new JObject { ["ErrorsList"] = new JArray() }
            });
        }));

        // Payabli: the card the form stored pays for the caller's held booking that starts then.
        api.MapAuthPost("api/Payabli/ReservationFees", store, async (request, caller) =>
        {
            var body = await Json.Read(request) ?? new JObject();
            var start = (DateTime?)body["ReservationStartDate"];
            var hold = store.Table("reservations").FirstOrDefault(r => (int)r["PropertyID"] == caller.PropertyId && IsLiveHold(r) && Start(r) == start);
            var card = PaymentGateway.Find((string)body["StoredMethodId"]);
            var amount = (decimal?)body["PaymentAmount"] ?? 0;
            var deposit = (decimal?)body["DepositAmount"] ?? 0;
            var refused = hold == null ? "Your hold on this time slot has expired."
                : Decrypt(body["PropertyId"]) != caller.PropertyId.ToString() ? "The payment is not for this account."
                : card == null ? "The stored payment method was not found."
                : amount + deposit <= 0 ? "There is nothing to pay for this reservation."
                : null;
            if (refused != null)
            {
                return Json.Ok(new JObject { ["Status"] = 0, ["Errors"] = new JArray(refused) });
            }
            var caught = Pend(store, caller, hold, card, amount, deposit);
            return Json.Ok(new JObject
            {
                ["Status"] = 1,
                ["ConfirmationNumber"] = hold["ConfirmationNumber"],
                ["PaymentFee"] = caught.PaymentFee,
                ["DepositFee"] = caught.DepositFee,
                ["Errors"] = new JArray()
            });
        });

        api.MapGet("api/Reservations", (HttpRequest request, int? status) => WithCaller(request, store, caller =>
        {
            var wanted = status is > 0 and < 5 ? StatusNames[status.Value] : null;
            var items = Reservations(store, caller)
                .Where(r => wanted == null || Status(store, r) == wanted)
                .OrderByDescending(Start)
                .Select(r =>
                {
                    var amenity = AmenityOf(store, r);
                    return new JObject
                    {
                        ["ConfirmationNumber"] = r["ConfirmationNumber"],
                        ["AmenityName"] = amenity?["Name"],
                        ["SpaceName"] = SpaceName(amenity, (int?)r["SpaceID"] ?? 0),
                        ["StartDate"] = Start(r).ToString("ddd, MMM d, yyyy", UsCulture),
                        ["StartEndTime"] = TimeRange(store, r),
                        ["Status"] = Status(store, r)
                    };
                });
            return Json.Ok(new JArray(items));
        }));

        api.MapGet("api/Reservations/{id}", (HttpRequest request, string id) => WithCaller(request, store, caller =>
        {
            var reservation = FindReservation(store, caller, id);
            return reservation == null ? NotFound() : Json.Ok(Details(store, reservation));
        }));

        // Cancels a reservation that has not started, unless it starts within the amenity's
        // cancellation window; its time slots are free again.
        api.MapPut("api/Reservations/{id}/Cancel", (HttpRequest request, string id) => WithCaller(request, store, caller =>
        {
            var reservation = FindReservation(store, caller, id);
            if (reservation == null)
            {
                return NotFound();
            }
            var status = Status(store, reservation);
            var window = (int?)AmenityOf(store, reservation)?["CancellationWindow"] ?? 0;
            var cancels = (status == Pending || status == Approved) && Start(reservation) > DateTime.Now.AddHours(window);
            if (cancels)
            {
                lock (store.Sync)
                {
                    reservation["Status"] = Cancelled;
                    reservation["CancelledDate"] = DateTime.Now;
                    if ((string)reservation["PaymentStatus"] == "Paid")
                    {
                        reservation["PaymentStatus"] = "Refund pending";
                    }
                    if ((string)reservation["DepositStatus"] == "Held")
                    {
                        reservation["DepositStatus"] = "Refund pending";
                    }
                }
            }
            return Json.Ok(new JObject
            {
                ["ConfirmationNumber"] = reservation["ConfirmationNumber"],
                ["Status"] = Status(store, reservation),
                ["CancelFlag"] = cancels
            });
        }));
    }

    private static IResult WithCaller(HttpRequest request, Store store, Func<Caller, IResult> handler)
    {
        var caller = Caller.From(request, store);
        return caller == null ? Json.Error(StatusCodes.Status401Unauthorized, "Not signed in.") : handler(caller);
    }

    private static async Task<IResult> WithCaller(HttpRequest request, Store store, Func<Caller, Task<IResult>> handler)
    {
        var caller = Caller.From(request, store);
        return caller == null ? Json.Error(StatusCodes.Status401Unauthorized, "Not signed in.") : await handler(caller);
    }

    private static IResult NotFound() => Json.Error(StatusCodes.Status404NotFound, "The reservation or amenity was not found.");

    private static JArray Messages(string refused) =>
        refused == null ? new JArray() : new JArray(new JObject { ["Code"] = "400", ["Message"] = refused });

    private static IEnumerable<JObject> Amenities(Store store, Caller caller) =>
        store.Table("amenities").Where(a => (int)a["AssociationID"] == caller.AssociationId);

    private static JObject FindAmenity(Store store, Caller caller, string id) =>
        Amenities(store, caller).FirstOrDefault(a => ((int)a["Id"]).ToString() == id);

    private static JObject AmenityOf(Store store, JObject reservation) =>
        store.Table("amenities").FirstOrDefault(a => (int)a["Id"] == (int)reservation["AmenityID"]);

    private static JObject Amenity(JObject amenity) => new JObject
    {
        ["Id"] = ((int)amenity["Id"]).ToString(),
        ["Name"] = amenity["Name"],
        ["AmenityDescription"] = amenity["Description"],
        ["Address"] = amenity["Address"],
        ["ShowAddress"] = amenity["Address"] != null,
        ["PhoneNumber"] = amenity["Phone"] == null ? null : new JObject { ["Number"] = amenity["Phone"] },
        ["GalleryPhotos"] = new JArray((amenity["Photos"] as JArray ?? new JArray())
            .Select(p => new JObject { ["GalleryId"] = p["GalleryID"], ["Id"] = p["PhotoID"] }))
    };

    private static JArray Spaces(JObject amenity) => amenity["Spaces"] as JArray ?? new JArray();

    /// <summary>The space asked for, else the amenity's first (0 for an amenity without spaces).</summary>
    private static int SpaceOrFirst(JObject amenity, int spaceId) =>
        Spaces(amenity).Any(s => (int)s["Id"] == spaceId) ? spaceId : (int?)Spaces(amenity).FirstOrDefault()?["Id"] ?? 0;

    private static string SpaceName(JObject amenity, int spaceId) =>
        amenity == null ? null : (string)Spaces(amenity).FirstOrDefault(s => (int)s["Id"] == spaceId)?["Name"];

    private static int Interval(JObject amenity) => (int)amenity["Interval"];

    private static int TimerMinutes(JObject amenity) => (int?)amenity["TimerMinutes"] ?? 10;

    private static TimeSpan Opens(JObject amenity) => TimeSpan.Parse((string)amenity["OpenTime"], CultureInfo.InvariantCulture);

    private static TimeSpan Closes(JObject amenity) => TimeSpan.Parse((string)amenity["CloseTime"], CultureInfo.InvariantCulture);

    private static decimal Price(JObject amenity, int slots) =>
        ((decimal?)amenity["PayAmount"] ?? 0) * ((int?)amenity["ChargeBy"] == ChargeByTime ? slots : 1);

    private static bool TryDate(int year, int month, int day, out DateTime date)
    {
        date = default;
        if (year < 1 || year > 9999 || month < 1 || month > 12 || day < 1 || day > DateTime.DaysInMonth(year, month))
        {
            return false;
        }
        date = new DateTime(year, month, day);
        return true;
    }

    /// <summary>When a reservation starts: as booked, or (seed) its day offset from today and start time.</summary>
    private static DateTime Start(JObject reservation) =>
        reservation["Start"] is JToken start && start.Type != JTokenType.Null
            ? (DateTime)start
            : DateTime.Today.AddDays((int?)reservation["DayOffset"] ?? 0).Add(TimeSpan.Parse((string)reservation["StartTime"] ?? "00:00", CultureInfo.InvariantCulture));

    private static DateTime End(Store store, JObject reservation) =>
        Start(reservation).AddMinutes(((int?)reservation["Slots"] ?? 1) * Interval(AmenityOf(store, reservation)));

    private static bool IsLiveHold(JObject reservation) =>
        (string)reservation["Status"] == Hold && (DateTime?)reservation["HoldExpires"] > DateTime.Now;

    /// <summary>A reservation that takes its time slots: pending or approved, or a hold that has not run out.</summary>
    private static bool Takes(JObject reservation) =>
        (string)reservation["Status"] is Pending or Approved || IsLiveHold(reservation);

    /// <summary>The status shown: an approved reservation that has ended is completed.</summary>
    private static string Status(Store store, JObject reservation)
    {
        var status = (string)reservation["Status"];
        return status == Approved && End(store, reservation) <= DateTime.Now ? Completed : status;
    }

    /// <summary>The reservations of the amenity that take time from start to end, other than except.</summary>
    private static List<JObject> Taking(Store store, JObject amenity, DateTime start, DateTime end, JObject except = null) =>
        store.Table("reservations").Where(r => (int)r["AmenityID"] == (int)amenity["Id"] && r != except && Takes(r)
                                               && Start(r) < end && End(store, r) > start).ToList();

    /// <summary>
    /// A day of one space: a slot an interval long from opening to closing, each with its
    /// availability: passed, taken in this space (a public booking shows who booked it), free here
    /// but taken in another space, or free. A shared amenity takes several bookings at once.
    /// </summary>
    private static JObject Calendar(Store store, JObject amenity, int spaceId, DateTime date)
    {
        var interval = Interval(amenity);
        var shared = (bool?)amenity["Shared"] == true;
        var slots = new JArray();
        for (var time = date.Add(Opens(amenity)); time.AddMinutes(interval) <= date.Add(Closes(amenity)); time = time.AddMinutes(interval))
        {
            var taking = Taking(store, amenity, time, time.AddMinutes(interval));
            var here = taking.FirstOrDefault(r => ((int?)r["SpaceID"] ?? 0) == spaceId);
            var name = time.ToString("h:mm tt", UsCulture);
            int availability;
            if (time < DateTime.Now)
            {
                availability = Unavailable;
            }
            else if (here != null && !shared)
            {
                availability = (string)here["Status"] == Hold ? Unavailable : (int?)here["Visibility"] == Public ? SlotPublic : SlotPrivate;
                if (availability == SlotPublic)
                {
                    name += $" - {here["Booker"]}";
                }
            }
            else
            {
                availability = taking.Any() ? SpaceAvailable : Available;
            }
            slots.Add(new JObject
            {
                ["Year"] = time.Year, ["Month"] = time.Month, ["Day"] = time.Day, ["Hour"] = time.Hour, ["Minute"] = time.Minute,
                ["Name"] = name,
                ["Availability"] = availability
            });
        }
        return new JObject
        {
            ["AmenityId"] = amenity["Id"],
            ["Name"] = amenity["Name"],
            ["SpaceId"] = spaceId,
            ["Year"] = date.Year, ["Month"] = date.Month, ["Day"] = date.Day,
            ["MaxGuests"] = amenity["MaxGuests"],
            ["Interval"] = interval,
            ["MaxReserveTime"] = amenity["MaxReserveTime"],
            ["Shared"] = shared,
            ["TimeZone"] = amenity["TimeZone"],
            ["DisplayTimeZone"] = amenity["DisplayTimeZone"],
            ["TimerMinutes"] = TimerMinutes(amenity),
            ["PayAmount"] = amenity["PayAmount"] ?? 0,
            ["Spaces"] = Spaces(amenity),
            ["TimeSlots"] = slots
        };
    }

    /// <summary>Why the slot starting then can't be held for guests, or null.</summary>
    private static string SlotRefusal(Store store, JObject amenity, int spaceId, DateTime start, int guests)
    {
        var interval = Interval(amenity);
        var opens = start.Date.Add(Opens(amenity));
        if (start < opens || start.AddMinutes(interval) > start.Date.Add(Closes(amenity)) || (start - opens).TotalMinutes % interval != 0)
        {
            return "The amenity is closed at this time.";
        }
        if (start < DateTime.Now)
        {
            return "This time slot has already passed.";
        }
        return Refusal(store, amenity, spaceId, start, 1, guests, null);
    }

    /// <summary>Why the held booking can't take slots intervals with guests in the space, or null.</summary>
    private static string BookingRefusal(Store store, JObject amenity, JObject hold, int spaceId, int slots, int guests)
    {
        var interval = Interval(amenity);
        var max = (int)amenity["MaxReserveTime"];
        if (slots * interval > max)
        {
            return $"A reservation of this amenity can last {max / 60}H:{max % 60}M at the most.";
        }
        var start = Start(hold);
        if (start.AddMinutes(slots * interval) > start.Date.Add(Closes(amenity)))
        {
            return $"The amenity closes at {start.Date.Add(Closes(amenity)).ToString("h:mm tt", UsCulture)}.";
        }
        return Refusal(store, amenity, spaceId, start, slots, guests, hold);
    }

    private static string Refusal(Store store, JObject amenity, int spaceId, DateTime start, int slots, int guests, JObject except)
    {
        if (guests < 1)
        {
            return "Guests count is required.";
        }
        if (guests > (int)amenity["MaxGuests"])
        {
            return $"This amenity allows {amenity["MaxGuests"]} guests at the most.";
        }
        if (Spaces(amenity).Any() ? Spaces(amenity).All(s => (int)s["Id"] != spaceId) : spaceId != 0)
        {
            return "Please choose a space of this amenity.";
        }
        var end = start.AddMinutes(slots * Interval(amenity));
        if ((bool?)amenity["Shared"] != true && Taking(store, amenity, start, end, except).Any(r => ((int?)r["SpaceID"] ?? 0) == spaceId))
        {
            return slots == 1 ? "This time slot is already booked." : "The chosen time overlaps another reservation.";
        }
        return null;
    }

    /// <summary>
    /// A priced amenity is paid now (a card was given and the amount matches the booking's cost) or,
    /// where the amenity allows it, later.
    /// </summary>
    private static string PaymentRefusal(JObject amenity, JObject hold, JObject body, int slots)
    {
        var price = Price(amenity, slots);
        var deposit = (decimal?)amenity["DepositAmount"] ?? 0;
        if (price + deposit <= 0)
        {
            return null;
        }
        if ((bool?)body["PayLaterClicked"] == true)
        {
            return (bool?)amenity["PayLater"] == true ? null : "This amenity must be paid when it is reserved.";
        }
        if (hold["PendingCard"] == null)
        {
            return "This reservation must be paid when it is reserved.";
        }
        return (decimal)hold["PendingAmount"] != price || (decimal)hold["PendingDeposit"] != deposit
            ? "The payment does not match the cost of this reservation. Please pay again."
            : null;
    }

    /// <summary>Keeps the card and the amounts on the hold until the booking is submitted; the fees are the association's card fee.</summary>
    private static (decimal PaymentFee, decimal DepositFee) Pend(Store store, Caller caller, JObject hold, StoredCard card, decimal amount, decimal deposit)
    {
        var percent = (decimal?)(caller.Association["Payments"] as JObject)?["CardFeePercent"] ?? 0;
        var paymentFee = Math.Round(amount * percent / 100, 2, MidpointRounding.AwayFromZero);
        var depositFee = Math.Round(deposit * percent / 100, 2, MidpointRounding.AwayFromZero);
        lock (store.Sync)
        {
            hold["PendingCard"] = card.Id;
            hold["CardLastFour"] = card.LastFour;
            hold["PendingAmount"] = amount;
            hold["PendingDeposit"] = deposit;
            hold["PendingPaymentFee"] = paymentFee;
            hold["PendingDepositFee"] = depositFee;
            hold["PaymentToken"] = store.Table("reservations").Select(r => (int?)r["PaymentToken"] ?? 0).DefaultIfEmpty(0).Max() + 1;
            if ((int?)hold["ConfirmationNumber"] is null or 0)
            {
                hold["ConfirmationNumber"] = NextConfirmationNumber(store);
            }
        }
        return (paymentFee, depositFee);
    }

    private static int NextConfirmationNumber(Store store) =>
        store.Table("reservations").Select(r => (int?)r["ConfirmationNumber"] ?? 0).DefaultIfEmpty(70000).Max() + 1;

    private static JObject FindHold(Store store, Caller caller, int amenityId, int bookingId) =>
        store.Table("reservations").FirstOrDefault(r => (int)r["Id"] == bookingId && (int)r["AmenityID"] == amenityId
                                                        && (int)r["PropertyID"] == caller.PropertyId && IsLiveHold(r));

    /// <summary>The booking as the wizard works with it: the held slot and the amenity's rules and prices.</summary>
    private static JObject Booking(JObject amenity, JObject booking)
    {
        var start = Start(booking);
        return new JObject
        {
            ["AmenityId"] = amenity["Id"],
            ["Name"] = amenity["Name"],
            ["AmenityDescription"] = amenity["Description"],
            ["BookingId"] = booking["Id"],
            ["ConfirmationNumber"] = booking["ConfirmationNumber"] ?? 0,
            ["SpaceId"] = booking["SpaceID"],
            ["Spaces"] = Spaces(amenity),
            ["Year"] = start.Year, ["Month"] = start.Month, ["Day"] = start.Day, ["Hour"] = start.Hour, ["Minute"] = start.Minute,
            ["StartDateTime"] = start,
            ["Guests"] = booking["Guests"],
            ["MaxGuests"] = amenity["MaxGuests"],
            ["Interval"] = amenity["Interval"],
            ["Slots"] = booking["Slots"],
            ["AutoApproved"] = (bool?)amenity["AutoApproved"] == true,
            ["ChargeBy"] = amenity["ChargeBy"] ?? 0,
            ["Visibility"] = amenity["Visibility"],
            ["Shared"] = (bool?)amenity["Shared"] == true,
            ["Disclosure"] = amenity["Disclosure"],
            ["NoteInstructions"] = amenity["NoteInstructions"],
            ["RequireHomeownerNote"] = (bool?)amenity["RequireHomeownerNote"] == true,
            ["PayNow"] = (bool?)amenity["PayNow"] == true,
            ["PayLater"] = (bool?)amenity["PayLater"] == true,
            ["TimerMinutes"] = (string)booking["Status"] == Hold ? TimerMinutes(amenity) : 0,
            ["PayAmount"] = amenity["PayAmount"] ?? 0,
            ["Cost"] = amenity["PayAmount"] ?? 0,
            ["DepositAmount"] = amenity["DepositAmount"] ?? 0,
            ["LastFour"] = booking["CardLastFour"]
        };
    }

    private static IEnumerable<JObject> Reservations(Store store, Caller caller) =>
        store.Table("reservations").Where(r => (int)r["PropertyID"] == caller.PropertyId && (string)r["Status"] != Hold);

    private static JObject FindReservation(Store store, Caller caller, string id) =>
        Reservations(store, caller).FirstOrDefault(r => ((int?)r["ConfirmationNumber"] ?? 0).ToString() == id);

    private static string TimeRange(Store store, JObject reservation) =>
        $"{Start(reservation).ToString("h:mm tt", UsCulture)} - {End(store, reservation).ToString("h:mm tt", UsCulture)}";

    private static JObject Details(Store store, JObject reservation)
    {
        var amenity = AmenityOf(store, reservation);
        var status = Status(store, reservation);
        var deposit = (decimal?)reservation["DepositAmount"] ?? 0;
        return new JObject
        {
            ["Id"] = ((int)reservation["ConfirmationNumber"]).ToString(),
            ["ConfirmationNumber"] = reservation["ConfirmationNumber"],
            ["AmenityName"] = amenity?["Name"],
            ["SpaceName"] = SpaceName(amenity, (int?)reservation["SpaceID"] ?? 0),
            ["StartDate"] = Start(reservation).ToString("dddd, MMMM d, yyyy", UsCulture),
            ["StartEndTime"] = TimeRange(store, reservation),
            ["Guests"] = reservation["Guests"],
            ["Visibility"] = (int?)reservation["Visibility"] == Public ? "Public" : "Private",
            ["Status"] = status,
            ["Note"] = reservation["Note"],
            ["PaymentAmount"] = reservation["Amount"] ?? 0,
            ["PaymentStatus"] = reservation["PaymentStatus"],
            ["DepositAmount"] = deposit,
            ["TotalDeposit"] = deposit + ((decimal?)reservation["DepositFee"] ?? 0),
            ["TotalDepositExplanation"] = deposit > 0 ? "The deposit, with its card fee, is returned after the reservation when the amenity is left as it was found." : null,
            ["DepositStatus"] = reservation["DepositStatus"],
            ["CancellationWindow"] = amenity?["CancellationWindow"] ?? 0,
            ["ShowCancelButton"] = (status == Pending || status == Approved) && Start(reservation) > DateTime.Now,
            ["CancelFlag"] = status == Cancelled
        };
    }

    private static string Decrypt(JToken value) =>
        string.IsNullOrEmpty((string)value) ? (string)value : EncryptionService.DecryptData((string)value);
}
