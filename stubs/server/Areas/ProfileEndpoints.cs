// Stand-in for the app's REST backend: the signed-in user's profile and account settings. Phone
// numbers, login choices and correspondence flags live on the user row; the tenant setting on the
// property; interest groups (interestgroups), membership list choices (membershipoptouts), ARC
// e-mail choices (arcnotifications) and the contact's addresses (propertyaddresses, addresstypes)
// in their own tables. The calendar notification endpoints are PhotosCalendarEndpoints'.
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SelviRo.Core.DTOs;
using SelviRo.Core.Services;

namespace SelviRo.Server.Areas;

/// <summary>
/// Registers the profile and account-settings routes on the given group. Handlers mapped through
/// Auth get a Caller built from the request, or a 401 when none is found. Each handler reads the
/// posted JSON, validates it, and then reads or rewrites JObject rows of the shared Store while
/// holding store.Sync. Phone numbers, passwords and login e-mails arrive encrypted and are
/// decrypted with EncryptionService, and stored phone numbers are encrypted again on the way out.
/// The address routes go through Addresses, which adds the property's own address row the first
/// time it is read, and through Fill, which checks the type, street number and zip before copying
/// the fields.
/// </summary>
public static class ProfileEndpoints
{
    public static void Map(RouteGroupBuilder api, Store store)
    {
        // Name and phones from the profile page; the notification page sends the phones and their
        // SMS choices without a name. A phone left out (null) stays as it was, an empty one is cleared.
        api.MapAuthPost("ProfileService/SavePhoneNumbers", store, async (request, caller) =>
        {
            var body = await Json.Read<PhoneNumberRequestDTO>(request);
            if (body == null)
            {
                return Json.Error(StatusCodes.Status400BadRequest, "The phone numbers are missing.");
            }
            var phones = new Dictionary<string, string>
            {
                ["HomePhone"] = Decrypt(body.HomePhone),
                ["WorkPhone"] = Decrypt(body.WorkPhone),
                ["MobilePhone"] = Decrypt(body.MobilePhone)
            };
            if (phones.Values.Any(p => !string.IsNullOrEmpty(p) && !(p.All(char.IsDigit) && p.Length is 10 or 11)))
            {
                return Json.Invalid("Phone numbers must have 10 digits.", new { Saved = false });
            }
            var renames = !string.IsNullOrWhiteSpace(body.FirstName) || !string.IsNullOrWhiteSpace(body.LastName);
            if (renames && (string.IsNullOrWhiteSpace(body.FirstName) || string.IsNullOrWhiteSpace(body.LastName)))
            {
                return Json.Invalid("First and last name are required.", new { Saved = false });
            }
            var user = caller.User;
            lock (store.Sync)
            {
                foreach (var phone in phones.Where(p => p.Value != null))
                {
                    user[phone.Key] = phone.Value;
                }
                // A name change only where the association lets owners change their name.
                if (renames && CoreEndpoints.ConfigFor(caller).Profile.AllowHomeOwnerToUpdateName)
                {
                    user["FirstName"] = body.FirstName.Trim();
                    user["LastName"] = body.LastName.Trim();
                }
                user["HomePhoneChecked"] = body.HomePhoneChecked && !string.IsNullOrEmpty((string)user["HomePhone"]);
                user["WorkPhoneChecked"] = body.WorkPhoneChecked && !string.IsNullOrEmpty((string)user["WorkPhone"]);
                user["MobilePhoneChecked"] = body.MobilePhoneChecked && !string.IsNullOrEmpty((string)user["MobilePhone"]);
                user["DisplayName"] = body.DisplayName;
                user["DisplayAddress"] = body.DisplayAddress;
                user["DisplayEmailAddress"] = body.DisplayEmailAddress;
                user["DisplayPhoneNumbers"] = body.DisplayPhoneNumbers;
            }
            return Json.Ok(new JObject { ["Saved"] = true, ["AssociationId"] = caller.AssociationId, ["Association"] = caller.Association["Name"] });
        });

        api.MapAuthPost("ProfileService/GetUserPhoneNumbers", store, (request, caller) =>
        {
            var user = caller.User;
            return Task.FromResult(Json.Ok(new JObject
            {
                // No number is sent as none, so its SMS switch stays off.
                ["HomePhone"] = string.IsNullOrEmpty((string)user["HomePhone"]) ? null : CoreEndpoints.Encrypt(user["HomePhone"]),
                ["WorkPhone"] = string.IsNullOrEmpty((string)user["WorkPhone"]) ? null : CoreEndpoints.Encrypt(user["WorkPhone"]),
                ["MobilePhone"] = string.IsNullOrEmpty((string)user["MobilePhone"]) ? null : CoreEndpoints.Encrypt(user["MobilePhone"]),
                ["HomePhoneChecked"] = (bool?)user["HomePhoneChecked"] == true,
                ["WorkPhoneChecked"] = (bool?)user["WorkPhoneChecked"] == true,
                ["MobilePhoneChecked"] = (bool?)user["MobilePhoneChecked"] == true,
                ["DisplayName"] = (bool?)user["DisplayName"] == true,
                ["DisplayAddress"] = (bool?)user["DisplayAddress"] == true,
                ["DisplayEmailAddress"] = (bool?)user["DisplayEmailAddress"] == true,
                ["DisplayPhoneNumbers"] = (bool?)user["DisplayPhoneNumbers"] == true,
                ["IsBroadCastDone"] = true,
                ["ShowTenantSection"] = (bool?)user["IsTenant"] != true
            }));
        });

        // The old password travels in the caller's token; a login e-mail that another user has is refused.
        api.MapAuthPost("ProfileService/ChangePassword", store, async (request, caller) =>
        {
            var body = await Json.Read(request) ?? new JObject();
            var password = EncryptionService.DecryptData((string)body["NewPassword"]);
            var email = EncryptionService.DecryptData((string)body["NewEmailAddress"])?.Trim();
            var user = caller.User;
            if (EncryptionService.DecryptData(Token(request)?.Password) != (string)user["Password"])
            {
                return Json.Invalid("The current password is incorrect.", new { PasswordChanged = false });
            }
            if (string.IsNullOrEmpty(password) || string.IsNullOrEmpty(email) || !email.Contains('@'))
            {
                return Json.Invalid("A login e-mail and a password are required.", new { PasswordChanged = false });
            }
            lock (store.Sync)
            {
                if (store.Table("users").Any(u => u != user && string.Equals((string)u["EmailAddress"], email, StringComparison.OrdinalIgnoreCase)))
                {
                    return Json.Invalid("This e-mail address is already used by another login.", new { PasswordChanged = false });
                }
                user["Password"] = password;
                user["EmailAddress"] = email;
            }
            return Json.Ok(new JObject { ["PasswordChanged"] = true });
        });

        api.MapAuthPost("ProfileService/GetInterestGroupData", store, (request, caller) =>
        {
            var groups = InterestGroups(store, caller).ToList();
            var mine = UserGroupIds(caller.User);
            return Task.FromResult(Json.Ok(new JObject
            {
                ["LstInterestGroup"] = new JArray(groups.Select(GroupDto)),
                ["LstUserInterestGroup"] = new JArray(groups.Where(g => mine.Contains((int)g["ID"])).Select(GroupDto)),
                ["ValidationMessages"] = new JArray(),
                ["ExceptionMessages"] = new JArray()
            }));
        });

        // The app's path ends in a space, which the URI drops. The choice replaces the user's
        // groups of this association; groups of the user's other associations stay.
        api.MapAuthPost("ProfileService/SaveInterestGroupData", store, async (request, caller) =>
        {
            var body = await Json.Read(request) ?? new JObject();
            var chosen = (body["LstSelectedInterestGroup"] as JArray)?.Select(g => (int)g["ID"]).ToList() ?? new List<int>();
            var here = InterestGroups(store, caller).Select(g => (int)g["ID"]).ToList();
            if (chosen.Any(id => !here.Contains(id)))
            {
                return Json.Invalid("The interest group was not found.", new { Saved = false });
            }
            lock (store.Sync)
            {
                var kept = UserGroupIds(caller.User).Where(id => !here.Contains(id));
                caller.User["InterestGroupIDs"] = new JArray(kept.Concat(chosen).Distinct());
            }
            return Json.Ok(new JObject { ["Saved"] = true });
        });

        api.MapAuthPost("ProfileService/GetTenantAllowedData/", store, (request, caller) =>
            Task.FromResult(Json.Ok(new JObject { ["IsTenantAllowed"] = (bool?)caller.Property["IsTenantAllowed"] == true })));

        api.MapAuthPost("ProfileService/SaveTenantAllowedData/", store, async (request, caller) =>
        {
            if ((bool?)caller.User["IsTenant"] == true)
            {
                return Json.Invalid("Only the owner decides whether tenants may sign in.", new { IsDataSaved = false });
            }
            var body = await Json.Read(request) ?? new JObject();
            lock (store.Sync)
            {
                caller.Property["IsTenantAllowed"] = (bool?)body["IsTenantAllowed"] == true;
            }
            return Json.Ok(new JObject { ["IsDataSaved"] = true });
        });

        // No choice made yet: the residence and login e-mail are offered, without a date.
        api.MapAuthPost("ProfileService/GetUserProfileMemberShip/", store, (request, caller) =>
        {
            var row = MembershipRow(store, caller);
            var p = caller.Property;
            return Task.FromResult(Json.Ok(new JObject
            {
                ["numMembershipListOptOut"] = (bool?)row?["numMembershipListOptOut"] == true,
                ["numMembershipListOptIn"] = row != null && (bool?)row["numMembershipListOptOut"] != true,
                ["txtMembershipListOptOutEmailAddress"] = row?["txtMembershipListOptOutEmailAddress"] ?? caller.User["EmailAddress"],
                ["txtMembershipListOptOutAddress1"] = row?["txtMembershipListOptOutAddress1"] ?? $"{p["StreetNumber"]} {p["StreetAddress"]}",
                ["txtMembershipListOptOutAddress2"] = row?["txtMembershipListOptOutAddress2"] ?? $"{p["City"]}, {p["State"]} {p["Zip"]}",
                ["txtMembershipListOptOutSignature"] = row?["txtMembershipListOptOutSignature"] ?? "",
                ["dteMembershipListOptOutDate"] = row?["dteMembershipListOptOutDate"] ?? DateTime.MinValue,
                ["ValidationMessages"] = new JArray(),
                ["ExceptionMessages"] = new JArray()
            }));
        });

        api.MapAuthPost("ProfileService/SaveUserProfileMemberShip/", store, async (request, caller) =>
        {
            var body = await Json.Read(request) ?? new JObject();
            var fields = new[] { "txtMembershipListOptOutEmailAddress", "txtMembershipListOptOutAddress1", "txtMembershipListOptOutAddress2", "txtMembershipListOptOutSignature" };
            if (fields.Any(f => string.IsNullOrWhiteSpace((string)body[f])))
            {
                return Json.Invalid("E-mail, address and signature are required.", new { Saved = false });
            }
            if (!DateTime.TryParseExact((string)body["dteMembershipListOptOutDate"], "MM/dd/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date))
            {
                return Json.Invalid("The date must be MM/dd/yyyy.", new { Saved = false });
            }
            var row = new JObject
            {
                ["WebLoginID"] = caller.WebLoginId,
                ["AssociationID"] = caller.AssociationId,
                ["numMembershipListOptOut"] = (bool?)body["numMembershipListOptOut"] == true,
                ["dteMembershipListOptOutDate"] = date
            };
            foreach (var field in fields)
            {
                row[field] = ((string)body[field]).Trim();
            }
            lock (store.Sync)
            {
                store.Table("membershipoptouts").RemoveAll(r => (int)r["WebLoginID"] == caller.WebLoginId && (int)r["AssociationID"] == caller.AssociationId);
                store.Table("membershipoptouts").Add(row);
            }
            return Json.Ok(new JObject { ["Saved"] = true });
        });

        // Kept per property: the page says the choice is made for each registered property.
        api.MapAuthPost("ProfileService/GetARCNotificationInformation/", store, (request, caller) =>
        {
            var row = ArcRow(store, caller);
            return Task.FromResult(Json.Ok(new JObject
            {
                ["ReceiveARCDiscussionEmail"] = (int?)row?["ReceiveARCDiscussionEmail"] ?? 0,
                ["ReceiveARCNotifcationForNewItem"] = (int?)row?["ReceiveARCNotifcationForNewItem"] ?? 0
            }));
        });

        api.MapAuthPost("ProfileService/SaveARCNotificationInformation/", store, async (request, caller) =>
        {
            if ((bool?)caller.User["IsARCMember"] != true)
            {
                return Json.Invalid("Only ARC members receive ARC e-mails.", new { Saved = false });
            }
            var body = await Json.Read(request) ?? new JObject();
            var discussion = (int?)body["ReceiveARCDiscussionEmail"] ?? 0;
            var newItem = (int?)body["ReceiveARCNotifcationForNewItem"] ?? 0;
            if (discussion is not (0 or 1) || newItem is not (0 or 1))
            {
                return Json.Invalid("The choices must be 0 or 1.", new { Saved = false });
            }
            lock (store.Sync)
            {
                store.Table("arcnotifications").RemoveAll(r => (int)r["WebLoginID"] == caller.WebLoginId && (int)r["PropertyID"] == caller.PropertyId);
                store.Table("arcnotifications").Add(new JObject
                {
                    ["WebLoginID"] = caller.WebLoginId,
                    ["PropertyID"] = caller.PropertyId,
                    ["ReceiveARCDiscussionEmail"] = discussion,
                    ["ReceiveARCNotifcationForNewItem"] = newItem
                });
            }
            return Json.Ok(new JObject { ["Saved"] = true });
        });

        // The primary address is the login e-mail; changing it changes the login.
        Auth(api, "GET", "api/Emails", store, (request, caller) => Task.FromResult(Json.Ok(Emails(caller))));

        Auth(api, "PUT", "api/Emails", store, async (request, caller) =>
        {
            var body = await Json.Read(request) ?? new JObject();
            var primary = ((string)body["PrimaryEmail"])?.Trim();
            var secondary = ((string)body["SecondaryEmail"])?.Trim();
            if (!IsEmail(primary) || (!string.IsNullOrEmpty(secondary) && !IsEmail(secondary)))
            {
                return Json.Error(StatusCodes.Status400BadRequest, "Please enter a valid e-mail address.");
            }
            if (string.Equals(primary, secondary, StringComparison.OrdinalIgnoreCase))
            {
                return Json.Error(StatusCodes.Status400BadRequest, "The secondary e-mail must differ from the primary one.");
            }
            var user = caller.User;
            lock (store.Sync)
            {
                if (store.Table("users").Any(u => u != user && string.Equals((string)u["EmailAddress"], primary, StringComparison.OrdinalIgnoreCase)))
                {
                    return Json.Error(StatusCodes.Status400BadRequest, "This e-mail address is already used by another login.");
                }
                user["EmailAddress"] = primary;
                user["SecondaryEmail"] = string.IsNullOrEmpty(secondary) ? null : secondary;
                user["UseSecondaryEmail"] = !string.IsNullOrEmpty(secondary) && (bool?)body["UseForCommunication"] == true;
            }
            return Json.Ok(Emails(caller));
        });

        // Statements by e-mail share the user row's ReceiveStatements with the profile's billing page.
        Auth(api, "GET", "api/BillingInformation", store, (request, caller) => Task.FromResult(Json.Ok(Billing(store, caller))));

        Auth(api, "PUT", "api/BillingInformation", store, async (request, caller) =>
        {
            var body = await Json.Read(request) ?? new JObject();
            lock (store.Sync)
            {
                caller.User["ReceiveStatements"] = (bool?)body["ReceiveEStatements"] == true;
            }
            return Json.Ok(Billing(store, caller));
        });

        Auth(api, "GET", "api/CommunicationPreferences", store, (request, caller) => Task.FromResult(Json.Ok(Preferences(caller))));

        Auth(api, "PUT", "api/CommunicationPreferences", store, async (request, caller) =>
        {
            var body = await Json.Read(request) ?? new JObject();
            var byEmail = (bool?)body["ByEmail"] == true;
            var byMail = (bool?)body["ByMail"] == true;
            if (!byEmail && !byMail)
            {
                return Json.Error(StatusCodes.Status400BadRequest, "Choose e-mail, mail or both.");
            }
            lock (store.Sync)
            {
                caller.User["ReceiveCorrespondenceByEmail"] = byEmail;
                caller.User["ReceiveCorrespondenceByMail"] = byMail;
            }
            return Json.Ok(Preferences(caller));
        });

        Auth(api, "GET", "api/PropertyAddresses", store, (request, caller) =>
        {
            var addresses = Addresses(store, caller).Select(AddressDto).ToList();
            var canEdit = (bool?)caller.User["IsTenant"] != true;
            return Task.FromResult(Json.Ok(new JObject
            {
                ["Addresses"] = new JArray(addresses),
                ["UserCanEdit"] = canEdit,
                ["IsDefaultContact"] = canEdit,
                ["IsDefaultContactMessage"] = canEdit ? null : "Only the owner can change these addresses."
            }));
        });

        // The property's own type last, so a new address starts as another type.
        Auth(api, "GET", "api/PropertyAddresses/AddressTypes", store, (request, caller) =>
            Task.FromResult(Json.Ok(new JArray(store.Table("addresstypes").OrderBy(t => (bool?)t["Primary"] == true).ThenBy(t => (int)t["Id"])
                .Select(t => new JObject { ["Id"] = t["Id"], ["Name"] = t["Name"] })))));

        // At least one address keeps the mail.
        Auth(api, "PUT", "api/PropertyAddresses/{id}/MailingPreference", store, async (request, caller) =>
        {
            var body = await Json.Read(request) ?? new JObject();
            var row = FindAddress(store, caller, request);
            if (row == null)
            {
                return Json.Error(StatusCodes.Status404NotFound, "The address was not found.");
            }
            var mailing = (bool?)body["IsMailingAddress"] == true;
            lock (store.Sync)
            {
                if (!mailing && Addresses(store, caller).Count(a => (bool?)a["IsMailingAddress"] == true && a != row) == 0)
                {
                    return Json.Error(StatusCodes.Status400BadRequest, "At least one address must receive mail.");
                }
                row["IsMailingAddress"] = mailing;
            }
            return Json.Ok(AddressDto(row));
        });

        Auth(api, "POST", "api/PropertyAddresses", store, async (request, caller) =>
        {
            var body = await Json.Read(request) ?? new JObject();
            var row = new JObject { ["WebLoginID"] = caller.WebLoginId, ["PropertyID"] = caller.PropertyId, ["IsPrimary"] = false };
            var refusal = Fill(store, row, body);
            if (refusal != null)
            {
                return refusal;
            }
            row["IsMailingAddress"] = (bool?)body["IsMailingAddress"] == true;
            store.Add("propertyaddresses", row);
            return Json.Ok(AddressDto(row));
        });

        Auth(api, "PUT", "api/PropertyAddresses/{id}", store, async (request, caller) =>
        {
            var body = await Json.Read(request) ?? new JObject();
            var row = FindAddress(store, caller, request);
            if (row == null)
            {
                return Json.Error(StatusCodes.Status404NotFound, "The address was not found.");
            }
            var mailing = (bool?)body["IsMailingAddress"] == true;
            lock (store.Sync)
            {
                if (!mailing && Addresses(store, caller).Count(a => (bool?)a["IsMailingAddress"] == true && a != row) == 0)
                {
                    return Json.Error(StatusCodes.Status400BadRequest, "At least one address must receive mail.");
                }
                var refusal = Fill(store, row, body);
                if (refusal != null)
                {
                    return refusal;
                }
                row["IsMailingAddress"] = mailing;
                return Json.Ok(AddressDto(row));
            }
        });
    }

    private static RouteHandlerBuilder Auth(RouteGroupBuilder api, string verb, string pattern, Store store, Func<HttpRequest, Caller, Task<IResult>> handler) =>
        api.MapMethods(pattern, new[] { verb }, async (HttpRequest request) =>
        {
            var caller = Caller.From(request, store);
            return caller == null ? Json.Error(StatusCodes.Status401Unauthorized, "Not signed in.") : await handler(request, caller);
        });

    private static UserVerificationDTO Token(HttpRequest request)
    {
        var header = request.Headers.Authorization.ToString();
        return header.Length > 7 ? JsonConvert.DeserializeObject<UserVerificationDTO>(header.Substring(7)) : null;
    }

    private static string Decrypt(string value) => value == null ? null : EncryptionService.DecryptData(value) ?? "";

    private static bool IsEmail(string value) =>
        !string.IsNullOrEmpty(value) && System.Text.RegularExpressions.Regex.IsMatch(value, @"^[^@\s]+@[^@\s]+\.[^@\s]+$");

    private static IEnumerable<JObject> InterestGroups(Store store, Caller caller) =>
        store.Table("interestgroups").Where(g => (int)g["AssociationID"] == caller.AssociationId).OrderBy(g => (string)g["Name"]);

    private static List<int> UserGroupIds(JObject user) =>
        (user["InterestGroupIDs"] as JArray)?.Select(t => (int)t).ToList() ?? new List<int>();

    private static JObject GroupDto(JObject group) => new() { ["ID"] = group["ID"], ["Name"] = group["Name"] };

    private static JObject MembershipRow(Store store, Caller caller) =>
        store.Table("membershipoptouts").FirstOrDefault(r => (int)r["WebLoginID"] == caller.WebLoginId && (int)r["AssociationID"] == caller.AssociationId);

    private static JObject ArcRow(Store store, Caller caller) =>
        store.Table("arcnotifications").FirstOrDefault(r => (int)r["WebLoginID"] == caller.WebLoginId && (int)r["PropertyID"] == caller.PropertyId);

    private static JObject Emails(Caller caller) => new()
    {
        ["PrimaryEmail"] = caller.User["EmailAddress"],
        ["SecondaryEmail"] = caller.User["SecondaryEmail"],
        ["UseForCommunication"] = (bool?)caller.User["UseSecondaryEmail"] == true,
        ["PropertyContactId"] = caller.WebLoginId
    };

    /// <summary>
    /// Accounts of the same association are billed on one consolidated statement.
    /// </summary>
    private static JObject Billing(Store store, Caller caller) => new()
    {
        ["ReceiveEStatements"] = (bool?)caller.User["ReceiveStatements"] == true,
        ["ShowConsolidatedBillingMessage"] = Caller.Properties(caller.User, store).Count(p => (int)p["AssociationID"] == caller.AssociationId) > 1
    };

    private static JObject Preferences(Caller caller) => new()
    {
        ["ByEmail"] = (bool?)caller.User["ReceiveCorrespondenceByEmail"] == true,
        ["ByMail"] = (bool?)caller.User["ReceiveCorrespondenceByMail"] == true,
        ["Disclaimer"] = caller.Association["CorrespondenceDisclaimer"]
    };

    /// <summary>
    /// The contact's addresses for the signed-in property, the property's own first. That one is
    /// added (receiving mail) the first time the property's addresses are read.
    /// </summary>
    private static List<JObject> Addresses(Store store, Caller caller)
    {
        lock (store.Sync)
        {
            var rows = store.Table("propertyaddresses").Where(a => (int)a["WebLoginID"] == caller.WebLoginId && (int)a["PropertyID"] == caller.PropertyId).ToList();
            if (!rows.Any(a => (bool?)a["IsPrimary"] == true))
            {
                var p = caller.Property;
                var type = store.Table("addresstypes").First(t => (bool?)t["Primary"] == true);
                rows.Insert(0, store.Add("propertyaddresses", new JObject
                {
                    ["WebLoginID"] = caller.WebLoginId,
                    ["PropertyID"] = caller.PropertyId,
                    ["IsPrimary"] = true,
                    ["IsMailingAddress"] = !rows.Any(a => (bool?)a["IsMailingAddress"] == true),
                    ["AddressTypeId"] = type["Id"],
                    ["AddressTypeDescription"] = type["Name"],
                    ["StreetNumber"] = p["StreetNumber"],
                    ["Address1"] = p["StreetAddress"],
                    ["Address2"] = p["AdditionalAddress"],
                    ["Unit"] = p["Unit"],
                    ["City"] = p["City"],
                    ["State"] = store.Table("states").FirstOrDefault(s => (string)s["ID"] == (string)p["State"])?["Name"] ?? p["State"],
                    ["Zip"] = p["Zip"]
                }));
            }
            return rows.OrderByDescending(a => (bool?)a["IsPrimary"] == true).ThenBy(a => (int)a["Id"]).ToList();
        }
    }

    private static JObject FindAddress(Store store, Caller caller, HttpRequest request) =>
        int.TryParse(request.RouteValues["id"]?.ToString(), out var id) ? Addresses(store, caller).FirstOrDefault(a => (int)a["Id"] == id) : null;

    private static JObject AddressDto(JObject row) => new()
    {
        ["Id"] = row["Id"],
        ["AddressTypeId"] = row["AddressTypeId"],
        ["AddressTypeDescription"] = row["AddressTypeDescription"],
        ["IsMailingAddress"] = (bool?)row["IsMailingAddress"] == true,
        ["IsPrimary"] = (bool?)row["IsPrimary"] == true,
        ["Address"] = new JObject
        {
            ["StreetNumber"] = row["StreetNumber"],
            ["Address1"] = row["Address1"],
            ["Address2"] = row["Address2"],
            ["Unit"] = row["Unit"],
            ["City"] = row["City"],
            ["State"] = row["State"],
            ["Zip"] = row["Zip"],
            ["IsReadOnly"] = true
        }
    };

    /// <summary>
    /// Copies the posted type and address onto the row, or refuses it (null when filled).
    /// </summary>
    private static IResult Fill(Store store, JObject row, JObject body)
    {
        var address = body["Address"] as JObject ?? new JObject();
        var type = store.Table("addresstypes").FirstOrDefault(t => (int)t["Id"] == ((int?)body["AddressTypeId"] ?? 0));
        if (type == null)
        {
            return Json.Error(StatusCodes.Status400BadRequest, "Choose an address type.");
        }
        if (((int?)address["StreetNumber"] ?? 0) <= 0 || new[] { "Address1", "City", "State", "Zip" }.Any(f => string.IsNullOrWhiteSpace((string)address[f])))
        {
            return Json.Error(StatusCodes.Status400BadRequest, "Street number, address, city, state and zip are required.");
        }
        if (!System.Text.RegularExpressions.Regex.IsMatch(((string)address["Zip"]).Trim(), @"^\d{5}(-\d{4})?$"))
        {
            return Json.Error(StatusCodes.Status400BadRequest, "Please enter a valid zip code.");
        }
        row["AddressTypeId"] = type["Id"];
        row["AddressTypeDescription"] = type["Name"];
        row["StreetNumber"] = (int)address["StreetNumber"];
        foreach (var field in new[] { "Address1", "Address2", "Unit", "City", "State", "Zip" })
        {
            row[field] = ((string)address[field])?.Trim();
        }
        return null;
    }
}
