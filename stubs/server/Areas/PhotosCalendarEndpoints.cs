// Stand-in for the app's REST backend: photo galleries, the association calendar with the user's
// calendar notification subscriptions, and the FAQ categories.
using System.Globalization;
using Newtonsoft.Json.Linq;
using SelviRo.Calendar.DTOs;
using SelviRo.Core.DTOs;
using SelviRo.Core.Services;
using SelviRo.Photos.DTOs;

namespace SelviRo.Server.Areas;

public static class PhotosCalendarEndpoints
{
    public static void Map(RouteGroupBuilder api, Store store)
    {
        // Galleries of the caller's association; private ones only for its board members.
        api.MapAuthPost("GalleryService/GetGalleryFolders", store, (request, caller) =>
            Task.FromResult(Json.Ok(new
            {
                WebPhotoGalleryDTO = Galleries(store, caller).Select(g => new WebPhotoGalleryDTO
                {
                    GalleryID = EncryptionService.EncryptData(((int)g["GalleryID"]).ToString()),
                    GalleryName = (string)g["GalleryName"],
                    Private = (bool?)g["Private"] == true,
                    ShowInBanner = (bool?)g["ShowInBanner"] == true
                })
            })));

        api.MapAuthPost("GalleryService/GetPhotosByGalleryID", store, async (request, caller) =>
        {
            var criteria = await Json.Read<GalleryPhotosRequestDTO>(request);
            var gallery = FindGallery(store, caller, criteria?.GalleryID);
            if (gallery == null)
            {
                return Json.Error(StatusCodes.Status404NotFound, "The gallery was not found.");
            }
            var galleryId = (string)criteria.GalleryID;
            var photos = store.Table("galleryphotos").Where(p => (int)p["GalleryID"] == (int)gallery["GalleryID"]).ToList();
            return Json.Ok(new GalleryPhotosResponseDTO
            {
                LstWebPhotoDTO = photos.Select(p => new WebPhotoDTO
                {
                    PhotoID = EncryptionService.EncryptData(((int)p["PhotoID"]).ToString()),
                    GalleryID = galleryId,
                    Filename = (string)p["Filename"],
                    Title = (string)p["Title"],
                    Caption = (string)p["Caption"]
                }).ToList()
            });
        });

        api.MapAuthPost("GalleryService/GetPhotoByID", store, async (request, caller) =>
        {
            var criteria = await Json.Read<WebPhotoAttachmentDetailRequestDTO>(request);
            var gallery = FindGallery(store, caller, criteria?.GalleryID);
            var photo = gallery == null || !int.TryParse(EncryptionService.DecryptData(criteria.PhotoID), out var photoId)
                ? null
                : store.Table("galleryphotos").FirstOrDefault(p => (int)p["PhotoID"] == photoId && (int)p["GalleryID"] == (int)gallery["GalleryID"]);
            if (photo == null)
            {
                return Json.Error(StatusCodes.Status404NotFound, "The photo was not found.");
            }
            return Json.Ok(new WebPhotoAttachmentDetailResponseDTO
            {
                AttachmentToBase64String = (string)photo["Image"],
                Filename = (string)photo["Filename"]
            });
        });

        // The body is the caller's verification with FromDate and ToDate encrypted.
        api.MapAuthPost("CalendarService/GetCalendarEventNew/", store, async (request, caller) =>
        {
            var criteria = await Json.Read<UserVerificationDTO>(request);
            if (!TryParseDate(criteria?.FromDate, out var from) || !TryParseDate(criteria?.ToDate, out var to) || to < from)
            {
                return Json.Error(StatusCodes.Status400BadRequest, "A valid date range is required.");
            }
            var categories = CalendarCategories(store, caller.AssociationId).ToList();
            var events = Events(store, caller.AssociationId, DateTime.Today)
                .Where(e => (DateTime)e["StartTime"] >= from && (DateTime)e["StartTime"] <= to)
                .OrderBy(e => (DateTime)e["StartTime"])
                .ToList();
            return Json.Ok(new
            {
                ListCalendarCategory = categories.Select(c => new
                {
                    CategoryID = ((int)c["CategoryID"]).ToString(),
                    AssociationID = ((int)c["AssociationID"]).ToString(),
                    CategoryText = (string)c["CategoryText"]
                }),
                ListCalendarEventResponse = events,
                ValidationMessages = (object)null,
                ExceptionMessages = (object)null
            });
        });

        api.MapAuthPost("ProfileService/GetCalenderNotification", store, (request, caller) =>
        {
            var categories = CalendarCategories(store, caller.AssociationId).ToList();
            return Task.FromResult(Json.Ok(new CalendarDetailResponseDTO
            {
                ListCalendarCategoryDTO = categories.Select(c => new CalendarCategoryDTO
                {
                    Id = (int)c["CategoryID"],
                    Name = (string)c["CategoryText"],
                    NoofDaysDefaultNotification = (int)c["NoofDaysDefaultNotification"]
                }).ToList(),
                ListUserCategoryDTO = store.Table("calendarnotifications")
                    .Where(n => (int)n["WebLoginID"] == caller.WebLoginId && (int)n["AssociationID"] == caller.AssociationId)
                    .Select(n => new UserCategoryDTO
                    {
                        CategoryID = (int)n["CategoryID"],
                        Category = (string)categories.FirstOrDefault(c => (int)c["CategoryID"] == (int)n["CategoryID"])?["CategoryText"],
                        AssocID = caller.AssociationId,
                        Days = (int)n["Days"],
                        NotifyId = (int)n["NotifyId"]
                    }).ToList()
            }));
        });

        // Replaces the caller's subscriptions in the association and keeps the correspondence
        // choices that travel with them on the user.
        api.MapAuthPost("ProfileService/SaveCalenderNotification", store, async (request, caller) =>
        {
            var settings = await Json.Read<CalendarNotificationRequestDTO>(request);
            if (settings == null)
            {
                return Json.Error(StatusCodes.Status400BadRequest, "The notification settings are missing.");
            }
            var categoryIds = CalendarCategories(store, caller.AssociationId).Select(c => (int)c["CategoryID"]).ToList();
            var chosen = settings.ListCalendarCategoryNotification ?? new List<CalendarCategoryNotificationDTO>();
            if (chosen.Any(c => !categoryIds.Contains(c.CategoryID)))
            {
                return Json.Invalid("The calendar category was not found.", new { Saved = false });
            }
            if (chosen.Any(c => c.Days < 0))
            {
                return Json.Invalid("The number of days cannot be negative.", new { Saved = false });
            }
            lock (store.Sync)
            {
                var table = store.Table("calendarnotifications");
                table.RemoveAll(n => (int)n["WebLoginID"] == caller.WebLoginId && (int)n["AssociationID"] == caller.AssociationId);
                // A 0 is kept too: the category's reminder was turned off (no row means its default).
                foreach (var category in chosen)
                {
                    store.Add("calendarnotifications", new JObject
                    {
                        ["WebLoginID"] = caller.WebLoginId,
                        ["AssociationID"] = caller.AssociationId,
                        ["CategoryID"] = category.CategoryID,
                        ["Days"] = category.Days
                    }, "NotifyId");
                }
                caller.User["ReceiveCorrespondenceByEmail"] = settings.ReceiveCorrespondenceByEmail == 1;
                caller.User["ReceiveCorrespondenceByMail"] = settings.ReceiveCorrespondenceByMail == 1;
                caller.User["BoardTaskSummary"] = settings.BoardTaskSummary == 1;
                caller.User["ReceiveStatements"] = settings.ReceiveStatements == 1;
                caller.User["ReceiveNotice"] = settings.ReceiveNotice == 1;
            }
            return Json.Ok(new CalendarNotificationResponseDTO { Saved = true });
        });

        // FAQ categories with their questions: 0 = every category of the caller's association.
        api.MapGet("api/Categories/{categoryId}", (HttpRequest request, string categoryId) =>
        {
            var caller = Caller.From(request, store);
            if (caller == null)
            {
                return Json.Error(StatusCodes.Status401Unauthorized, "Not signed in.");
            }
            if (!int.TryParse(categoryId, out var id))
            {
                return Json.Error(StatusCodes.Status400BadRequest, "The category id must be a number.");
            }
            var categories = store.Table("faqcategories")
                .Where(c => (int)c["AssociationId"] == caller.AssociationId && (id == 0 || (int)c["Id"] == id))
                .ToList();
            if (id != 0 && categories.Count == 0)
            {
                return Json.Error(StatusCodes.Status404NotFound, "The category was not found.");
            }
            return Json.Ok(categories.Select(c => new
            {
                Id = ((int)c["Id"]).ToString(),
                AssociationId = ((int)c["AssociationId"]).ToString(),
                Name = (string)c["Name"],
                FrequentlyAskedQuestions = store.Table("faqs").Where(f => (int)f["CategoryId"] == (int)c["Id"]).Select(f => new
                {
                    Id = ((int)f["Id"]).ToString(),
                    CategoryId = ((int)f["CategoryId"]).ToString(),
                    Question = (string)f["Question"],
                    Answer = (string)f["Answer"]
                })
            }));
        });
    }

    private static IEnumerable<JObject> Galleries(Store store, Caller caller) =>
        store.Table("galleries").Where(g => (int)g["AssociationID"] == caller.AssociationId && ((bool?)g["Private"] != true || caller.IsBoardMember));

    /// <summary>
    /// The caller's gallery named by an id as the app sends it (encrypted or plain).
    /// </summary>
    private static JObject FindGallery(Store store, Caller caller, string galleryId) =>
        int.TryParse(EncryptionService.DecryptData(galleryId ?? string.Empty), out var id)
            ? Galleries(store, caller).FirstOrDefault(g => (int)g["GalleryID"] == id)
            : null;

    private static IEnumerable<JObject> CalendarCategories(Store store, int associationId) =>
        store.Table("calendarcategories").Where(c => (int)c["AssociationID"] == associationId);

    /// <summary>
    /// The association's events as CalendarEventResponseDTO rows. The seed places each event by a
    /// month offset from today's month and a day of that month, so the calendar stays current.
    /// </summary>
    public static IEnumerable<JObject> Events(Store store, int associationId, DateTime today)
    {
        var categories = CalendarCategories(store, associationId).ToList();
        foreach (var row in store.Table("calendarevents").Where(e => (int)e["AssociationID"] == associationId))
        {
            var month = new DateTime(today.Year, today.Month, 1).AddMonths((int?)row["MonthOffset"] ?? 0);
            var day = Math.Min((int)row["Day"], DateTime.DaysInMonth(month.Year, month.Month));
            var time = TimeSpan.ParseExact((string)row["Start"] ?? "00:00", @"hh\:mm", CultureInfo.InvariantCulture);
            var start = month.AddDays(day - 1).Add(time);
            var end = start.AddMinutes((int?)row["Minutes"] ?? 60);
            var categoryId = (int)row["CategoryID"];
            yield return new JObject
            {
                ["CalendarEventID"] = ((int)row["CalendarEventID"]).ToString(),
                ["Subject"] = row["Subject"],
                ["Description"] = row["Description"],
                ["Location"] = row["Location"],
                ["StartTime"] = start,
                ["EndTime"] = end,
                ["StartTimeEdit"] = start,
                ["EndTimeEdit"] = end,
                ["AllDay"] = (bool?)row["AllDay"] == true,
                ["CategoryID"] = categoryId.ToString(),
                ["txtCategory"] = categories.FirstOrDefault(c => (int)c["CategoryID"] == categoryId)?["CategoryText"],
                ["AssociationID"] = associationId.ToString()
            };
        }
    }

    /// <summary>
    /// A date the app sends encrypted as "MM/dd/yyyy" or "MM/dd/yyyy HH:mm:ss".
    /// </summary>
    private static bool TryParseDate(string value, out DateTime date) =>
        DateTime.TryParseExact(EncryptionService.DecryptData(value ?? string.Empty), new[] { "MM/dd/yyyy", "MM/dd/yyyy HH:mm:ss" },
            CultureInfo.InvariantCulture, DateTimeStyles.None, out date);
}
