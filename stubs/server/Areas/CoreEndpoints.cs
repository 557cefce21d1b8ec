// Stand-in for the app's REST backend: start-up, configuration, profile summary, push
// subscription, states, custom content and the error log.
using Newtonsoft.Json.Linq;
using SelviRo.Config.Models;
using SelviRo.Core.AppCustomization.DTOs;
using SelviRo.Core.DTOs;
using SelviRo.Core.Services;

namespace SelviRo.Server.Areas;

public static class CoreEndpoints
{
    /// <summary>
    /// The ConfigDetails members that only a board member of the association sees.
    /// </summary>
    private static readonly string[] BoardModules =
        { "BoardACC", "BoardAccountsReceivable", "BoardAging", "BoardInvoiceApproval", "BoardTask", "BoardViolation", "BoardWorkOrder", "PortfolioBoardTask" };

    public static void Map(RouteGroupBuilder api, Store store)
    {
        api.MapGet("api/Settings/app", (HttpRequest request, bool includeOnboarding) =>
        {
            // SELVIRO_SETTINGS names another settings seed for a run (settings-franchise: a franchise build).
            var settings = store.Table(Environment.GetEnvironmentVariable("SELVIRO_SETTINGS") ?? "settings").First().ToObject<AppCustomizationSettingsDTO>();
            settings.RevoPayUrl = Json.Absolute(request, settings.RevoPayUrl);
            if (!includeOnboarding)
            {
                settings.OnBoardingScreens = null;
            }
            return Json.Ok(settings);
        });

        api.MapAuthPost("UserService/GetConfigurationDetailsSingleObject", store, (request, caller) =>
            Task.FromResult(Json.Ok(ConfigFor(caller, request))));

        api.MapAuthPost("PaymentService/GetPaymentAvailableToHomeOwner/", store, (request, caller) =>
        {
            var config = ConfigFor(caller);
            return Task.FromResult(Json.Ok(new
            {
                PaymentAvailableForHomeOwner = config.PaymentModAvailable.WidgetAvailable && (bool?)caller.Property["IsPaymentBlocked"] != true,
                SubledgersEnabled = (bool?)caller.Association["SubledgersEnabled"] == true
            }));
        });

        api.MapAuthPost("ProfileService/GetUserMyProfile", store, (request, caller) =>
            Task.FromResult(Json.Ok(Profile(caller, store))));

        api.MapAuthPost("PushNotification/Subscribe", store, async (request, caller) =>
        {
            var subscription = await Json.Read(request);
            if (string.IsNullOrWhiteSpace((string)subscription?["DeviceToken"]))
            {
                return Json.Error(StatusCodes.Status400BadRequest, "A device token is required.");
            }
            subscription["WebLoginID"] = caller.WebLoginId;
            lock (store.Sync)
            {
                store.Table("pushsubscriptions").RemoveAll(s => (string)s["DeviceToken"] == (string)subscription["DeviceToken"]);
                store.Table("pushsubscriptions").Add(subscription);
            }
            return Results.Ok();
        });

        // Registration asks for the states before anyone has signed in.
        api.MapPost("RegistrationService/GetStateList", () => Json.Ok(new { LstStates = store.Table("states") }));

        api.MapPost("CustomContentService/GetAllCustomContentString/", (HttpRequest request) =>
        {
            var caller = Caller.From(request, store);
            var items = CustomContent(store, caller?.AssociationId, request).OrderBy(c => (int?)c["OrderID"] ?? int.MaxValue);
            return Json.Ok(new { WSCCTDocumentsMobileAppListDTO = items });
        });

        api.MapPost("CustomContentService/GetCustomContentByDocumentIDString/", async (HttpRequest request) =>
        {
            var criteria = await Json.Read<CustomcontentByIDRequest>(request);
            var item = CustomContent(store, criteria?.AssociationID, request).FirstOrDefault(c => (string)c["DocumentIDString"] == criteria?.DocumentIDString);
            if (item == null)
            {
                return Json.Invalid("The content was not found.");
            }
            var caller = Caller.From(request, store);
            return Json.Ok(new
            {
                UserFullName = caller == null ? null : $"{caller.User["FirstName"]} {caller.User["LastName"]}",
                WSCCTDocumentsMobileAppListDTO = new[] { item }
            });
        });

        api.MapGet("CustomContentService/Content/{documentIdString}", (string documentIdString) =>
        {
            var item = store.Table("customcontent").FirstOrDefault(c => (string)c["DocumentIDString"] == documentIdString);
            // A linked page's HTML is kept in LinkedContent; an item without any serves an empty page.
            return item == null ? Results.NotFound() : Results.Content((string)item["LinkedContent"] ?? (string)item["PublishedContent"] ?? "", "text/html");
        });

        api.MapPost("ExceptionLogService/LogException", async (HttpRequest request) =>
        {
            var entry = await Json.Read(request) ?? new JObject();
            entry["Logged"] = DateTime.UtcNow;
            store.Add("exceptionlog", entry);
            return Json.Ok(new ExceptionResponseDTO { MessageLogged = true });
        });
    }

    /// <summary>
    /// The association's module configuration as the caller may use it: board modules only for a
    /// board member of that association.
    /// </summary>
    public static ConfigDetails ConfigFor(Caller caller, HttpRequest request = null)
    {
        var config = caller.Association["Config"]?.ToObject<ConfigDetails>() ?? new ConfigDetails();
        if (request != null)
        {
            config.ContentHub.Url = Json.Absolute(request, config.ContentHub.Url);
        }
        if (!caller.IsBoardMember)
        {
            foreach (var name in BoardModules)
            {
                var module = (ConfigDetailBase)typeof(ConfigDetails).GetProperty(name).GetValue(config);
                module.WidgetAvailable = false;
            }
        }
        return config;
    }

    public static JObject Profile(Caller caller, Store store)
    {
        var user = caller.User;
        var property = caller.Property;
        var state = store.Table("states").FirstOrDefault(s => (string)s["ID"] == (string)property["State"]);
        return new JObject
        {
            ["FirstName"] = user["FirstName"],
            ["LastName"] = user["LastName"],
            ["EmailAddress"] = user["EmailAddress"],
            ["HomePhone"] = Encrypt(user["HomePhone"]),
            ["WorkPhone"] = Encrypt(user["WorkPhone"]),
            ["MobilePhone"] = Encrypt(user["MobilePhone"]),
            ["StreetNumber"] = property["StreetNumber"],
            ["StreetAddress"] = property["StreetAddress"],
            ["AdditionalAddress"] = property["AdditionalAddress"],
            ["City"] = property["City"],
            ["State"] = property["State"],
            ["StateFullName"] = state?["Name"],
            ["Zip"] = property["Zip"],
            ["UnitNumber"] = property["Unit"],
            ["IsBoardMember"] = caller.IsBoardMember,
            ["IsHomeOwner"] = (bool?)user["IsTenant"] == true ? 0 : 1,
            ["IsTenantLogin"] = (bool?)user["IsTenant"] == true,
            ["AssociationAccessGranted"] = 1,
            ["IsBroadcastDone"] = 1,
            ["ListStateDTO"] = new JArray(store.Table("states")),
            // The profile area's choices, kept on the user row (absent = off) and the association.
            ["DisplayName"] = (bool?)user["DisplayName"] == true,
            ["DisplayAddress"] = (bool?)user["DisplayAddress"] == true,
            ["DisplayEmailAddress"] = (bool?)user["DisplayEmailAddress"] == true,
            ["DisplayPhoneNumbers"] = (bool?)user["DisplayPhoneNumbers"] == true,
            ["HomePhoneChecked"] = (bool?)user["HomePhoneChecked"] == true,
            ["WorkPhoneChecked"] = (bool?)user["WorkPhoneChecked"] == true,
            ["MobilePhoneChecked"] = (bool?)user["MobilePhoneChecked"] == true,
            ["ReceiveNotice"] = (bool?)user["ReceiveNotice"] == true,
            ["ReceiveStatements"] = (bool?)user["ReceiveStatements"] == true,
            ["ReceiveCorrespondenceByEmail"] = (bool?)user["ReceiveCorrespondenceByEmail"] == true,
            ["ReceiveCorrespondenceByMail"] = (bool?)user["ReceiveCorrespondenceByMail"] == true,
            ["IsARCMember"] = (bool?)user["IsARCMember"] == true,
            ["ShowTenantSection"] = (bool?)user["IsTenant"] != true,
            ["WebProfileBillingInformationParameter"] = (int?)caller.Association["WebProfileBillingInformation"] ?? 0,
            ["WebProfileCorrespondenceParameter"] = 1,
            ["Disclaimer"] = caller.Association["CorrespondenceDisclaimer"],
        };
    }

    public static string Encrypt(JToken value) =>
        string.IsNullOrEmpty((string)value) ? (string)value : EncryptionService.EncryptData((string)value);

    private static IEnumerable<JObject> CustomContent(Store store, int? associationId, HttpRequest request) =>
        store.Table("customcontent")
            .Where(c => c["AssociationID"] == null || c["AssociationID"].Type == JTokenType.Null
                        || (associationId != null && (int)c["AssociationID"] == associationId))
            .Select(c =>
            {
                var item = (JObject)c.DeepClone();
                item["ExternalLink"] = Json.Absolute(request, (string)c["ExternalLink"]);
                return item;
            });
}
